/*
 * Renders one reward entry in a scroll list from a reward type, a count and an optional item
 * template id. InitAward loads the VIP frame texture through an async callback, hides the accepted
 * and lifetime-card markers, and sets the icon. It then fills the name, frame colour and count
 * depending on the type. The stored type and item id are used later so that a click opens an item
 * hover only for item rewards.
 */
using UnityEngine;

public class DlgAwardCell : DlgScrollCell
{
    public UISprite IconSprite;
    public UILabel CountLabel;
    public UISprite FrameSprite;
    public UILabel NameLabel;
    public UISprite AwardAcceptedLable;

    public UITexture VIP_FrameTexture;

    public string TexturePath = "Interface&Atlas&Textures&Texture_Welfare&NorthAmerica_VIP_Frame";

    #region PrivateField
    /// <summary>
    /// Kept from InitAward so OnClick can decide whether to show an item hover.
    /// </summary>
    AwardType mType;
    uint mItemTid;
    long mCount;
    #endregion

    public DlgInventoryItem itemCell;
    public GameObject LifetimeCardRoot;

    public GameObject itemObject;
    #region PublicMethod
    #region 纹理加载完成回调函数
    /// <summary>
    /// Async load callback; a null result leaves the current texture untouched.
    /// </summary>
    private void MapTextureLoaded(string str, object obj)
    {
        if (obj == null)
        {
            return;
        }
        if (VIP_FrameTexture != null)
        {
            VIP_FrameTexture.mainTexture = obj as Texture;
        }
    }
    #endregion
    public void InitAward(AwardType type, long count, uint itemTid = 0)
    {
        mType = type;
        mCount = count;
        mItemTid = itemTid;

        // The texture is requested again on every InitAward, and it is applied when the loader
        // calls back.
        UEGlobal.GetUIAsset(TexturePath, MapTextureLoaded);

        // Each init starts with both markers hidden; callers can show them again afterwards.
        ShowAwardAcceptedLable(false);
        ShowLifetimeCardNotice(false);
        // A None reward hides the whole cell, but the rest of the method still runs.
        if (type == AwardType.None)
        {
            Show(false);
        }
        else
        {
            Show(true);
        }

        if (IconSprite != null)
        {

            UEUITools.SetSpriteName(IconSprite, UECommonAward.GetCommonItemIcon(type, (int)itemTid), UEUITools.SpriteSetType.None);
        }

        switch (type)
        {
            // Currency types only set the name; the frame and count label keep their previous
            // state.
            case (AwardType.BindCash):
                SetName(UEGlobal.GetString("CASH"));
                break;
            case (AwardType.Cash):
                SetName(UEGlobal.GetString("CASH"));
                break;
            case (AwardType.Money):
                SetName(UEGlobal.GetString("MONEY"));
                break;
            case (AwardType.Item):
                UEIvtrItem ivtrInfo = UEDataUtil.GetIvrtInfo(itemTid);
                if (ivtrInfo == null)
                {
                    // With no item config the method stops here, and the count label is not
                    // updated.
                    return;
                }
                // Without an inventory item cell, the item is drawn with a quality-coloured frame
                // and a coloured name; with one, the inventory cell renders the item instead.
                if (itemCell == null)
                {
                    if (itemObject != null)
                    {
                        itemObject.SetActive(false);
                    }
                    SetFrameSprite(ivtrInfo.Quality);
                    SetName(ivtrInfo.GetNameWithColor());

                }
                else
                {
                    if (itemObject != null)
                    {
                        itemObject.SetActive(true);
                    }
                    itemCell.SetItem(ivtrInfo);
                }

                if (CountLabel != null)
                {
                    // A count of 1 or less shows no text, so only stacks above 1 display a number.
                    CountLabel.text = (count > 1) ? count.ToString() : string.Empty;
                    CountLabel.active = true;
                }
                break;
            default:
                if (itemObject != null)
                {
                    itemObject.SetActive(false);
                }
                if (CountLabel != null)
                {
                    CountLabel.text = (count > 1) ? count.ToString() : string.Empty;
                    CountLabel.active = true;
                }
                // Other types get the frame colour for quality 4.
                SetFrameSprite(4);
                break;
        }
    }

    public void SetFrameSprite(int quality)
    {
        if (FrameSprite != null)
        {
            FrameSprite.color = UEUtility.GetQualityColor32(quality);
            FrameSprite.active = true;
        }
    }

    public void AddQualityEffect(int quality)
    {
        if (itemCell != null)
        {
            itemCell.AddQualityEffect(quality);
        }
    }

    void SetName(string name)
    {
        if (NameLabel != null)
        {
            NameLabel.text = name;
        }
    }
    protected override void OnClick()
    {
        base.OnClick();
        ShowAwardHover();
    }
    public void ShowAwardHover()
    {
        // Hover is shown only for item rewards; other types ignore the click.
        if (mType == AwardType.Item)
        {
            UIUtility.ShowIvtrItemHover(mItemTid, DlgEquipHover.From.Other);
        }       
    }
    public void ShowAwardAcceptedLable(bool ToShow)
    {
        if (AwardAcceptedLable == null)
            return;

        AwardAcceptedLable.enabled = ToShow;
    }

    public void ShowLifetimeCardNotice(bool ToShow)
    {
        if (LifetimeCardRoot == null)
            return;

        LifetimeCardRoot.SetActive(ToShow);
    }
    #endregion
}
