/*
 * Models one two-sided domino tile whose faces show a word, a symbol image or nothing, each taken
 * from a shared Wordgroup. Static factories instantiate the prefab and roll each face's look, and
 * every frame, in the editor too, the faces' children are shown or hidden to match. Facing is read
 * from the z rotation, and the world rect and the Move, MoveLocally and Rotate animations are
 * built on it. Movement and rotation each keep one running tween, and a new call stops the old one
 * first.
 */
using System;
using UnityEngine;
using TMPro;


[ExecuteAlways]
public class Domino : MonoBehaviour {
    public enum Type {
        Symbol, Text, Blank
    }

    public enum PointingDir {
        Up, Right, Down, Left
    }

    private static GameObject DominoPrefab;

    [HideInInspector]
    public int x1, y1, x2, y2;

    public int topNumber, bottomNumber;

    public Type botType = Type.Blank;
    public Type topType = Type.Blank;

    public Wordgroup wordgroup;

    private Rect _rect;

    public SpriteRenderer renderer { get; private set; }

    private SpriteRenderer topRenderer;
    private SpriteRenderer bottomRenderer;

    private TextMesh topText;
    private TextMesh bottomText;

    public float width { get; private set; }
    public float height { get; private set; }

    public Vector2 pos {
        get {
            return transform.position;
        }
    }

    public PointingDir pointingDir {
        get {
            // Quarter turns are rounded and wrapped, so 0° is Left, 90° Down, 180° Right and 270°
            // Up. An angle of 359° rounds to 4 and wraps back to Left.
            switch (Mathf.RoundToInt(transform.eulerAngles.z / 90) % 4) {
                case 0: return PointingDir.Left;
                case 1: return PointingDir.Down;
                case 2: return PointingDir.Right;
                case 3: return PointingDir.Up;
                default: return PointingDir.Up;
            }
        }
    }

    public bool isUpright {
        get {
            return pointingDir == PointingDir.Up || pointingDir == PointingDir.Down;
        }
    }

    /// <summary>
    /// The rect is the lower-left corner plus size, with width and height swapped when the tile
    /// lies sideways. The cached width and height come from the renderer bounds read in Init, and
    /// one reused Rect is filled on each read.
    /// </summary>
    public Rect rect {
        get {
            if (pointingDir == PointingDir.Up || pointingDir == PointingDir.Down) {
                _rect.x = pos.x - 0.5f * width;
                _rect.y = pos.y - 0.5f * height;
                _rect.width = width;
                _rect.height = height;
            } else {
                _rect.x = pos.x - 0.5f * height;
                _rect.y = pos.y - 0.5f * width;
                _rect.width = height;
                _rect.height = width;
            }
            return _rect;
        }
    }

    public Coords coords {
        get {
            // The grid coordinates are asked of the game object each time rather than stored on
            // the tile.
            return game.FindCoords(this);
        }
    }

    public Bounds Bounds {
        get {
            return renderer.bounds;
        }
    }

    private DominoGame game;

    private ValueTween moveTween;
    private ValueTween rotateTween;

    private void Awake() {
        Init();
    }

    /// <summary>
    /// The game is found by its "Game" tag, and the face renderers and texts are found by child
    /// name, so the prefab must have those four children.
    /// </summary>
    private void Init() {
        game = GameObject.FindGameObjectWithTag("Game").GetComponent<DominoGame>();

        renderer = GetComponent<SpriteRenderer>();
        width = renderer.bounds.size.x;
        height = renderer.bounds.size.y;

        topRenderer = transform.Find("Top Image").GetComponent<SpriteRenderer>();
        bottomRenderer = transform.Find("Bottom Image").GetComponent<SpriteRenderer>();

        topText = transform.Find("Top Text").GetComponent<TextMesh>();
        bottomText = transform.Find("Bottom Text").GetComponent<TextMesh>();
    }

    private void Update() {
        UpdateAppearance();
    }

    private void UpdateAppearance() {
        // When the game reference is missing, the lookups are redone before any renderer is
        // touched.
        if (game == null) {
            Init();
        }

        switch (topType) {
            case Type.Blank:
                topRenderer.gameObject.SetActive(false);
                topText.gameObject.SetActive(false);
                break;
            case Type.Text:
                topRenderer.gameObject.SetActive(false);
                topText.gameObject.SetActive(true);
                break;
            case Type.Symbol:
                topRenderer.gameObject.SetActive(true);
                topText.gameObject.SetActive(false);
                break;
        }

        switch (botType) {
            case Type.Blank:
                bottomRenderer.gameObject.SetActive(false);
                bottomText.gameObject.SetActive(false);
                break;
            case Type.Text:
                bottomRenderer.gameObject.SetActive(false);
                bottomText.gameObject.SetActive(true);
                break;
            case Type.Symbol:
                bottomRenderer.gameObject.SetActive(true);
                bottomText.gameObject.SetActive(false);
                break;
        }
       
        // Face numbers are 1-based indexes into the wordgroup, and 0 stands for a blank face. The
        // sprite and text are both filled whatever the type, so a type change only needs the
        // active toggles above.
        if (topType != Type.Blank) {
            topRenderer.sprite = wordgroup.symbols[topNumber - 1].Image;
            topText.text = wordgroup.words[topNumber - 1];
        }

        if (botType != Type.Blank) {
            bottomRenderer.sprite = wordgroup.symbols[bottomNumber - 1].Image;
            bottomText.text = wordgroup.words[bottomNumber - 1];
        }
    }

