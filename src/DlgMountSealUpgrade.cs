using UnityEngine;

/// <summary>
/// Upgrading a mount seal's slot: the server's answer plays the success or the failure effect.
/// </summary>
public class DlgMountSealUpgrade : DlgPanel
{
    public enum SlotUpgradeResult
    {
        FAILED,
        SUCCESS,
    }

    public GameObject _successEffect;
    public GameObject _failEffect;

    public void OnSlotUpgradeMsg(SlotUpgradeResult res, UEGSS2CMountEquipSlotCultivateRe cmd)
    {
        PlayEffect(_successEffect, res == SlotUpgradeResult.SUCCESS);
        PlayEffect(_failEffect, res == SlotUpgradeResult.FAILED);
    }

    private void PlayEffect(GameObject effect, bool play)
    {
        if (effect != null)
        {
            effect.SetActive(false);
            effect.SetActive(play);
        }
    }
}
