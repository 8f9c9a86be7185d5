/*
 * Outlines an axis-aligned rectangle in red at z = 0 with four Debug.DrawLine segments, for one
 * frame.
 */
using UnityEngine;

public static class DebugDrawer {
    /// <summary>
    /// (x, y) is one corner; width and height extend from it along positive axes when positive.
    /// </summary>
    public static void DrawRect(float x, float y, float width, float height) {
        Debug.DrawLine(new Vector3(x, y, 0), new Vector3(x + width, y, 0), Color.red);
        Debug.DrawLine(new Vector3(x, y + height, 0), new Vector3(x + width, y + height, 0), Color.red);
        Debug.DrawLine(new Vector3(x, y, 0), new Vector3(x, y + height, 0), Color.red);
        Debug.DrawLine(new Vector3(x + width, y, 0), new Vector3(x + width, y + height, 0), Color.red);
    }
}
