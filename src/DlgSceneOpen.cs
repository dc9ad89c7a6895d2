/*
 * Plays the scene-name opening animation over a hidden main UI, brings the main UI back after
 * _ShowUITime seconds, and closes itself once the animation has also finished. Awake hooks
 * OnFinish to the tween and starts Replay, which resets the timers and fills the Chinese and
 * English names from the current instance. OnShow hides the main UI, and Tick drives the rest,
 * refreshing the owner league label every frame.
 */
using UnityEngine;
class DlgSceneOpen : DlgPanel
{
    //播放场景名称动画的组件
    public UIPlayTween _OpenPlayTween;
    //播放场景名称动画后多久显示UI界面
    public float _ShowUITime;
    //里程名称cn和en
    public UILabel NameLabelCn;
    public UILabel NameLabelEn;
    //拥有者
    public GameObject OwnerLeagueObj;
    public UILabel OwnerLeagueLabel;
    
    //播放场景名称动画所用的时间
    private float mPlayTime = 0;
    //动画是否播放结束
    private bool mTweenFinish = false;
    //是否已经显示UI界面
    private bool mIsShowUI = false;
    private string mLeagueName;
    /// <summary>
    /// When the tween or its onFinished list is missing, nothing is hooked or played, so
    /// mTweenFinish stays false and Tick never closes the dialog.
    /// </summary>
    protected override void Awake()
    {
        //设置动画完成后的回调
        if (_OpenPlayTween != null && _OpenPlayTween.onFinished != null)
        {
            _OpenPlayTween.resetOnPlay = true;
            EventDelegate onFinished = new EventDelegate(this, "OnFinish");
            _OpenPlayTween.onFinished.Add(onFinished);

            this.Replay();
        }
    }

    public void Replay()
    {
        mPlayTime = 0;
        mTweenFinish = false;
        mIsShowUI = false;

        //迷宫名称
        if (UEGlobal.GetInsanceConf() != null && UEGlobal.GetCurWorld() != null)
        {
            InstanceInfo info = UEGlobal.GetInsanceConf().GetInstanceInfo(UEGlobal.GetCurWorld().InstanceID);

            if (NameLabelCn != null && info != null)
                NameLabelCn.text = info.Name;

            if (NameLabelEn != null && info != null)
                NameLabelEn.text = info.NameEn;
        }

        if (_OpenPlayTween != null)
        {
            _OpenPlayTween.Play(true);
        }
    }

    /// <summary>
    /// Clearing onFinished removes this callback, so it runs once per hook made in Awake.
    /// </summary>
    private void OnFinish()
    {
        if (_OpenPlayTween != null && _OpenPlayTween.onFinished != null)
        {
            _OpenPlayTween.onFinished.Clear();
        }

        mTweenFinish = true;
    }

    protected override void Tick()
    {
        base.Tick();

        if (OwnerLeagueLabel != null && UEGlobal.GetSceneInfoMan() != null && UEGlobal.GetLeagueMan() != null)
        {
            mLeagueName = UEGlobal.GetLeagueMan().GetLeagueName(UEGlobal.GetSceneInfoMan().OwnerLeagueID);
            OwnerLeagueLabel.text = string.Format(UEGlobal.GetString("LEAGUE_SCENE_OWNER"), mLeagueName);
            if (OwnerLeagueObj != null)
            {
                // The owner block shows only when the league name is not empty.
                OwnerLeagueObj.SetActive(string.IsNullOrEmpty(mLeagueName) == false);
            }
        }

        mPlayTime += Time.deltaTime;
        if (mPlayTime >= _ShowUITime && !mIsShowUI)
        {
            mIsShowUI = true;
            UIUtility.ShowOrHideMainUI(true);
        }

        // Both conditions are needed; the UI delay alone, or the finished animation alone, does
        // not close the dialog.
        if (mIsShowUI && mTweenFinish)
        {
            UEGlobal.GetUIMan().CloseDialog<DlgSceneOpen>();
        }
    }

    public override void OnShow()
    {
        base.OnShow();

		//初始状态先主动隐藏UI，待动画播放完毕后自动显示
		UIUtility.ShowOrHideMainUI(false);
    }

    public bool CanShowMainUI()
    {
        return mIsShowUI;
    }
}
