using UnityEngine;

/// <summary>
/// The ring under a newly taken target; it plays its enter once, for ENTER_TIME seconds.
/// </summary>
public class UETargetSelectEffect : MonoBehaviour
{
    public const float ENTER_TIME = 0.5f;

    private float mEnterLeft;

    public void PlayEnter()
    {
        mEnterLeft = ENTER_TIME;
    }

    public bool IsPlayingEnter()
    {
        return mEnterLeft > 0;
    }

    private void Update()
    {
        if (mEnterLeft > 0)
        {
            mEnterLeft -= Time.deltaTime;
        }
    }
}
