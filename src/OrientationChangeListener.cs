/*
 * Raises a static event each time this Graphic's RectTransform changes size, so listeners such as
 * DrawButton can re-lay out.
 */
using UnityEngine;
using UnityEngine.UI;

public class OrientationChangeListener : Graphic
{
    public static OrientationChangeEvent OrientationChanged;
    public delegate void OrientationChangeEvent();

    protected override void OnRectTransformDimensionsChange()
    {
        if (OrientationChanged != null)
        {
            OrientationChanged();
        }
    }
}
