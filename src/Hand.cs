/*
 * Keeps the player's hand as a centred row along the bottom of the camera view, under
 * parentTransform. Init draws startHandSize dominoes from the game's deck; each added domino
 * starts off-screen right, slides into its slot and listens to its Drag events. When a drag stops
 * the game tries to place it: on success it loses collider and Drag and joins the board, otherwise
 * the relayout returns it to its slot.
 */
using System.Collections.Generic;
using UnityEngine;

public class Hand : MonoBehaviour {
    public delegate void HandChangedEvent(Domino domino);

    public HandChangedEvent OnDominoRemoved;
    public HandChangedEvent OnDominoAdded;

    public Transform UI_Hand;

    [Range(0, 10)]
    public int startHandSize;
    public float stoneSpace;

    public float repositionTime;
    private Camera Cam;
    public Transform parentTransform;

    private DominoGame game;

    public List<Domino> handDominoes { get; private set;}

    /// <summary>
    /// Distance between first and last centres, using the first domino's width for all.
    /// </summary>
    public float handWidth {
        get { 
            if (handSize == 0) {
                return 0;
            }
            return (handSize - 1) * (handDominoes[0].width + stoneSpace); 
        } 
    }
    public int handSize { 
        get { 
            if (handDominoes != null) {
                return handDominoes.Count;
            }
            return 0;
        } 
    }
    private void Awake() {
        game = GetComponent<DominoGame>();
        Cam = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();
        handDominoes = new List<Domino>();
        OrientationChangeListener.OrientationChanged += RepositionInstantly;
    }

    /// <summary>
    /// Unhooks the static orientation event so it stops calling this destroyed hand.
    /// </summary>
    private void OnDestroy() {
        foreach (var dom in handDominoes) {
            if (dom != null) {
                dom.GetComponent<Drag>().OnStopDrag -= CheckIfRemoveFromHand;
            }
        }
        OrientationChangeListener.OrientationChanged -= RepositionInstantly;
    }

    public void Init() {
        for (int i = 0; i < startHandSize; i++) {
            Draw();
        }
    }

    /// <summary>
    /// Adds a domino only if the deck had one, but runs the end check either way.
    /// </summary>
    public void Draw() {
        Domino domino = game.DrawFromDeck();
        if (domino != null) {
            AddDomino(domino);
        }
        game.CheckEndOfGame();
    }

    /// <summary>
    /// Zero-duration layout on orientation change; skips destroyed entries and does nothing without
    /// UI_Hand.
    /// </summary>
    private void RepositionInstantly() {
        if (UI_Hand == null)
            return;
        for (int i = 0; i < handDominoes.Count; i++) {
            if (handDominoes[i] != null) {
                Domino domino = handDominoes[i];
                domino.transform.SetParent(parentTransform);
                domino.SetRenderOrder(Globals.HAND_DOMINO_RENDER_ORDER);
                domino.Rotate(Domino.PointingDir.Up, 0);
                float height = (UI_Hand as RectTransform).sizeDelta.y;
                domino.MoveLocally(new Vector2((domino.width + stoneSpace) * (i) - 0.5f * handWidth, -Cam.orthographicSize + 0.5f * height), 0);
            }
        }
    }

    private void RepositionHand() {
        for (int i = 0; i < handDominoes.Count; i++) {
            Domino domino = handDominoes[i];
            domino.transform.SetParent(parentTransform);
            domino.SetRenderOrder(Globals.HAND_DOMINO_RENDER_ORDER);
            domino.Rotate(Domino.PointingDir.Up, 0.5f);
            float height = (UI_Hand as RectTransform).sizeDelta.y;

            // Example: 3 dominoes of width 1 and stoneSpace 0.5 give handWidth 3 and x -1.5, 0,
            // 1.5. -orthographicSize is the view's bottom from the camera centre, raised by half
            // the UI panel height.
            domino.MoveLocally(new Vector2((domino.width + stoneSpace) * (i) - 0.5f * handWidth, -Cam.orthographicSize + 0.5f * height), repositionTime);
        }
    }

    /// <summary>
    /// Needs at least one domino in hand; the chosen one leaves the hand and is registered at cell
    /// (0, 0) while moving to (0, 0.3).
    /// </summary>
    public void RemoveStartDomino() {
        Domino startDomino = handDominoes[Random.Range(0, handDominoes.Count)];
        RemoveDomino(startDomino);
        startDomino.Move(new Vector2(0, 0.3f), 0.5f, t => {
                startDomino.SetRenderOrder(Globals.GAME_DOMINO_RENDER_ORDER);
            }
        );
        game.AddDomino(Coords.Get(0, 0), startDomino);
        
    }

    public void AddDomino(Domino domino) {
        // Starts one domino width past the main camera's right edge, level with UI_Hand, so
        // RepositionHand slides it in.
        domino.Move(new Vector2(Camera.main.ViewportToWorldPoint(new Vector3(1, 0, 0)).x + domino.width, UI_Hand.transform.position.y), 0);
        handDominoes.Add(domino);
        domino.gameObject.layer = LayerMask.NameToLayer(Globals.HAND_LAYER);
        domino.GetComponent<Drag>().OnStartDrag += StartDrag;
        domino.GetComponent<Drag>().OnStopDrag += CheckIfRemoveFromHand;
        domino.transform.SetParent(parentTransform);
        if (OnDominoAdded != null) {
            OnDominoAdded(domino);
        }
        RepositionHand();
    }

    /// <summary>
    /// OnStopDrag is unhooked before Drag is destroyed; without collider and Drag the domino can no
    /// longer be picked up.
    /// </summary>
    public void RemoveDomino(Domino domino) {
        handDominoes.Remove(domino);
        domino.gameObject.layer = LayerMask.NameToLayer(Globals.BOARD_LAYER);
        domino.GetComponent<Drag>().OnStopDrag -= CheckIfRemoveFromHand; 
        if (OnDominoRemoved != null) {
            OnDominoRemoved(domino);
        }
        Destroy(domino.GetComponent<BoxCollider>());
        Destroy(domino.GetComponent<Drag>());
        RepositionHand();
        domino.transform.SetParent(null); //We want the dominoes to live outside of the hand
    }

    /// <summary>
    /// Follows the camera while dragged; RepositionHand or RemoveDomino reparents it afterwards.
    /// </summary>
    private void StartDrag(Domino domino) {
        domino.transform.SetParent(Cam.transform);
    }

    /// <summary>
    /// A rejected drop is snapped back to its slot by the relayout.
    /// </summary>
    public void CheckIfRemoveFromHand(Domino domino) {
        if (game.TryAddToValid(domino)) {
            RemoveDomino(domino);
        }
        RepositionHand();
    }
}
