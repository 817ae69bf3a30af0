using System;
using UnityEngine;

/// <summary>
/// Moves a slider to a value: ValueNow jumps there, Value slides there in duration seconds and
/// then raises OnStopAnimation.
/// </summary>
public class UISliderAnimation : MonoBehaviour
{
    [SerializeField] UISlider slider;

    public float duration = 0.5f;

    public event Action OnStopAnimation;

    float from;
    float to;
    float elapsed;
    bool running;

    public float ValueNow
    {
        set
        {
            running = false;
            slider.value = value;
        }
    }

    public float Value
    {
        set
        {
            from = slider.value;
            to = value;
            elapsed = 0f;
            running = true;
        }
    }

    void Update()
    {
        if (!running) return;
        elapsed += Time.deltaTime;
        float t = duration > 0f ? Mathf.Clamp01(elapsed / duration) : 1f;
        slider.value = Mathf.Lerp(from, to, t);
        if (t >= 1f)
        {
            running = false;
            if (OnStopAnimation != null) OnStopAnimation();
        }
    }
}
