/*
 * Lets the player pick up a domino with a pointer press and carry it until the left mouse button
 * is released, only while the game is in PLAY. While carried, the tile follows the pointer, a
 * two-finger twist turns it freely, and R turns it a quarter step. Listeners are told through
 * OnStartDrag and OnStopDrag.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Drag : MonoBehaviour, IPointerDownHandler {
    public delegate void DragEvent(Domino domino);
    public DragEvent OnStartDrag;
    public DragEvent OnStopDrag;

    private bool dragging;
    /// <summary>
    /// Holds the offset from the tile's centre to the grab point, so the tile does not jump to
    /// centre under the pointer.
    /// </summary>
    private Vector2 rel;

    public bool snapToOther;
    public float snapTime;

    public float rotateTime;

    public float rotateFactor;

    private List<SpriteRenderer> renderers;

    private Domino domino;

    private DominoGame game;

    public LayerMask layerMask;

    private void Awake() {
        game = GameObject.FindGameObjectWithTag("Game").GetComponent<DominoGame>();

        renderers = new List<SpriteRenderer>();
        renderers.Add(GetComponent<SpriteRenderer>());
        renderers.AddRange(GetComponentsInChildren<SpriteRenderer>(true));

        domino = GetComponent<Domino>();

        dragging = false;
        rel = Vector2.zero;
    }

    private void Update() {
        if (game.State != DominoGame.GameState.PLAY) {
            return;
        }
        
        // The release is checked before the move below, so the release frame ends the drag and
        // still moves the tile once more.
        if (Input.GetMouseButtonUp(0)) {
            if (dragging) {
                StopDrag();
            }
        }

        if (dragging) {
            Vector2 pointer;
            // On Android and iOS the first touch gives the position. Elsewhere the mouse does.
            if (Application.platform == RuntimePlatform.Android ||
                Application.platform == RuntimePlatform.IPhonePlayer) {
                pointer = Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position);
            } else {
                pointer = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            }
            // A zero move time places the tile at once and stops any tween still moving it.
            domino.Move(new Vector2(pointer.x - rel.x, pointer.y - rel.y), 0f);

            if (Input.touchCount > 1) {
                Touch touchZero = Input.touches[0];
                Touch touchOne = Input.touches[1];

                Vector2 touchZeroPrevPos = touchZero.position - touchZero.deltaPosition;
                // The angle from the previous finger-to-finger vector to the current one is this
                // frame's twist.
                Vector2 prevVector = touchOne.position - touchOne.deltaPosition - touchZeroPrevPos;

                Vector2 currentVector = touchOne.position - touchZero.position;

                float angle = Vector2.SignedAngle(prevVector, currentVector);

                // The twist is scaled by rotateFactor. For example, a 10° twist with factor 0.5
                // turns the tile by 5°.
                transform.Rotate(0, 0, rotateFactor * angle);
            }
        }

        if (Input.GetKeyDown(KeyCode.R)) {
            if (dragging) {
                domino.Rotate(domino.pointingDir.Next(), rotateTime);
            }
        }
    }

    private void StartDrag() {
        dragging = true;
        // The carried tile is lifted to the drag render order so it draws above the others.
        domino.SetRenderOrder(Globals.DRAG_DOMINO_RENDER_ORDER);

        if (OnStartDrag != null) {
            OnStartDrag(domino);
        }
    }

    private void StopDrag() {
        dragging = false;
        
        if (OnStopDrag != null) {
            OnStopDrag(domino);
        }
    }

    public void OnPointerDown(PointerEventData eventData) {
        if (game.State != DominoGame.GameState.PLAY) {
            return;
        }

        // Subtracting a Vector3 and assigning it to a Vector2 drops z, so only the x and y grab
        // offset is kept.
        rel = Camera.main.ScreenToWorldPoint(eventData.position) - transform.position;

        StartDrag();
    }
}
