/*
 * Sizes the orthographic camera to the screen's aspect and keeps a hand UI strip pinned to the
 * bottom of the view. The zoom is set in Awake and on each orientation change, and the strip is
 * re-laid out every LateUpdate.
 */
using UnityEngine;


public class CameraZoom : MonoBehaviour {
    public Canvas Canvas;

    public RectTransform CanvasTransform;

    public RectTransform UI_Hand;

    public Domino DominoPrefab;

    public float stoneToHandUIFraction;

    private Camera Cam;

    public float landscapeZoom;
    
    public float portraitZoom;

    public float landscapeAspect;

    public float portraitAspect;

    private void Awake() {
        Cam = GetComponent<Camera>();

        UpdateZoom();
        UpdateSize();

        OrientationChangeListener.OrientationChanged += UpdateZoom;
    }

    private void OnDestroy() {
        OrientationChangeListener.OrientationChanged -= UpdateZoom;
    }

    private void UpdateZoom() {
        // The aspect's position between the portrait and landscape aspects picks the zoom, and
        // Mathf.Lerp clamps it to that range. For example, portraitAspect 0.5, landscapeAspect 2
        // and aspect 1.25 give t = 0.5, halfway between the two zooms.
        Cam.orthographicSize = Mathf.Lerp(portraitZoom, landscapeZoom, (Cam.aspect-portraitAspect) / (landscapeAspect-portraitAspect));
    }

    private void LateUpdate() {
        UpdateSize();
    }

    private void UpdateSize() {
        float UI_Height = stoneToHandUIFraction * DominoPrefab.GetComponent<SpriteRenderer>().bounds.size.y;


        UI_Hand.sizeDelta = new Vector2(2f*Cam.orthographicSize*Cam.aspect, UI_Height);
        // The strip's centre sits half its height above the view's bottom edge, so the strip spans
        // the full view width with its lower edge on the screen's edge.
        UI_Hand.transform.position = new Vector3(Cam.transform.position.x, Cam.transform.position.y - Cam.orthographicSize + 0.5f*UI_Height, 0f);
    }
}
