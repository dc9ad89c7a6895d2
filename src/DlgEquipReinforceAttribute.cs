/*
 * Shows one reinforced equipment attribute in three labels: the base value, the current reinforce
 * bonus and the next-level bonus. After a reinforce, it also animates the current bonus counting
 * up. SetInfo must run first, because it stores the attribute type and the format string that
 * AddReinforceNum, SetNextAttribute and Tick reuse. AddReinforceNum keeps the shown bonus as the
 * start, computes the new target and a step size, and restarts a short delay; Tick, called
 * repeatedly, waits out the delay and then moves the shown value toward the target. Every bonus
 * comes from the equip's GetAddAttribute using the growth ratio of its current upgrade level.
 */
using UnityEngine;

/// <summary>
/// equipment reinforce 
/// </summary>
public class DlgEquipReinforceAttribute
{
    public GameObject _attributeCon;
    public UILabel _attriBaseLabel;
    public UILabel _attriAddCurrLabel;
    public UILabel _attriNextLabel;

    /// <summary>
    /// Tick clears this once the displayed values have reached their targets.
    /// </summary>
    public bool _needTick = false;

    /// <summary>
    /// Amount added to each displayed value per Tick step; AddReinforceNum sets it to one twentieth
    /// of the first value's rise, and never below 1.
    /// </summary>
    public int _tickLength = 0;

    /// <summary>
    /// Seconds, compared against accumulated Time.deltaTime, that Tick waits before its first step.
    /// </summary>
    private float tickDelay = 0.5f;

    private float currentDelay = 0f;

    /// <summary>
    /// Values currently shown in the current-bonus label during the count; they start at the
    /// previous targets and move toward currenAttritNum1 and currenAttritNum2.
    /// </summary>
    private int oldAttriNum1 = 0;

    private int oldAttriNum2 = 0;

    /// <summary>
    /// Target bonuses where the count ends; the second one is filled only for weapon damage, which
    /// has a minimum and a maximum value.
    /// </summary>
    private int currenAttritNum1 = 0;

    private int currenAttritNum2 = 0;

    /// <summary>
    /// Local position that ResetAttriNextLabel restores to the next-bonus label.
    /// </summary>
    public Vector3 nextLabelPos = new Vector3();

    /// <summary>
    /// Stays COUNT until SetInfo stores a type; for a type the switches do not handle, the labels
    /// and targets are left untouched.
    /// </summary>
    public IVTR_BASE_PROP _reinforceType = IVTR_BASE_PROP.COUNT;

    /// <summary>
    /// Format for the bonus labels, chosen in SetInfo: weapon damage uses its own key and is
    /// formatted with two values (minimum and maximum), every other case with one.
    /// </summary>
    private string addStr = string.Empty;

