using UnityEngine;

/// <summary>
/// The camera's screen effects: bloom with its settings, the grey of death (faded in over a
/// time), the red edge of a bad hurt and the QTE tint.
/// </summary>
public class UEImageEffect : MonoBehaviour
{
    public int bloomBlurIterations;
    public float bloomBlurSpread;
    public float bloomIntensity;
    public float bloomThreshhold;
    public Color bloomThreshholdColor;

    public bool BloomOn { get; private set; }
    public bool DeadOn { get; private set; }
    public float DeadFadeTime { get; private set; }
    public bool BadHurtOn { get; private set; }
    public bool QTEOn { get; private set; }

    public void SetBloom(bool on)
    {
        BloomOn = on;
    }

    /// <summary>
    /// The grey of death comes over fadeTime seconds; 0 shows it at once.
    /// </summary>
    public void SetDeadEffect(bool on, float fadeTime = 1.0f)
    {
        DeadOn = on;
        DeadFadeTime = on ? fadeTime : 0;
    }

    public void SetBadHurt(bool on)
    {
        BadHurtOn = on;
    }

    public void SetQTEEffect(bool on)
    {
        QTEOn = on;
    }

    public void ResetAllEffect()
    {
        BloomOn = false;
        DeadOn = false;
        BadHurtOn = false;
        QTEOn = false;
    }
}
