using System;
using UnityEngine;

/// <summary>
/// Runs value from one number to another over a time, on an object of its own. At the end it
/// reports the final value, calls OnComplete and destroys itself; StopTween destroys it without
/// OnComplete. Either way a reference to it then compares equal to null.
/// </summary>
public class ValueTween : MonoBehaviour {
    public float value { get; private set; }

    private float from, to, duration, elapsed;
    private bool running;
    private EasingFunction.Function ease;
    private Action<ValueTween> onUpdate;
    private Action onComplete;

    public static ValueTween Create() {
        return new GameObject("Value Tween").AddComponent<ValueTween>();
    }

    public ValueTween Set(float from, float to, float duration) {
        this.from = from;
        this.to = to;
        this.duration = duration;
        value = from;
        return this;
    }

    /// <summary>
    /// Without an ease the value runs linearly.
    /// </summary>
    public ValueTween SetEase(EasingFunction.Function ease) {
        this.ease = ease;
        return this;
    }

    public ValueTween SetOnUpdate(Action<ValueTween> onUpdate) {
        this.onUpdate = onUpdate;
        return this;
    }

    public ValueTween SetOnComplete(Action onComplete) {
        this.onComplete = onComplete;
        return this;
    }

    public ValueTween StartTween() {
        running = true;
        return this;
    }

    public void StopTween() {
        running = false;
        Destroy(gameObject);
    }

    private void Update() {
        if (!running) {
            return;
        }
        elapsed += Time.deltaTime;
        float t = Mathf.Min(1, elapsed / duration);
        value = ease == null ? Mathf.Lerp(from, to, t) : ease(from, to, t);
        if (onUpdate != null) {
            onUpdate(this);
        }
        if (t >= 1) {
            running = false;
            if (onComplete != null) {
                onComplete();
            }
            Destroy(gameObject);
        }
    }
}
