using UnityEngine;

/// <summary>
/// The element power of the host's profession and branch: its level, with the level effect while
/// it has one, and the effect on its button while the top buff stands. The effects' paths come
/// from the buff level show config.
/// </summary>
public class DlgElementPowerShow : DlgChild
{
    public Transform _levelEffectNode;
    public Transform _btnEffectNode;
    public UILabel _levelLabel;

    private string mLevelEffectPath = string.Empty;
    private string mBtnEffectPath = string.Empty;

    public void InitResData(int profession, int branch)
    {
        ReleaseEffect(mLevelEffectPath);
        ReleaseEffect(mBtnEffectPath);
        mLevelEffectPath = string.Empty;
        mBtnEffectPath = string.Empty;
        string maxEffectPath = string.Empty;
        UEXmlConfigMan xmlMan = UEGlobal.GetXmlConfigMan();
        UEBuffLevelShowConfig conf = xmlMan == null ? null : xmlMan.GetConfig<UEBuffLevelShowConfig>(UEXmlConfigMan.ConfigType.BuffLevelShow);
        if (conf != null)
        {
            conf.GetResPathByProfession(profession, branch, ref mLevelEffectPath, ref maxEffectPath, ref mBtnEffectPath);
        }
    }

    public void UpdateBtnEffectShow(bool show, bool replay)
    {
        if (show)
        {
            AddEffect(mBtnEffectPath, _btnEffectNode);
        }
        else
        {
            ReleaseEffect(mBtnEffectPath);
        }
    }

    // 0 when the host has no element power.
    public void UpdateShowData(int level)
    {
        if (_levelLabel != null)
        {
            _levelLabel.text = level > 0 ? level.ToString() : string.Empty;
        }
        if (level > 0)
        {
            AddEffect(mLevelEffectPath, _levelEffectNode);
        }
        else
        {
            ReleaseEffect(mLevelEffectPath);
        }
    }

    private void AddEffect(string path, Transform parent)
    {
        if (!string.IsNullOrEmpty(path) && parent != null)
        {
            UEGlobal.AddUIEffect(path, parent);
        }
    }

    private void ReleaseEffect(string path)
    {
        if (!string.IsNullOrEmpty(path) && UEGlobal.GetUIMan() != null)
        {
            UEGlobal.GetUIMan().ReleaseEffect(path);
        }
    }
}