    public void SetInfo(UEIvtrEquip equip, IVTR_BASE_PROP type, float ratio, float nextRatio)
    {
        // A null equip returns before the container is shown or any state is stored.
        if (equip == null) return;
        _attributeCon.SetActive(true);
        this._reinforceType = type;
        if (type == IVTR_BASE_PROP.DMAGE && equip.IsWeapon())
        {
            addStr = UEGlobal.GetString("EQUIP_REINFORCE_ADD1");
        }
        else
        {
            addStr = UEGlobal.GetString("EQUIP_REINFORCE_ADD");
        }
        // The growth ratio depends only on the equip's upgrade level, so it is computed once and
        // passed to every GetAddAttribute call for both ratio and nextRatio.
        float _growRatio = equip.GetUpgradeRatio(equip.DynaData.upgrade_level);
        int _normalAddtion = 0, _upgradeAddtion = 0;
        switch (type)
        {
            case IVTR_BASE_PROP.DEFENCE:
                // Each stat case runs in the same order. The call at the current ratio fills the
                // base label (stat plus upgrade part) and the current label, and stores the bonus
                // as the count's start point. A second call at nextRatio then fills only the next
                // label.
                equip.GetAddAttribute(equip.EquipProp.defence, ratio, _growRatio, out _normalAddtion, out _upgradeAddtion);
                this._attriBaseLabel.text = string.Format(UEGlobal.GetString("EQUIP_REINFORCE_DEFINE"), equip.EquipProp.defence + _upgradeAddtion);
                this._attriAddCurrLabel.text = string.Format(addStr, BelraVex.UEMathUtil.Ceil(_normalAddtion));
                this.currenAttritNum1 = BelraVex.UEMathUtil.Ceil(_normalAddtion);
                equip.GetAddAttribute(equip.EquipProp.defence, nextRatio, _growRatio, out _normalAddtion, out _upgradeAddtion);
                this._attriNextLabel.text = string.Format(addStr, BelraVex.UEMathUtil.Ceil(_normalAddtion));
                break;
            case IVTR_BASE_PROP.HP:
                equip.GetAddAttribute(equip.EquipProp.hpAdded, ratio, _growRatio, out _normalAddtion, out _upgradeAddtion);
                this._attriBaseLabel.text = string.Format(UEGlobal.GetString("EQUIP_REINFORCE_HP"), equip.EquipProp.hpAdded + _upgradeAddtion);
                this._attriAddCurrLabel.text = string.Format(addStr, BelraVex.UEMathUtil.Ceil(_normalAddtion));
                this.currenAttritNum1 = BelraVex.UEMathUtil.Ceil(_normalAddtion);
                equip.GetAddAttribute(equip.EquipProp.hpAdded, nextRatio, _growRatio, out _normalAddtion, out _upgradeAddtion);
                this._attriNextLabel.text = string.Format(addStr, BelraVex.UEMathUtil.Ceil(_normalAddtion));
                break;
            case IVTR_BASE_PROP.HIT:
                equip.GetAddAttribute(equip.EquipProp.hit, ratio, _growRatio, out _normalAddtion, out _upgradeAddtion);
                this._attriBaseLabel.text = string.Format(UEGlobal.GetString("EQUIP_REINFORCE_HIT"), equip.EquipProp.hit + _upgradeAddtion);
                this._attriAddCurrLabel.text = string.Format(addStr, BelraVex.UEMathUtil.Ceil(_normalAddtion));
                this.currenAttritNum1 = BelraVex.UEMathUtil.Ceil(_normalAddtion);
                equip.GetAddAttribute(equip.EquipProp.hit, nextRatio, _growRatio, out _normalAddtion, out _upgradeAddtion);
                this._attriNextLabel.text = string.Format(addStr, BelraVex.UEMathUtil.Ceil(_normalAddtion));
                break;
            case IVTR_BASE_PROP.DODGE:
                equip.GetAddAttribute(equip.EquipProp.dodge, ratio, _growRatio, out _normalAddtion, out _upgradeAddtion);
                this._attriBaseLabel.text = string.Format(UEGlobal.GetString("EQUIP_REINFORCE_DODGE"), equip.EquipProp.dodge + _upgradeAddtion);
                this._attriAddCurrLabel.text = string.Format(addStr, BelraVex.UEMathUtil.Ceil(_normalAddtion));
                this.currenAttritNum1 = BelraVex.UEMathUtil.Ceil(_normalAddtion);
                equip.GetAddAttribute(equip.EquipProp.dodge, nextRatio, _growRatio, out _normalAddtion, out _upgradeAddtion);
                this._attriNextLabel.text = string.Format(addStr, BelraVex.UEMathUtil.Ceil(_normalAddtion));
                break;
            case IVTR_BASE_PROP.DMAGE:
                if (equip.IsWeapon())
                {
                    int _addtion = 0;
                    int _addtion1 = 0;
                    int _upgradeAddtion1 = 0, _upgradeAddtion2 = 0;
                    // Weapons show minimum and maximum damage, so each ratio needs two calls and
                    // both targets are stored.
                    equip.GetAddAttribute(equip.EquipProp.damageMin, ratio, _growRatio, out _addtion, out _upgradeAddtion1);
                    equip.GetAddAttribute(equip.EquipProp.damageMax, ratio, _growRatio, out _addtion1, out _upgradeAddtion2);
                    this._attriBaseLabel.text = string.Format(UEGlobal.GetString("EQUIP_REINFORCE_ATTACK"), equip.EquipProp.damageMin + _upgradeAddtion1, equip.EquipProp.damageMax + _upgradeAddtion2);
                    this._attriAddCurrLabel.text = string.Format(addStr, _addtion, _addtion1);
                    this.currenAttritNum1 = _addtion;
                    this.currenAttritNum2 = _addtion1;
                    equip.GetAddAttribute(equip.EquipProp.damageMin, nextRatio, _growRatio, out _addtion, out _upgradeAddtion1);
                    equip.GetAddAttribute(equip.EquipProp.damageMax, nextRatio, _growRatio, out _addtion1, out _upgradeAddtion2);
                    this._attriNextLabel.text = string.Format(addStr, _addtion, _addtion1);
                }
                else
                {
                    // Other equipment shows one average damage value with the single-value format.
                    int _addtion = 0;
                    _upgradeAddtion = 0;
                    equip.GetAddAttribute(equip.EquipProp.damageAvg, ratio, _growRatio, out _addtion, out _upgradeAddtion);
                    this._attriBaseLabel.text = string.Format(UEGlobal.GetString("EQUIP_REINFORCE_ATTACK1"), equip.EquipProp.damageAvg + _upgradeAddtion);
                    this._attriAddCurrLabel.text = string.Format(addStr, _addtion);
                    this.currenAttritNum1 = _addtion;
                    equip.GetAddAttribute(equip.EquipProp.damageAvg, nextRatio, _growRatio, out _addtion, out _upgradeAddtion);
                    this._attriNextLabel.text = string.Format(addStr, _addtion);
                }
                break;
        }
        // A zero next ratio overwrites whatever the switch wrote with dashes. Passing two dashes
        // for a non-weapon damage type does no harm with the one-value format, because
        // string.Format ignores extra arguments.
        if (nextRatio == 0)
        {
            if (type == IVTR_BASE_PROP.DMAGE)
            {
                this._attriNextLabel.text = string.Format(addStr, "--", "--");
            }else{
                this._attriNextLabel.text = string.Format(addStr, "--");
            }

        }

    }


