/*
 * Runs two independent timed tips: the notice label, and the gain label with its optional icon.
 * Each Show call sets the text, makes the tip visible and restarts that tip's own countdown, so a
 * new tip replaces the one showing instead of queuing behind it. Tick lowers both countdowns by
 * frame time and hides each tip when its count reaches zero.
 */
using UnityEngine;

/// <summary>
/// The tips over the game: the notice that UETipMan hands it, coloured by its type, and the gain
/// tips (money, cash, reputation, items...), an icon and the amount gained. Each shows for
/// TIP_SHOW_TIME seconds.
/// </summary>
public class DlgTipMan : DlgPanel
{
    public enum MessageType
    {
        ERROR,
        SPECIAL,
        SUCCES,
    }

    public const float TIP_SHOW_TIME = 2.0f;

    public const string MONEY_ICON = "Icon_Money";
    public const string BIND_CASH_ICON = "Icon_BindCash";
    public const string CASH_ICON = "Icon_Cash";
    public const string STRENGTH_ICON = "Icon_Strength";
    public const string ACHIEVE_POINT_ICON = "Icon_AchievePoint";

    public UILabel _notifyLabel;
    public UILabel _gainLabel;
    public UISprite _gainIcon;

    private float mNotifyTime = 0f;
    private float mGainTime = 0f;

    public void ShowMessage(string msg, MessageType type)
    {
        if (_notifyLabel == null)
        {
            return;
        }

        _notifyLabel.text = msg;
        // ERROR is red, SUCCES green, and SPECIAL or any other value yellow.
        _notifyLabel.color = type == MessageType.ERROR ? Color.red : (type == MessageType.SUCCES ? Color.green : Color.yellow);
        _notifyLabel.gameObject.SetActive(true);
        mNotifyTime = TIP_SHOW_TIME;
    }

    public void ShowMoneyTip(long amount)
    {
        // The currency tips differ only in their icon constant; an amount of 250 reads +250.
        ShowGainTip(MONEY_ICON, "+" + amount);
    }

    public void ShowBindCashTip(long amount)
    {
        ShowGainTip(BIND_CASH_ICON, "+" + amount);
    }

    public void ShowCashTip(long amount)
    {
        ShowGainTip(CASH_ICON, "+" + amount);
    }

    public void ShowStrengthTip(long amount)
    {
        ShowGainTip(STRENGTH_ICON, "+" + amount);
    }

    public void ShowAchievePointTip(long amount)
    {
        ShowGainTip(ACHIEVE_POINT_ICON, "+" + amount);
    }

    public void ShowReputationTip(long amount, string icon)
    {
        ShowGainTip(icon, "+" + amount);
    }

    public void ShowItemTip(UEIvtrItem item, int count)
    {
        if (item != null)
        {
            // Item tips show the name and count, so a count of 3 reads as the name followed by x3;
            // a null item shows nothing.
            ShowGainTip(item.GetIconName(), item.Name + " x" + count);
        }
    }

    public void ShowFlowerTip(string msg)
    {
        // A null icon hides the gain icon, leaving only the text.
        ShowGainTip(null, msg);
    }

    private void ShowGainTip(string icon, string text)
    {
        if (_gainLabel != null)
        {
            _gainLabel.text = text;
            _gainLabel.gameObject.SetActive(true);
        }

        if (_gainIcon != null)
        {
            // Visibility is set on every call so that an icon from an earlier tip does not stay
            // when this tip has none.
            _gainIcon.gameObject.SetActive(!string.IsNullOrEmpty(icon));
            if (!string.IsNullOrEmpty(icon))
            {
                UEUITools.SetSpriteName(_gainIcon, icon);
            }
        }
        mGainTime = TIP_SHOW_TIME;
    }

    protected override void Tick()
    {
        base.Tick();

        if (mNotifyTime > 0f)
        {
            mNotifyTime -= Time.deltaTime;
            if (mNotifyTime <= 0f && _notifyLabel != null)
            {
                _notifyLabel.gameObject.SetActive(false);
            }
        }

        if (mGainTime > 0f)
        {
            mGainTime -= Time.deltaTime;
            // The label and icon hide together, since they belong to one gain tip.
            if (mGainTime <= 0f)
            {
                if (_gainLabel != null)
                {
                    _gainLabel.gameObject.SetActive(false);
                }
                if (_gainIcon != null)
                {
                    _gainIcon.gameObject.SetActive(false);
                }
            }
        }
    }
}
