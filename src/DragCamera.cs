using UnityEngine;
using UnityEngine.EventSystems;


public class DragCamera : MonoBehaviour, IDragHandler, IBeginDragHandler {
    public float dragSpeed;
    public float zoomSpeed;

    private Camera Camera;

    private Vector2 lastDragPos;

    private void Awake() {
        Camera = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();
    }

    public void OnBeginDrag(PointerEventData eventData) {
        lastDragPos = eventData.position;
    }

    void IDragHandler.OnDrag(PointerEventData eventData) {
        // Multi-touch does not pan, so two-finger gestures leave the camera in place. The position is
        // still kept, so the pan goes on from here once one finger is left.
        if (Input.touchCount > 1) {
            lastDragPos = eventData.position;
            return;
        }

        // This is the pointer's world-space movement since the last event. The camera moves by its
        // opposite, so the board follows the finger.
        Vector2 delta = Camera.ScreenToWorldPoint(new Vector3(eventData.position.x, eventData.position.y, 0))
                    - Camera.ScreenToWorldPoint(new Vector3(lastDragPos.x, lastDragPos.y, 0));

        Camera.transform.position = new Vector3(Camera.transform.position.x - delta.x,
                                                Camera.transform.position.y - delta.y,
                                                Camera.transform.position.z);

        lastDragPos = eventData.position;
    }
}
