using UnityEngine;

/// <summary>
/// The casting bar over a head: it fills (or, for a channel, empties) over the cast time.
/// </summary>
public class UEHeadDlgSkill : MonoBehaviour
{
    public bool Filling { get; private set; }
    public float TotalTime { get; private set; }
    public float PassedTime { get; private set; }
    public bool Interrupted { get; private set; }

    public void Init(bool filling, float totalTime, float passedTime)
    {
        Filling = filling;
        TotalTime = totalTime;
        PassedTime = passedTime;
        Interrupted = false;
    }

    public float GetProgress()
    {
        if (TotalTime <= 0)
            return 1.0f;
        float p = Mathf.Clamp01(PassedTime / TotalTime);
        return Filling ? p : 1.0f - p;
    }

    public void Interrput()
    {
        Interrupted = true;
        gameObject.SetActive(false);
    }

    private void Update()
    {
        if (!Interrupted)
        {
            PassedTime += Time.deltaTime;
        }
    }
}
