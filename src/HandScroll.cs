/*
 * Scrolls the hand's container sideways when the hand is wider than the view. A dragged tile drags
 * the row, and a release leaves it gliding with decaying speed. When the hand fits, the offset
 * eases back to centre. Each tile's Drag events are hooked when the Hand adds it and unhooked when
 * it is removed, and an orientation change re-centres the row.
 */
using UnityEngine;
using UnityEngine.EventSystems;


public class HandScroll : MonoBehaviour {
    private Hand Hand;

    private Domino draggedDomino;
    private float startPos;

    public float speedDecay;
    private float speed;

    private float lastPos;

    private void Awake() {
        Hand = GameObject.FindGameObjectWithTag("Game").GetComponent<Hand>();
        Hand.OnDominoAdded += HandDominoAdded;
        Hand.OnDominoRemoved += HandDominoRemoved;
        OrientationChangeListener.OrientationChanged += Reset;
    }

    private void OnDestroy() {
        // Hand is null if Awake did not get that far, so the Hand unsubscribes are guarded.
        if (Hand != null) {
            Hand.OnDominoAdded -= HandDominoAdded;
            Hand.OnDominoRemoved -= HandDominoRemoved;
        }
        OrientationChangeListener.OrientationChanged -= Reset;
    }

    private void Update() {
        if (Hand.handSize == 0) {
            return;
        }

        Domino firstDomino = Hand.handDominoes[0];
        Domino lastDomino = Hand.handDominoes[Hand.handSize - 1];

        float halfWidth = Camera.main.orthographicSize * Camera.main.aspect;

        // The hand fits when its width is no more than the view width minus the two end tiles.
        if (Hand.handWidth < 2 * halfWidth - firstDomino.width - lastDomino.width) {
            // Any offset below 0.01, negative ones included, snaps straight to 0. Larger ones ease
            // down by 5 × deltaTime of the gap each frame.
            if (transform.localPosition.x < 0.01f) {
                transform.localPosition = new Vector3(0, transform.localPosition.y, transform.localPosition.z);
            } else {
                transform.localPosition = new Vector3(Mathf.Lerp(transform.localPosition.x, 0, 5 * Time.deltaTime),
                                                      transform.localPosition.y,
                                                      transform.localPosition.z);
            }
            
            return;
        }

        if (draggedDomino == null) {
            if (speed != 0) {
                // The offset is clamped so the end tiles cannot pass the view edges. For example,
                // handWidth 10, halfWidth 3 and end tiles 1 wide give a range of -3 to 3.
                transform.localPosition = new Vector3(Mathf.Max(-0.5f * Hand.handWidth + halfWidth - firstDomino.width, 
                                                      Mathf.Min( 0.5f * Hand.handWidth - halfWidth + lastDomino.width, 
                                                                transform.localPosition.x + speed * Time.deltaTime)),
                                                      transform.localPosition.y,
                                                      transform.localPosition.z);
            } else {
                // With no speed left, the offset eases at 10 × deltaTime toward the nearest
                // in-range value. An offset left outside the range, for example after the hand
                // shrinks, slides back rather than jumping.
                transform.localPosition = new Vector3(Mathf.Lerp(transform.localPosition.x,
                                                                 Mathf.Max(-0.5f * Hand.handWidth + halfWidth - firstDomino.width,
                                                                        Mathf.Min(0.5f * Hand.handWidth - halfWidth + lastDomino.width,
                                                                                transform.localPosition.x + speed * Time.deltaTime)),
                                                                 10 * Time.deltaTime),
                                                      transform.localPosition.y,
                                                      transform.localPosition.z);
            }

            // The speed's size shrinks by speedDecay per second and its sign is kept, stopping at
            // 0. For example, speed 4, speedDecay 2 and deltaTime 0.5 give speed 3.
            speed = Mathf.Sign(speed) * Mathf.Max(0, Mathf.Abs(speed) - speedDecay * Time.deltaTime);

            // When the next step would reach within 0.01 of either end, the glide stops there
            // rather than pushing against the clamp.
            if (transform.localPosition.x + speed*Time.deltaTime < -0.5f * Hand.handWidth + halfWidth - firstDomino.width + 0.01f) {
                speed = 0;
            }

            if (transform.localPosition.x + speed*Time.deltaTime > 0.5f * Hand.handWidth - halfWidth + lastDomino.width - 0.01f) {
                speed = 0;
            }
        } else {
            // While dragging, the speed is measured from the offset's change per frame, so the row
            // keeps that speed when released.
            speed = (transform.localPosition.x - lastPos) / Time.deltaTime;
            lastPos = transform.localPosition.x;
            // The offset follows the dragged tile's x less the grab offset from StartDrag, clamped
            // to the same range as the glide.
            transform.localPosition = new Vector3(Mathf.Max( -0.5f * Hand.handWidth + halfWidth - firstDomino.width,
                                                   Mathf.Min( 0.5f * Hand.handWidth - halfWidth + lastDomino.width,
                                                            draggedDomino.transform.localPosition.x - startPos)),
                                                  transform.localPosition.y,
                                                  transform.localPosition.z);
        }
    }

    private void Reset() {
        transform.localPosition = new Vector3(0, transform.localPosition.y, transform.localPosition.z);
    }

    private void StartDrag(Domino domino) {
        draggedDomino = domino;
        // The grab offset is the tile's x minus the row offset. At the start, tile x minus
        // startPos equals the current offset, so the row does not jump.
        startPos = -transform.localPosition.x + draggedDomino.transform.localPosition.x;
    }

    private void StopDrag(Domino domino) {
        draggedDomino = null;
        startPos = 0;
    }

    private void HandDominoAdded(Domino domino) {
        Drag drag = domino.GetComponent<Drag>();
        // Each tile added to the hand reports its drags here, so dragging any hand tile scrolls
        // the row.
        drag.OnStartDrag += StartDrag;
        drag.OnStopDrag += StopDrag;
    }

    private void HandDominoRemoved(Domino domino) {
        Drag drag = domino.GetComponent<Drag>();
        drag.OnStartDrag -= StartDrag;
        drag.OnStopDrag -= StopDrag;
    }
}
