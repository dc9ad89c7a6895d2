/*
 * A guide overlay that teaches movement (HintType 2) or attacking (HintType 3). ShowInfo shows the
 * matching hint and effect, then after EFFECT_DURATION the joystick dialog is opened or the skill
 * buttons are revealed. Two timers drive that reveal, a coroutine and a frame counter in Update,
 * and each reveal clears its flag so it runs only once. AlignToImage computes the four world-space
 * corners of a target sprite; the attack hint is later placed at the top-left corner.
 */
using System.Collections;
using System.Collections.Generic;
using BelraVex;
using UnityEngine;

public class DlgGuidMoving : DlgPanel
{
    /// <summary>
    /// Used in seconds by WaitForSeconds and as 1000 ms by the Update counters.
    /// </summary>
    public const float EFFECT_DURATION = 1.0f;
    public const int SHOW_TWEEN_ID = 0;
    public UILabel[] _contextLabel;
    public Transform _moving;
    public Transform _attacking;
    public GameObject _effectLoad;
    public Transform _attackPosLoad;
    public string _effect;
    /// <summary>
    /// Static, so it is shared by all instances; it is set on close and never reset in this class.
    /// </summary>
    public static bool showEnd;

    Transform ObjToAlign;
    Vector3 mDestPoint;
    Vector2 mDestSize;
    bool mIsAlignToImg;

    Transform DlgRoot;

    public string HintText { get; set; }
    public int HintType { get; set; }

    bool mIsOpenSkills;
    bool mTryShowJoystick;
    bool mTryShowAttack;

    /// <summary>
    /// Created lazily in Update on the first frame that its flag is set.
    /// </summary>
    UECounter mJoyCounter;
    UECounter mAttackCunter;
    const int TICK_TIME = 300;

    public Vector3 toLeftUp { get; set; }
    public Vector3 toRightDown { get; set; }
    public Vector3 toLeftDown { get; set; }
    public Vector3 toRightUp { get; set; }

    public override void OnInit()
    {
        base.OnInit();

        DlgRoot = transform.parent;

        UIManager uiMan = UEGlobal.GetUIMan();
        if (uiMan != null)
        {
            if (_effect != null && _effectLoad != null)
                uiMan.AddEffect(_effect, _effectLoad.transform);
        }

        // Makes the first type 3 ShowInfo take the effect-first path.
        mIsOpenSkills = true;
    }

    public override void OnClose()
    {
        base.OnClose();
        showEnd = true;
        mIsAlignToImg = true;
    }

    /// <summary>
    /// Returns false, leaving the corners unchanged, when the target is null or not activeSelf.
    /// Corners are the local position plus or minus half the sprite size, converted to world space
    /// by the parent. Example: position (100,50,0) and size 40x20 give local top-left (80,60) and
    /// bottom-right (120,40). Without a UISprite, mDestSize keeps its previous value, which is zero
    /// until it is first set.
    /// </summary>
    public bool AlignToImage(Transform trans)
    {
        mIsAlignToImg = true;
        ObjToAlign = trans;
        if (ObjToAlign == null || !ObjToAlign.gameObject.activeSelf)
        {
            UELogMan.LogMsg("obj is disabled", LoggerFile.LF_DEFAULT);
            return false;
        }

        Transform ParentTran;
        if (mIsAlignToImg == true)
        {
            Transform ParentT = ObjToAlign.parent;
            ParentTran = ParentT;
        }
        else
        {
            ParentTran = DlgRoot;
        }

        mDestPoint = ObjToAlign.transform.localPosition;

        UISprite sprite = ObjToAlign.GetComponent<UISprite>();
        if (sprite != null)
        {
            mDestSize = new Vector2(sprite.width, sprite.height);
        }
        toLeftUp = ParentTran.TransformPoint(new Vector3(mDestPoint.x - mDestSize.x / 2, mDestPoint.y + mDestSize.y / 2, mDestPoint.z));
        toRightDown = ParentTran.TransformPoint(new Vector3(mDestPoint.x + mDestSize.x / 2, mDestPoint.y - mDestSize.y / 2, mDestPoint.z));
        toRightUp = ParentTran.TransformPoint(new Vector3(mDestPoint.x + mDestSize.x / 2, mDestPoint.y + mDestSize.y / 2, mDestPoint.z));
        toLeftDown = ParentTran.TransformPoint(new Vector3(mDestPoint.x - mDestSize.x / 2, mDestPoint.y - mDestSize.y / 2, mDestPoint.z));

        return true;
    }
    public void ShowInfo()
    {
        gameObject.SetActive(true);
        // HintType values other than 2 and 3 only activate the object.
        switch (HintType)
        {
            case 2:
                if (!string.IsNullOrEmpty(HintText))
                    _contextLabel[0].text = HintText;
                _attacking.gameObject.SetActive(false);
                _moving.gameObject.SetActive(false);
                _effectLoad.gameObject.SetActive(true);
                mTryShowJoystick = true;
                StartCoroutine(OpenJoystick());
                break;
            case 3:
                if (!string.IsNullOrEmpty(HintText))
                    _contextLabel[1].text = HintText;

                _moving.gameObject.SetActive(false);
                if (mIsOpenSkills)
                {
                    mIsOpenSkills = false;
                    // The first attack hint starts at the attack anchor, shifted by half the
                    // target size up and left in local space. Example: size 40x20 shifts it by
                    // (-20,+10,0). The effect is shown at half scale there.
                    _attacking.position = _attackPosLoad.position;
                    _attacking.localPosition += new Vector3(-mDestSize.x / 2, mDestSize.y / 2, 0);
                    _effectLoad.transform.position = _attackPosLoad.position;
                    _effectLoad.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
                    // Toggled off and then on, so the effect object is re-enabled even if it was
                    // already active.
                    _effectLoad.SetActive(false);
                    _effectLoad.SetActive(true);
                    mTryShowAttack = true;
                    StartCoroutine(OpenAttackButton());
                }
                else
                {
                    // Later calls destroy the effect object and place the hint at toLeftUp, so
                    // AlignToImage must have been called first for a meaningful position.
                    UEMonoTools.Destroy(_effectLoad);
                    _attacking.position = toLeftUp;
                    _attacking.gameObject.SetActive(true);
                    UEUITools.PlayTween(this.gameObject, SHOW_TWEEN_ID, true);
                }
                break;
        }
    }

