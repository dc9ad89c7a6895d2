/*
 * Toggles a pair of can and cannot inlay markers on an inventory cell in the gem list; HideInlayUI
 * clears both outside inlay state.
 */
using UnityEngine;

public class DlgGemItem : DlgInventoryItem {

    public GameObject CanInlayTip;
    public GameObject CanNotInlayTip;

    public void ShowInlayUI(bool canInlay)
    {
        if (CanInlayTip != null)
        {
            CanInlayTip.SetActive(canInlay);
        }
        if (CanNotInlayTip != null)
        {
            CanNotInlayTip.SetActive(!canInlay);
        }
    }

    public void HideInlayUI()
    {
        if (CanInlayTip != null)
        {
            CanInlayTip.SetActive(false);
        }
        if (CanNotInlayTip != null)
        {
            CanNotInlayTip.SetActive(false);
        }
    }
}