    /// <summary>
    /// Starts a count-up to the bonus at the new ratio. The previous target becomes the displayed
    /// start, GetAddAttribute writes the new targets straight into the fields, and the returned
    /// upgrade parts are discarded. The method relies on the _reinforceType and addStr stored by
    /// SetInfo.
    /// </summary>
    public void AddReinforceNum(UEIvtrEquip equip, float ratio)
    {
        this.oldAttriNum1 = this.currenAttritNum1;
        this.oldAttriNum2 = this.currenAttritNum2;
        float _growRatio = equip.GetUpgradeRatio(equip.DynaData.upgrade_level);
        int _addtion1 = 0;
        int _addtion2 = 0;
        switch (this._reinforceType)
        {
            case IVTR_BASE_PROP.DEFENCE:
                equip.GetAddAttribute(equip.EquipProp.defence, ratio, _growRatio, out this.currenAttritNum1, out _addtion1);
                break;
            case IVTR_BASE_PROP.HP:
                equip.GetAddAttribute(equip.EquipProp.hpAdded, ratio, _growRatio, out this.currenAttritNum1, out _addtion1);
                break;
            case IVTR_BASE_PROP.HIT:
                equip.GetAddAttribute(equip.EquipProp.hit, ratio, _growRatio, out this.currenAttritNum1, out _addtion1);
                break;
            case IVTR_BASE_PROP.DODGE:
                equip.GetAddAttribute(equip.EquipProp.dodge, ratio, _growRatio, out this.currenAttritNum1, out _addtion1);
                break;
            case IVTR_BASE_PROP.DMAGE:
                if (equip.IsWeapon())
                {
                    equip.GetAddAttribute(equip.EquipProp.damageMin, ratio, _growRatio, out this.currenAttritNum1, out _addtion1);
                    equip.GetAddAttribute(equip.EquipProp.damageMax, ratio, _growRatio, out this.currenAttritNum2, out _addtion2);
                }
                else
                {
                    equip.GetAddAttribute(equip.EquipProp.damageAvg, ratio, _growRatio, out this.currenAttritNum1, out _addtion1);
                }
                break;
        }

        // Step size is the first value's change divided by 20 with integer truncation, so a count
        // takes about 20 steps. Example: old 40 and new 110 give 70 / 20 = 3; the shown value runs
        // 43, 46, and so on up to 109, and is then clamped to 110. A change smaller than 20 in
        // either direction truncates to 0 and is raised to 1 below.
        this._tickLength = ((this.currenAttritNum1 - this.oldAttriNum1) / 20);

        if (_tickLength == 0)
        {
            this._tickLength = 1;
        }

        // Restarting the delay makes Tick pause tickDelay seconds before the new count begins.
        this.currentDelay = 0f;

    }

