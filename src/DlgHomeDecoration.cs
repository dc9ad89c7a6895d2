using UnityEngine;

/// <summary>
/// Decorating the home: the shop's button opens the furniture on sale, the store's button the
/// furniture stored, the take-back button takes the selected piece up into the store; a piece
/// composed plays the compose effect.
/// </summary>
public class DlgHomeDecoration : DlgPanel
{
    public GameObject _composeEffect;
    public DlgButton _shopButton;
    public DlgButton _storeButton;
    public DlgButton _takeBackButton;

    public override void OnInit()
    {
        base.OnInit();

        if (_shopButton != null)
        {
            _shopButton.SetOnClickCallback(delegate () { UEGlobal.GetUIMan().OpenDialog<DlgHomeFurnitureShop>(false); });
        }

        if (_storeButton != null)
        {
            _storeButton.SetOnClickCallback(delegate () { UEGlobal.GetUIMan().OpenDialog<DlgHomeFurnitureStore>(false); });
        }

        if (_takeBackButton != null)
        {
            _takeBackButton.SetOnClickCallback(OnTakeBackButtonClick);
        }
    }

    private void OnTakeBackButtonClick()
    {
        UEHomeCellMan cellMan = UEGlobal.GetHomeCellMan();
        if (cellMan != null)
        {
            cellMan.DeleteFuriniture(cellMan.CurrentSelectInDecorate, true);
        }
    }

    public void PlayComposeAnim()
    {
        if (_composeEffect != null)
        {
            _composeEffect.SetActive(false);
            _composeEffect.SetActive(true);
        }
    }
}
