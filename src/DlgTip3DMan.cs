using UnityEngine;

/// <summary>
/// Tips over points of the 3D scene: the experience of a small gain and a servant's level up, each
/// placed over its point of the scene for TIP_TIME seconds.
/// </summary>
public class DlgTip3DMan : DlgPanel
{
    public const float TIP_TIME = 1.5f;

    public UILabel _expTip;
    public GameObject _servantUpgradeTip;

    private float mExpTime = 0f;
    private float mServantTime = 0f;

    public void ShowSmallExpTip(Vector3 worldPos, long expInc)
    {
        if (_expTip == null)
        {
            return;
        }

        _expTip.text = "+" + expInc;
        PlaceAt(_expTip.transform, worldPos);
        _expTip.gameObject.SetActive(true);
        mExpTime = TIP_TIME;
    }

    public void ShowServantUpgradeTip(Vector3 worldPos)
    {
        if (_servantUpgradeTip == null)
        {
            return;
        }

        PlaceAt(_servantUpgradeTip.transform, worldPos);
        _servantUpgradeTip.SetActive(true);
        mServantTime = TIP_TIME;
    }

    protected override void Tick()
    {
        base.Tick();

        if (mExpTime > 0f)
        {
            mExpTime -= Time.deltaTime;
            if (mExpTime <= 0f && _expTip != null)
            {
                _expTip.gameObject.SetActive(false);
            }
        }

        if (mServantTime > 0f)
        {
            mServantTime -= Time.deltaTime;
            if (mServantTime <= 0f && _servantUpgradeTip != null)
            {
                _servantUpgradeTip.SetActive(false);
            }
        }
    }

    // The scene point seen by the main camera, on the UI.
    private static void PlaceAt(Transform tip, Vector3 worldPos)
    {
        Camera sceneCam = Camera.main;
        if (sceneCam != null)
        {
            tip.position = UEUITools.GetWorldPos(sceneCam.WorldToScreenPoint(worldPos));
        }
    }
}
