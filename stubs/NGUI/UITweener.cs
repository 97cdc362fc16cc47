// Stand-in for NGUI's tween components: UITweener, TweenPosition, TweenRotation (not the real NGUI).
using UnityEngine;

/// <summary>Plays from -> to over duration (after delay) while enabled; Once disables itself at the end.</summary>
public abstract class UITweener : MonoBehaviour
{
    public enum Style { Once, Loop, PingPong }

    public Style style;
    public float duration = 1f;
    public float delay;
    float mTime;

    void Update()
    {
        mTime += Time.deltaTime;
        float t = duration > 0f ? (mTime - delay) / duration : 1f;
        if (t < 0f) return;
        if (style == Style.Once && t >= 1f) { OnUpdate(1f); mTime = 0f; enabled = false; return; }
        float f = t % 1f;
        if (style == Style.PingPong && ((int)t & 1) == 1) f = 1f - f;
        OnUpdate(f);
    }

    protected abstract void OnUpdate(float factor);
}

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;
    protected override void OnUpdate(float f) { transform.localPosition = NGUITools.Lerp(from, to, f); }
}

public class TweenRotation : UITweener
{
    public Vector3 from;
    public Vector3 to;
    protected override void OnUpdate(float f) { transform.localEulerAngles = NGUITools.Lerp(from, to, f); }
}
