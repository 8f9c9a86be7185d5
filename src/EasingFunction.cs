using UnityEngine;

/// <summary>
/// Easing curves in the form ValueTween.SetEase takes: value runs from 0 to 1 and the result from
/// start to end.
/// </summary>
public static class EasingFunction {
    public delegate float Function(float start, float end, float value);

    public static float EaseInQuad(float start, float end, float value) {
        return start + (end - start) * value * value;
    }

    public static float EaseOutQuad(float start, float end, float value) {
        return start + (end - start) * (1 - (1 - value) * (1 - value));
    }

    /// <summary>
    /// Quadratic in for the first half, out for the second.
    /// </summary>
    public static float EaseInOutQuad(float start, float end, float value) {
        if (value < 0.5f) {
            return start + (end - start) * 2 * value * value;
        }
        return start + (end - start) * (1 - 2 * (1 - value) * (1 - value));
    }

    public static float EaseOutQuart(float start, float end, float value) {
        float rest = 1 - value;
        return start + (end - start) * (1 - rest * rest * rest * rest);
    }
}