    /// <summary>
    /// Refreshes only the next-bonus label, using the type and format stored by SetInfo; the
    /// current label and the count state are not touched.
    /// </summary>
    public void SetNextAttribute(UEIvtrEquip equip, float nextRatio)
    {
        // With a zero ratio the method returns before equip is read.
        if (nextRatio == 0f)
        {
            if (this._reinforceType == IVTR_BASE_PROP.DMAGE)
            {
                this._attriNextLabel.text = string.Format(addStr, "--", "--");
            }
            else
            {
                this._attriNextLabel.text = string.Format(addStr, "--");
            }
            return;
        }
        float _growRatio = equip.GetUpgradeRatio(equip.DynaData.upgrade_level);
        int _normalAddtion = 0, _normalAddtion1 = 1, _upgradeAddtion = 0, _upgradeAddtion1 = 0;
        switch (this._reinforceType)
        {
            case IVTR_BASE_PROP.DEFENCE:
                equip.GetAddAttribute(equip.EquipProp.defence, nextRatio, _growRatio, out _normalAddtion, out _upgradeAddtion);
                this._attriNextLabel.text = string.Format(addStr, BelraVex.UEMathUtil.Ceil(_normalAddtion));
                break;
            case IVTR_BASE_PROP.HP:
                equip.GetAddAttribute(equip.EquipProp.hpAdded, nextRatio, _growRatio, out _normalAddtion, out _upgradeAddtion);
                this._attriNextLabel.text = string.Format(addStr, BelraVex.UEMathUtil.Ceil(_normalAddtion));
                break;
            case IVTR_BASE_PROP.HIT:
                equip.GetAddAttribute(equip.EquipProp.hit, nextRatio, _growRatio, out _normalAddtion, out _upgradeAddtion);
                this._attriNextLabel.text = string.Format(addStr, BelraVex.UEMathUtil.Ceil(_normalAddtion));
                break;
            case IVTR_BASE_PROP.DODGE:
                equip.GetAddAttribute(equip.EquipProp.dodge, nextRatio, _growRatio, out _normalAddtion, out _upgradeAddtion);
                this._attriNextLabel.text = string.Format(addStr, BelraVex.UEMathUtil.Ceil(_normalAddtion));
                break;
            case IVTR_BASE_PROP.DMAGE:
                if (equip.IsWeapon())
                {
                    equip.GetAddAttribute(equip.EquipProp.damageMin, nextRatio, _growRatio, out _normalAddtion, out _upgradeAddtion);
                    equip.GetAddAttribute(equip.EquipProp.damageMax, nextRatio, _growRatio, out _normalAddtion1, out _upgradeAddtion1);
                    this._attriNextLabel.text = string.Format(addStr, _normalAddtion, _normalAddtion1);
                }
                else
                {
                    equip.GetAddAttribute(equip.EquipProp.damageAvg, nextRatio, _growRatio, out _normalAddtion, out _upgradeAddtion);
                    this._attriNextLabel.text = string.Format(addStr, BelraVex.UEMathUtil.Ceil(_normalAddtion));
                }
                break;
        }
    }



    /// <summary>
    /// Advances the current-bonus label by one step per call. currentDelay is not reset after the
    /// wait, so once tickDelay seconds have accumulated, every later call steps until the values
    /// match their targets; the call after that clears _needTick.
    /// </summary>
    public void Tick()
    {
        if (currentDelay < tickDelay)
        {
            currentDelay += Time.deltaTime;
            return;
        }

       
        if (this._reinforceType == IVTR_BASE_PROP.DMAGE)
        {

            if (this.oldAttriNum1 == this.currenAttritNum1 && this.oldAttriNum2 == this.currenAttritNum2)
            {
                this._needTick = false;
                return;
            }
            // Each value rises by _tickLength only while it is below its target. An overshoot, or
            // a value already above its target after a drop, is clamped to the target in the same
            // call. Both damage values share the step size derived from the minimum.
            if (oldAttriNum1 < currenAttritNum1)
            {
                oldAttriNum1 += _tickLength;
            }
            if (oldAttriNum2 < currenAttritNum2)
            {
                this.oldAttriNum2 += _tickLength;
            }
            if (this.oldAttriNum1 > this.currenAttritNum1)
            {
                this.oldAttriNum1 = currenAttritNum1;
            }
            if (this.oldAttriNum2 > this.currenAttritNum2)
            {
                this.oldAttriNum2 = this.currenAttritNum2;
            }
            this._attriAddCurrLabel.text = string.Format(addStr, this.oldAttriNum1, this.oldAttriNum2);
        }
        else
        {
            // Single-value stepping, traced: with old 40, target 45 and step 1, five calls show 41
            // through 45, and the sixth call clears _needTick.
            if (this.oldAttriNum1 == this.currenAttritNum1)
            {
                this._needTick = false;
                return;
            }
            if (this.oldAttriNum1 < this.currenAttritNum1)
            {
                this.oldAttriNum1 += this._tickLength;
            }
            if (this.oldAttriNum1 > this.currenAttritNum1)
            {
                this.oldAttriNum1 = this.currenAttritNum1;
            }
            this._attriAddCurrLabel.text = string.Format(addStr, this.oldAttriNum1);
        }



    }

    /// <summary>
    /// Puts the next-bonus label back at nextLabelPos and makes it fully opaque again.
    /// </summary>
    public void ResetAttriNextLabel()
    {
        this._attriNextLabel.transform.localPosition = this.nextLabelPos;
        this._attriNextLabel.alpha = 1f;
    }

}
