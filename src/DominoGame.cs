/*
 * Runs a domino-matching game on an unbounded integer grid. A dictionary maps each occupied cell
 * to the domino covering it, and a placed domino fills its origin cell plus the cell above
 * (upright) or to the right (horizontal). Start builds the deck, deals the hand, then places one
 * hand domino at (0, 0) and enters PLAY. When a drag ends, Hand calls TryAddToValid, which turns
 * the drop position into a cell, checks free cells and matching numbers, snaps the domino against
 * an in-line neighbour and records it; after the placement animation CheckEndOfGame may set WIN or
 * LOSE.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class DominoGame : MonoBehaviour {
    #region Delegates
    public delegate void GameStateEvent(GameState oldState, GameState newState);
    #endregion
    #region Events
    /// <summary>
    /// Static, so it is shared by every instance and keeps its handlers until they unsubscribe;
    /// only the State setter raises it.
    /// </summary>
    public static GameStateEvent OnStateChange;
    #endregion
    #region Enums
    public enum GameState { START, PLAY, WIN, LOSE }
    #endregion
    #region Private Fields
    private GameState _state;
    #endregion
    #region Public Fields
    /// <summary>
    /// Duration given to Move and Rotate when a placed domino snaps into position.
    /// </summary>
    public float snapTime;
    #endregion
    #region Serializable Fields
    [SerializeField]
    private Wordgroup _CurrentWordgroup;
    #endregion
    #region Accessors
    /// <summary>
    /// Raises OnStateChange with old and new value, even when equal. StartGame writes _state
    /// directly, so START and PLAY are never announced; only WIN and LOSE come through here.
    /// </summary>
    public GameState State {
        get => _state;
        set {
            GameState oldState = _state;
            _state = value;
            if (OnStateChange != null) {
                OnStateChange(oldState, _state);
            }
        }
    }
    /// <summary>
    /// Also writes the value into info, so info must exist before this setter runs.
    /// </summary>
    public Wordgroup CurrentWordgroup { 
        get => _CurrentWordgroup;
        set {
            _CurrentWordgroup = value;
            info.CurrentWordgroup = value;
        } 
    }
    public int deckSize { get => deck.Count; }
    #endregion
    #region Private Components
    private Hand Hand;
    #endregion
    #region Other Private Fields
    private PreservedWordgroupInfo info;
    private List<Domino> deck;
    /// <summary>
    /// Each occupied cell maps to its domino; a placed domino sits under two keys, so values repeat
    /// and Count is twice the placed dominoes.
    /// </summary>
    private Dictionary<Coords, Domino> dominoes;
    #endregion

    #region MonoBehaviour
    /// <summary>
    /// Reuses an existing PreservedWordgroupInfo and adopts its wordgroup, or creates one seeded
    /// with the wordgroup set in the inspector.
    /// </summary>
    private void Awake() {
        Hand = GetComponent<Hand>();
        info = Object.FindObjectOfType<PreservedWordgroupInfo>();
        if (info == null) {
            GameObject obj = new GameObject();
            obj.name = "Preserved Info";
            info = obj.AddComponent<PreservedWordgroupInfo>();
            info.CurrentWordgroup = CurrentWordgroup;
        } 
        else {
            CurrentWordgroup = info.CurrentWordgroup;
        }
        dominoes = new Dictionary<Coords, Domino>();
    }

    /// <summary>
    /// Setup waits for Start so Hand.Awake has already created its list and found the camera; Unity
    /// runs every scene Awake before any Start.
    /// </summary>
    private void Start() {
        StartGame();
    }
    #endregion

    #region Game Mechanics
    /// <summary>
    /// The deck must exist before Hand.Init, because each Hand.Draw pulls from it and calls
    /// CheckEndOfGame, which reads deck.Count. The 0 to 1 tween is used only for its completion
    /// callback, which places the start domino and switches to PLAY.
    /// </summary>
    private void StartGame() {
        _state = GameState.START;
        deck = CurrentWordgroup.InitDeck();
        Hand.Init();
        ValueTween.Create().Set(0, 1, 1).SetOnComplete(() => { 
            Hand.RemoveStartDomino();
            _state = GameState.PLAY;
        }).StartTween();
    }
    /// <summary>
    /// Returns null once the deck is empty. Random.Range with ints excludes the upper bound, so any
    /// index from 0 to Count - 1 can be chosen; the drawn domino is removed and its GameObject
    /// activated.
    /// </summary>
    public Domino DrawFromDeck() {
        if (deck.Count == 0) {
            return null;
        }
        Domino d = deck[Random.Range(0, deck.Count)];
        deck.Remove(d);
        d.gameObject.SetActive(true);
        return d;
    }

    /// <summary>
    /// Dictionary.Add throws if either cell is already taken, so callers must check both cells
    /// first, as TryAddToValid does.
    /// </summary>
    public void AddDomino(Coords coords, Domino domino) {
        dominoes.Add(coords, domino);
        if (domino.isUpright) {
            dominoes.Add(Coords.Get(coords.x, coords.y + 1), domino);
        }
        else {
            dominoes.Add(Coords.Get(coords.x + 1, coords.y), domino);
        }
    }

    /// <summary>
    /// Places the domino only if both target cells are free, every touching number matches, and a
    /// domino lies in line with one of its ends: above or below for upright, right or left for
    /// horizontal. A domino touching only along its long side is rejected. Rect x and y are the
    /// neighbour's lower-left corner; width is a domino's short side and height its long side in
    /// either orientation.
    /// </summary>
    public bool TryAddToValid(Domino checkDomino) {
        Coords checkCoords = FindCoords(checkDomino);
        if (dominoes.ContainsKey(checkCoords))
            return false; //if the spot itself is already taken
        if (dominoes.ContainsKey(Coords.Get(checkCoords.x, checkCoords.y + 1)) && checkDomino.isUpright)
            return false; //if there is a vertical domino above our domino
        if (dominoes.ContainsKey(Coords.Get(checkCoords.x + 1, checkCoords.y)) && !checkDomino.isUpright) 
            return false; //if there is a horizontal domino to the right of our domino
        if (!AreFacesMatching(checkCoords, checkDomino)) 
            return false; //if the numbers around our new place do not match our domino
        //From here on out we have 4 possible orientations: 2 vertical, 2 horizontal
        if (checkDomino.isUpright) {
            // Upright, neighbour two cells above: the new top edge meets that domino's bottom
            // edge. Horizontally it is centred on an upright neighbour, or flush with the left or
            // right end of a horizontal one, by which side of its pos.x it was dropped. Example:
            // neighbour rect x 2, width 2, new width 1, dropped at pos.x 3.4 against 3 gives
            // final.x = 2 + 2 - 0.5 = 3.5.
            if (dominoes.ContainsKey(Coords.Get(checkCoords.x, checkCoords.y + 2))) { //if there is a pointing dir domino 2 above us
                Domino checkDom = dominoes[Coords.Get(checkCoords.x, checkCoords.y + 2)];
                Vector2 final = new Vector2(checkDom.rect.x, checkDom.rect.y - 0.5f * checkDomino.height);
                if (!checkDom.isUpright && checkDomino.pos.x >= checkDom.pos.x) { //if that checked domino's majorAxis is not in the middle
                    final.x += checkDom.rect.width - 0.5f * checkDomino.width;
                }
                else if (!checkDom.isUpright && checkDomino.pos.x < checkDom.pos.x) {
                    final.x += 0.5f * checkDomino.width;
                }
                else {
                    final.x += 0.5f * checkDom.width;
                }
                return AddDominoToBoard(checkDomino, checkCoords, final);
            }
            else if (dominoes.ContainsKey(Coords.Get(checkCoords.x, checkCoords.y - 1))) { //if the domino below us is pointing in reversed
                Domino checkDom = dominoes[Coords.Get(checkCoords.x, checkCoords.y - 1)];
                Vector2 final = new Vector2(checkDom.rect.x, checkDom.rect.yMax + 0.5f * checkDomino.height);
                if (!checkDom.isUpright && checkDomino.pos.x >= checkDom.pos.x) { //if that checked domino's majorAxis is not in the middle
                    final.x += checkDom.rect.width - 0.5f * checkDomino.width;
                }
                else if (!checkDom.isUpright && checkDomino.pos.x < checkDom.pos.x) {
                    final.x += 0.5f * checkDomino.width;
                }
                else {
                    final.x += 0.5f * checkDom.width;
                }
                return AddDominoToBoard(checkDomino, checkCoords, final);
            }
        }
        else {
            // Horizontal, neighbour two cells right: the new right edge meets that domino's left
            // edge, using height as horizontal extent. Vertically it is centred on a horizontal
            // neighbour, or flush with the top or bottom of an upright one by where it was
            // dropped.
            if (dominoes.ContainsKey(Coords.Get(checkCoords.x + 2, checkCoords.y))) { //if domino 2 spots to our right is pointing in our direction
                Domino checkDom = dominoes[Coords.Get(checkCoords.x + 2, checkCoords.y)];
                Vector2 final = new Vector2(checkDom.rect.x - 0.5f * checkDomino.height, checkDom.rect.y);
                if (checkDom.isUpright && checkDomino.pos.y >= checkDom.pos.y) { //if that checked domino's majorAxis is not in the middle
                    final.y += checkDom.height - 0.5f * checkDomino.width;
                }
                else if (checkDom.isUpright && checkDomino.pos.y < checkDom.pos.y) {
                    final.y += 0.5f * checkDomino.width;
                }
                else {
                    final.y += 0.5f * checkDom.width;
                }
                return AddDominoToBoard(checkDomino, checkCoords, final);
            }
            else if (dominoes.ContainsKey(Coords.Get(checkCoords.x - 1, checkCoords.y))) { //if the domino to our left is pointing in our direction
                Domino checkDom = dominoes[Coords.Get(checkCoords.x - 1, checkCoords.y)];
                Vector2 final = new Vector2(checkDom.rect.xMax + 0.5f * checkDomino.height, checkDom.rect.y);
                if (checkDom.isUpright && checkDomino.pos.y >= checkDom.pos.y) { //if that checked domino's majorAxis is not in the middle
                    final.y += checkDom.height - 0.5f * checkDomino.width;
                }
                else if (checkDom.isUpright && checkDomino.pos.y < checkDom.pos.y) {
                    final.y += 0.5f * checkDomino.width;
                }
                else {
                    final.y += 0.5f * checkDom.width;
                }
                return AddDominoToBoard(checkDomino, checkCoords, final);
            }
        }
        // Reached when cells and numbers are fine but nothing lies in line with either end.
        return false; //Checked everything but nothing works out
    }

    /// <summary>
    /// The board dictionary is updated at once while the domino animates to newPos and its pointing
    /// direction over snapTime; always returns true.
    /// </summary>
    public bool AddDominoToBoard(Domino domino, Coords coords, Vector2 newPos) {
        // Given to Move: pulses the transform to 1.3 times its scale and back, 0.15 each way, then
        // sets board render order and runs CheckEndOfGame, which by then sees this domino
        // registered.
        System.Action<Transform> sizeAnim = t => {
            Vector3 s1 = domino.transform.localScale;
            Vector3 s2 = domino.transform.localScale * 1.3f;
            ValueTween.Create().Set(0, 1, 0.15f).SetEase(EasingFunction.EaseOutQuad).SetOnUpdate((tween) => {
                t.localScale = Vector3.Lerp(s1, s2, tween.value);
            }).SetOnComplete(() => {
                ValueTween.Create().Set(0, 1, 0.15f).SetEase(EasingFunction.EaseInQuad).SetOnUpdate((tween) => {
                    t.localScale = Vector3.Lerp(s2, s1, tween.value);
                }).SetOnComplete(() => {
                    t.GetComponent<Domino>().SetRenderOrder(Globals.GAME_DOMINO_RENDER_ORDER);
                    CheckEndOfGame();
                }).StartTween();
            }).StartTween();
        };
        domino.Move(newPos, snapTime, sizeAnim);
        domino.Rotate(domino.pointingDir, snapTime);
        AddDomino(coords, domino);
        return true;
    }

    /// <summary>
    /// Returns at once while the deck has dominoes. Deck and hand both empty means WIN; otherwise
    /// every occupied cell is tried as an anchor, with each hand domino in both number orders,
    /// against the two-cell spots up, right, down and left of it. The first possible play returns
    /// with state unchanged; LOSE is set only when none fits.
    /// </summary>
    public void CheckEndOfGame() {
        if (deck.Count > 0) return;
        if (Hand.handSize == 0) {
            State = GameState.WIN;
            return;
        }
        bool canPlay = false;
        foreach (var coord in dominoes.Keys) {
            // Three cells out covers a two-cell spot beside the anchor plus the cell past its far
            // end; -1 marks empty cells, which match anything.
            int[,] env = GetNumberEnvironment(coord);
            foreach (var domino in Hand.handDominoes) {
                // Spot above: [3, 4] and [3, 5] must be free. The far half [3, 5] must match [3,
                // 6], [2, 5], [4, 5]; the near half [3, 4] must match [2, 4], [4, 4] and the
                // anchor [3, 3].
                if (env[3, 4] == -1 && env[3, 5] == -1) {
                    if ((domino.topNumber == env[3, 6] || env[3, 6] == -1) &&
                        (domino.topNumber == env[2, 5] || env[2, 5] == -1) &&
                        (domino.topNumber == env[4, 5] || env[4, 5] == -1) &&
                        (domino.bottomNumber == env[2, 4] || env[2, 4] == -1) &&
                        (domino.bottomNumber == env[4, 4] || env[4, 4] == -1) &&
                        (domino.bottomNumber == env[3, 3] || env[3, 3] == -1))
                    {
                        canPlay = true;
                        return;
                    }
                    // Same spot with the domino flipped, bottomNumber on the far half.
                    if ((domino.bottomNumber == env[3, 6] || env[3, 6] == -1) &&
                        (domino.bottomNumber == env[2, 5] || env[2, 5] == -1) &&
                        (domino.bottomNumber == env[4, 5] || env[4, 5] == -1) &&
                        (domino.topNumber == env[2, 4] || env[2, 4] == -1) &&
                        (domino.topNumber == env[4, 4] || env[4, 4] == -1) &&
                        (domino.topNumber == env[3, 3] || env[3, 3] == -1))
                    {
                        canPlay = true;
                        return;
                    }
                }
                // Spot to the right: far half [5, 3] checked against [6, 3], [5, 4], [5, 2].
                if (env[4, 3] == -1 && env[5, 3] == -1) {
                    if ((domino.topNumber == env[6, 3] || env[6, 3] == -1) &&
                        (domino.topNumber == env[5, 4] || env[5, 4] == -1) &&
                        (domino.topNumber == env[5, 2] || env[5, 2] == -1) &&
                        (domino.bottomNumber == env[4, 4] || env[4, 4] == -1) &&
                        (domino.bottomNumber == env[4, 2] || env[4, 2] == -1) &&
                        (domino.bottomNumber == env[3, 3] || env[3, 3] == -1))
                    {
                        canPlay = true;
                        return;
                    }
                    if ((domino.bottomNumber == env[6, 3] || env[6, 3] == -1) &&
                        (domino.bottomNumber == env[5, 4] || env[5, 4] == -1) &&
                        (domino.bottomNumber == env[5, 2] || env[5, 2] == -1) &&
                        (domino.topNumber == env[4, 4] || env[4, 4] == -1) &&
                        (domino.topNumber == env[4, 2] || env[4, 2] == -1) &&
                        (domino.topNumber == env[3, 3] || env[3, 3] == -1))
                    {
                        canPlay = true;
                        return;
                    }
                }
                // Spot below, far half [3, 1].
                if (env[3, 2] == -1 && env[3, 1] == -1) {
                    if ((domino.topNumber == env[3, 0] || env[3, 0] == -1) &&
                        (domino.topNumber == env[2, 1] || env[2, 1] == -1) &&
                        (domino.topNumber == env[4, 1] || env[4, 1] == -1) &&
                        (domino.bottomNumber == env[2, 2] || env[2, 2] == -1) &&
                        (domino.bottomNumber == env[4, 2] || env[4, 2] == -1) &&
                        (domino.bottomNumber == env[3, 3] || env[3, 3] == -1))
                    {
                        canPlay = true;
                        return;
                    }
                    if ((domino.bottomNumber == env[3, 0] || env[3, 0] == -1) &&
                        (domino.bottomNumber == env[2, 1] || env[2, 1] == -1) &&
                        (domino.bottomNumber == env[4, 1] || env[4, 1] == -1) &&
                        (domino.topNumber == env[2, 2] || env[2, 2] == -1) &&
                        (domino.topNumber == env[4, 2] || env[4, 2] == -1) &&
                        (domino.topNumber == env[3, 3] || env[3, 3] == -1))
                    {
                        canPlay = true;
                        return;
                    }
                }
                // Spot to the left, far half [1, 3].
                if (env[2, 3] == -1 && env[1, 3] == -1) {
                    if ((domino.topNumber == env[0, 3] || env[0, 3] == -1) &&
                        (domino.topNumber == env[1, 4] || env[1, 4] == -1) &&
                        (domino.topNumber == env[1, 2] || env[1, 2] == -1) &&
                        (domino.bottomNumber == env[2, 4] || env[2, 4] == -1) &&
                        (domino.bottomNumber == env[2, 2] || env[2, 2] == -1) &&
                        (domino.bottomNumber == env[3, 3] || env[3, 3] == -1))
                    {
                        canPlay = true;
                        return;
                    }
                    if ((domino.bottomNumber == env[0, 3] || env[0, 3] == -1) &&
                        (domino.bottomNumber == env[1, 4] || env[1, 4] == -1) &&
                        (domino.bottomNumber == env[1, 2] || env[1, 2] == -1) &&
                        (domino.topNumber == env[2, 4] || env[2, 4] == -1) &&
                        (domino.topNumber == env[2, 2] || env[2, 2] == -1) &&
                        (domino.topNumber == env[3, 3] || env[3, 3] == -1))
                    {
                        canPlay = true;
                        return;
                    }
                }
            }
        }
        if (!canPlay) {
            State = GameState.LOSE;
            return;
        }
    }

    /// <summary>
    /// Indexed [dx + 3, dy + 3], so env[3, 3] is coord and env[0, 6] is (coord.x - 3, coord.y + 3).
    /// </summary>
    public int[,] GetNumberEnvironment(Coords coord) {
        int[,] env = new int[7, 7];
        for (int x = -3; x <= 3; x++) {
            for (int y = -3; y <= 3; y++) {
                env[x + 3, y + 3] = GetNumberAt(Coords.Get(coord.x + x, coord.y + y));
            }
        }
        return env;
    }

    /// <summary>
    /// Finds which neighbour holds the same domino to tell which half this cell is, then reads
    /// pointingDir: topNumber is on the half the domino points toward. Example: pointing Right, the
    /// cell whose left neighbour is the same domino is the right half and shows topNumber. Returns
    /// -1 for empty cells or when no neighbour matches the pointing axis.
    /// </summary>
    public int GetNumberAt(Coords coords) {
        if (!dominoes.ContainsKey(coords))
            return -1;
        Domino d = dominoes[coords];

        if (dominoes.ContainsKey(Coords.Get(coords.x - 1, coords.y)) && dominoes[Coords.Get(coords.x - 1, coords.y)] == d && d.pointingDir == Domino.PointingDir.Right) {
            return d.topNumber;
        }
        if (dominoes.ContainsKey(Coords.Get(coords.x - 1, coords.y)) && dominoes[Coords.Get(coords.x - 1, coords.y)] == d && d.pointingDir == Domino.PointingDir.Left) {
            return d.bottomNumber;
        }
        if (dominoes.ContainsKey(Coords.Get(coords.x + 1, coords.y)) && dominoes[Coords.Get(coords.x + 1, coords.y)] == d && d.pointingDir == Domino.PointingDir.Right) {
            return d.bottomNumber;
        }
        if (dominoes.ContainsKey(Coords.Get(coords.x + 1, coords.y)) && dominoes[Coords.Get(coords.x + 1, coords.y)] == d && d.pointingDir == Domino.PointingDir.Left) {
            return d.topNumber;
        }
        if (dominoes.ContainsKey(Coords.Get(coords.x, coords.y + 1)) && dominoes[Coords.Get(coords.x, coords.y + 1)] == d && d.pointingDir == Domino.PointingDir.Up) {
            return d.bottomNumber;
        }
        if (dominoes.ContainsKey(Coords.Get(coords.x, coords.y + 1)) && dominoes[Coords.Get(coords.x, coords.y + 1)] == d && d.pointingDir == Domino.PointingDir.Down) {
            return d.topNumber;
        }
        if (dominoes.ContainsKey(Coords.Get(coords.x, coords.y - 1)) && dominoes[Coords.Get(coords.x, coords.y - 1)] == d && d.pointingDir == Domino.PointingDir.Up) {
            return d.topNumber;
        }
        if (dominoes.ContainsKey(Coords.Get(coords.x, coords.y - 1)) && dominoes[Coords.Get(coords.x, coords.y - 1)] == d && d.pointingDir == Domino.PointingDir.Down) {
            return d.bottomNumber;
        }
        return -1;
    }

    /// <summary>
    /// majorAxis is the number on the upper (upright) or right (horizontal) half, so topNumber when
    /// pointing Up or Right, else the numbers swap. Each occupied neighbour of the six
    /// edge-adjacent cells must equal the half it touches; empty ones are skipped, so a domino with
    /// no neighbours passes.
    /// </summary>
    public bool AreFacesMatching(Coords checkCoords, Domino newDomino) {
        bool correct = true;
        if (newDomino.isUpright) {
            int majorAxis;
            int otherAxis;
            if (newDomino.pointingDir == Domino.PointingDir.Up) {
                majorAxis = newDomino.topNumber;
                otherAxis = newDomino.bottomNumber;
            }
            else {
                majorAxis = newDomino.bottomNumber;
                otherAxis = newDomino.topNumber;
            }
            Coords newCoords = new Coords();
            newCoords.x = checkCoords.x;
            newCoords.y = checkCoords.y + 2;
            // Neighbours of the upper half at (x, y + 1): above it and both sides.
            if (dominoes.ContainsKey(newCoords)) {
                correct = correct && GetNumberAt(newCoords) == majorAxis;
            }
            newCoords.x = checkCoords.x + 1;
            newCoords.y = checkCoords.y + 1;
            if (dominoes.ContainsKey(newCoords)) {
                correct = correct && GetNumberAt(newCoords) == majorAxis;
            }
            newCoords.x = checkCoords.x - 1;
            newCoords.y = checkCoords.y + 1;
            if (dominoes.ContainsKey(newCoords)) {
                correct = correct && GetNumberAt(newCoords) == majorAxis;
            }
            // Neighbours of the lower half at the origin.
            newCoords.x = checkCoords.x + 1;
            newCoords.y = checkCoords.y;
            if (dominoes.ContainsKey(newCoords)) {
                correct = correct && GetNumberAt(newCoords) == otherAxis;
            }
            newCoords.x = checkCoords.x;
            newCoords.y = checkCoords.y - 1;
            if (dominoes.ContainsKey(newCoords)) {
                correct = correct && GetNumberAt(newCoords) == otherAxis;
            }
            newCoords.x = checkCoords.x - 1;
            newCoords.y = checkCoords.y;
            if (dominoes.ContainsKey(newCoords)) {
                correct = correct && GetNumberAt(newCoords) == otherAxis;
            }
        }
        else{
            int majorAxis;
            int otherAxis;
            if (newDomino.pointingDir == Domino.PointingDir.Right) {
                majorAxis = newDomino.topNumber;
                otherAxis = newDomino.bottomNumber;
            }
            else {
                majorAxis = newDomino.bottomNumber;
                otherAxis = newDomino.topNumber;
            }
            Coords newCoords = new Coords();
            // Neighbours of the right half at (x + 1, y).
            newCoords.x = checkCoords.x + 1;
            newCoords.y = checkCoords.y + 1;
            if (dominoes.ContainsKey(newCoords)) {
                correct = correct && GetNumberAt(newCoords) == majorAxis;
            }
            newCoords.x = checkCoords.x + 2;
            newCoords.y = checkCoords.y;
            if (dominoes.ContainsKey(newCoords)) {
                correct = correct && GetNumberAt(newCoords) == majorAxis;
            }
            newCoords.x = checkCoords.x + 1;
            newCoords.y = checkCoords.y - 1;
            if (dominoes.ContainsKey(newCoords)) {
                correct = correct && GetNumberAt(newCoords) == majorAxis;
            }
            // Neighbours of the left half at the origin.
            newCoords.x = checkCoords.x;
            newCoords.y = checkCoords.y - 1;
            if (dominoes.ContainsKey(newCoords)) {
                correct = correct && GetNumberAt(newCoords) == otherAxis;
            }
            newCoords.x = checkCoords.x - 1;
            newCoords.y = checkCoords.y;
            if (dominoes.ContainsKey(newCoords)) {
                correct = correct && GetNumberAt(newCoords) == otherAxis;
            }
            newCoords.x = checkCoords.x;
            newCoords.y = checkCoords.y + 1;
            if (dominoes.ContainsKey(newCoords)) {
                correct = correct && GetNumberAt(newCoords) == otherAxis;
            }
        }
        return correct;
    }

    /// <summary>
    /// Empty board gives (0, 0); a domino already placed gives the first key found holding it.
    /// Otherwise the nearest placed domino by pos distance becomes the reference, and strict &lt;
    /// keeps the first of equally near keys.
    /// </summary>
    public Coords FindCoords(Domino d) { //gets the coords of the closest domino and finds the relative position
        if (dominoes.Count == 0) {
            return Coords.Get(0, 0);
        }
        
        if (dominoes.ContainsValue(d)) {
            KeyValuePair<Coords, Domino> begin = dominoes.Where(item => item.Value.Equals(d)).First();
            return begin.Key;
        }
        float distance = Mathf.Infinity;
        KeyValuePair<Coords, Domino> closest = new KeyValuePair<Coords, Domino>();
        foreach (var placed in dominoes) {
            float newDist = Vector2.Distance(d.pos, placed.Value.pos);
            if (newDist < distance) {
                distance = newDist;
                closest = placed;
            }
        }
        Domino closestDomino = closest.Value;

        // Centre of the lower or left half, a quarter of the long side back from pos.
        Vector2 keyCellPoint;
        if (d.isUpright) {
            keyCellPoint = d.pos + new Vector2(0, -0.25f * d.height);
        }
        else {
            keyCellPoint = d.pos + new Vector2(-0.25f * d.height, 0);
        }
        // A cell is the reference rect halved along its long side; the offset from its lower-left
        // corner, floored into cells, is added to the reference key. Example: upright reference
        // key (0, 0), rect (0, 0, 1, 2); a horizontal domino of height 2 at (1.9, 0.6) gives point
        // (1.4, 0.6), dx 1, dy 0, so (1, 0).
        if (closestDomino.isUpright) {
            int dx = Mathf.FloorToInt((keyCellPoint.x - closestDomino.rect.x) / closestDomino.rect.width);
            int dy = Mathf.FloorToInt((keyCellPoint.y - closestDomino.rect.y) / (0.5f * closestDomino.rect.height));

            Coords final = closest.Key;
            final.x += dx;
            final.y += dy;

            return final;
        }
        else {
            int dx = Mathf.FloorToInt((keyCellPoint.x - closestDomino.rect.x) / (0.5f * closestDomino.rect.width));
            int dy = Mathf.FloorToInt((keyCellPoint.y - closestDomino.rect.y) / closestDomino.rect.height);

            Coords final = closest.Key;
            final.x += dx;
            final.y += dy;

            return final;
        }
        
    }

    /// <summary>
    /// True when d1.pos + rel1 and d2.pos + rel2 are strictly closer than leeway.
    /// </summary>
    public bool CheckCloseness(Domino d1, Domino d2, Vector2 rel1, Vector2 rel2, float leeway) {
        if (Vector2.Distance(d1.pos + rel1, d2.pos + rel2) < leeway) {
            return true;
        }
        return false;
    }

    #endregion
}