    public static Domino GetRandomDomino(Wordgroup wordgroup) {
        // Random.Range with ints excludes its upper end, so each face gets 0 to Count. With 6
        // words, a face is blank one time in seven.
        return GetDomino(wordgroup, UnityEngine.Random.Range(0, wordgroup.words.Count + 1), UnityEngine.Random.Range(0, wordgroup.words.Count + 1));
    }

    public static Domino GetDomino(Wordgroup wordgroup, int topNumber, int bottomNumber) {
        if (DominoPrefab == null) {
            // The prefab is loaded from Resources on first use and cached in the static field for
            // every later tile.
            DominoPrefab = Resources.Load<GameObject>("Prefabs/stone");
        }

        Domino domino = GameObject.Instantiate(DominoPrefab).GetComponent<Domino>();
        domino.wordgroup = wordgroup;

        domino.topNumber = topNumber;
        // A numbered face gets Text or Symbol with equal chance, so a tile's two faces may differ
        // in look even when they share a number.
        if (domino.topNumber == 0) {
            domino.topType = Type.Blank;
        } else if (UnityEngine.Random.Range(0.0f, 1.0f) < 0.5f) {
            domino.topType = Type.Text;
        } else {
            domino.topType = Type.Symbol;
        }

        domino.bottomNumber = bottomNumber;
        if (domino.bottomNumber == 0) {
            domino.botType = Type.Blank;
        } else if (UnityEngine.Random.Range(0.0f, 1.0f) < 0.5f) {
            domino.botType = Type.Text;
        } else {
            domino.botType = Type.Symbol;
        }

        return domino;
    }

    public void Move(Vector2 pos, float moveTime) {
        Move(pos, moveTime, null);
    }

    public void Move(Vector2 pos, float moveTime, Action<Transform> OnComplete) {
        // Stopping the running tween keeps an old and a new move from both writing the position.
        // MoveLocally shares this tween, so either call cancels the other.
        if (moveTween != null) {
            moveTween.StopTween();
        }

        // A zero move time places the tile at once and returns before any tween, so OnComplete is
        // not invoked on this path. The z value is kept in both paths.
        if (moveTime == 0) {
            transform.position = new Vector3(pos.x, pos.y, transform.position.z);
            return;
        }

        Vector3 oldPos = transform.position;
        Vector3 newPos = new Vector3(pos.x, pos.y, transform.position.z);

        // The tween runs 0 to 1 with ease-in-out and lerps between the start and end captured
        // here.
        moveTween = ValueTween.Create()
            .Set(0, 1, moveTime)
            .SetEase(EasingFunction.EaseInOutQuad)
            .SetOnUpdate((tween => {
                transform.position = Vector3.Lerp(oldPos, newPos, tween.value);
            }))
            .SetOnComplete(() => {
                if (OnComplete != null) {
                    OnComplete(transform);
                }
            }).StartTween();
    }

    public void MoveLocally(Vector2 pos, float moveTime) {
        MoveLocally(pos, moveTime, null);
    }

    /// <summary>
    /// This works like Move, but on localPosition, so the target is relative to the parent.
    /// </summary>
    public void MoveLocally(Vector2 pos, float moveTime, Action<Transform> OnComplete) {
        if (moveTween != null) {
            moveTween.StopTween();
        }

        if (moveTime == 0) {
            transform.localPosition = new Vector3(pos.x, pos.y, transform.localPosition.z);
            return;
        }

        Vector3 oldPos = transform.localPosition;
        Vector3 newPos = new Vector3(pos.x, pos.y, transform.localPosition.z);
       
        moveTween = ValueTween.Create()
            .Set(0, 1, moveTime)
            .SetEase(EasingFunction.EaseInOutQuad)
            .SetOnUpdate((tween => {
                transform.localPosition = Vector3.Lerp(oldPos, newPos, tween.value);
            }))
            .SetOnComplete(() => {
                if (OnComplete != null) {
                    OnComplete(transform);
                }
            }).StartTween();
    }

    /// <summary>
    /// Rotate to new Pointing Direction.
    /// </summary>
    public void Rotate(PointingDir dir, float rotateTime) {
        // For Up, Down and Left, the target angle is picked on the side of 0–360 nearest the
        // current angle, so the tween takes the short way round. For example, from 350° to Down
        // the target is 450°, a 100° turn, instead of 90°, a 260° turn back. Right is always 180°.
        float oldRotation = transform.eulerAngles.z;
        float newRotation = 0;
        switch (dir) {
            case PointingDir.Up:
                newRotation = transform.eulerAngles.z > 90 ? 270 : -90;
                break;
            case PointingDir.Right:
                newRotation = 180;
                break;
            case PointingDir.Down:
                newRotation = transform.eulerAngles.z > 270 ? 450 : 90;
                break;
            case PointingDir.Left:
                newRotation = transform.eulerAngles.z > 180 ? 360 : 0;
                break;
        }

        if (rotateTween != null) {
            rotateTween.StopTween();
        }

        if (rotateTime == 0) {
            transform.rotation = Quaternion.Euler(new Vector3(0, 0, newRotation));
            return;
        }

        rotateTween = ValueTween.Create()
            .Set(oldRotation, newRotation, rotateTime)
            .SetEase(EasingFunction.EaseInOutQuad)
            .SetOnUpdate(tween => {
                transform.rotation = Quaternion.Euler(new Vector3(0, 0, tween.value));
            }).StartTween();
    }

    public void SetRenderOrder(int order) {
        renderer.sortingOrder = order;
        // The faces are drawn one order above the body so they stay on top of it.
        topRenderer.sortingOrder = order + 1;
        bottomRenderer.sortingOrder = order + 1;
        topText.GetComponent<Renderer>().sortingOrder = order + 1;
        bottomText.GetComponent<Renderer>().sortingOrder = order + 1;
    }
}