    /// <summary>
    /// Races with the counter in Update: whichever fires first calls ShowAttack, which clears
    /// mTryShowAttack so the other call does nothing.
    /// </summary>
    public IEnumerator OpenAttackButton()
    {
        yield return new WaitForSeconds(EFFECT_DURATION);
        ShowAttack();
    }

    void ShowAttack()
    {
        DlgMain dlgMain = UEGlobal.GetUIMan().GetDialog<DlgMain>();
        // If DlgMain is not open, the flag stays set and the Update counter retries once per
        // period.
        if (dlgMain != null && mTryShowAttack == true)
        {
            dlgMain.ShowSkillBtns(true);
            _attacking.gameObject.SetActive(true);
            UEUITools.PlayTween(this.gameObject, SHOW_TWEEN_ID, true);
            mTryShowAttack = false;
        }
    }

    public IEnumerator OpenJoystick()
    {
        yield return new WaitForSeconds(EFFECT_DURATION);
        ShowJoystick();
    }

    void ShowJoystick()
    {
        // Unlike ShowAttack, this does not wait for DlgMain; it opens the joystick dialog as soon
        // as the flag is set.
        if (mTryShowJoystick == true)
        {
            UEGlobal.GetUIMan().OpenDialog<DlgJoystick>();
            _moving.gameObject.SetActive(true);
            UEUITools.PlayTween(this.gameObject, SHOW_TWEEN_ID, true);
            mTryShowJoystick = false;
        }
    }
    public override void ResetLayer()
    {
        // Keeps the overlay on the top layer whenever layers are reset.
        this.SetTopLayer(true);
    }

    protected override void Update()
    {
        base.Update();
        if (mTryShowJoystick == true)
        {
            if (mJoyCounter == null)
            {
                mJoyCounter = new UECounter();
                mJoyCounter.period = (uint)(EFFECT_DURATION * 1000);
            }
            // Frame time is added in whole milliseconds. Example: at about 16 ms per frame, the
            // 1000 ms period is reached after roughly 63 frames, and then ShowJoystick runs.
            if (mJoyCounter.IncCounter((uint)(Time.deltaTime * 1000)))
            {
                mJoyCounter.Reset(false);
                ShowJoystick();
            }
        }
        if (mTryShowAttack == true)
        {
            if (mAttackCunter == null)
            {
                mAttackCunter = new UECounter();
                mAttackCunter.period = (uint)(EFFECT_DURATION * 1000);
            }
            if (mAttackCunter.IncCounter((uint)(Time.deltaTime * 1000)))
            {
                mAttackCunter.Reset(false);
                ShowAttack();
            }
        }
    }
}

/// <summary>
/// 提示窗口类型
/// </summary>
public class ArrowHintType
{
    public const int LEFT_DOWN = 0;
    public const int LEFT_UP = 1;
    public const int RIGHT_DOWN = 2;
    public const int RIGHT_UP = 3;
    /// <summary>
    /// Means no arrow, next to the four corner positions 0 to 3.
    /// </summary>
    public const int NO = 4;
}
