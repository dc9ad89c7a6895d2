/*
 * Animates one dropped pickup as a small state machine stepped each frame in Update. It launches
 * with a random velocity, falls under Gravity to the Ground line, can bounce once, and then waits.
 * A click or the WAITINGTIME timeout collects it together with nearby active entries of
 * SpritesLst, flying them toward EndObj when that is set and spawning floating money labels. After
 * the flight time it may report MoneyEachTime to the dialog chosen by TipType. It then resets
 * itself to StartPos and deactivates so it can be dropped again.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using BelraVex;

public class UIPara : MonoBehaviour
{
    public Vector3 Velocity;
    public GameObject StartObj = null;
    public GameObject Ground = null;
    public GameObject EndObj = null;
    public GameObject SpriteRoot;
    public UILabel NumLabel;
    public UILabel MoneyLabel1;
    public float Gravity = 20f;
    public float WAITINGTIME = 5.0f;
    public float BACKTIME = 1.2f;
    /// <summary>
    /// ReBoundArea bounds the random factor applied to the launch vertical speed for the bounce;
    /// SpeedXArea and SpeedYArea bound the random launch speeds.
    /// </summary>
    public Vector2 ReBoundArea = new Vector2(0.4f, 0.8f);
    public Vector2 SpeedXArea = new Vector2(0.1f, 1.7f);
    public Vector2 SpeedYArea = new Vector2(3.0f, 5f);
    public float ScaleFactor = 1.5f;
    public float ScaleTime = 0.2f;
    public float RotateTime = 1f;
    public uint SoundStart;
    public uint SoundDropOnGround;
    public Vector3 RotateValue = new Vector3(0f,0f,2f);
    public float TouchDistance = 0.2f;
    public float TextDisappearTime = 1f;
    public List<GameObject> SpritesLst = new List<GameObject>();
    /// <summary>
    /// Indices into SpritesLst of the sprites gathered by the last collection, including the entry
    /// at Index itself when it is active.
    /// </summary>
    public List<int> CurTouchTargets = new List<int>();
    public List<UILabel> GoldAddLabels = new List<UILabel>();
    public long MoneyEachTime;
    public long MoneyGet;
    public int TipType;
    public long MoneyBase;
    /// <summary>
    /// Labels and their holder objects created for the last collection; the holders are destroyed
    /// when the cycle ends or the component is destroyed.
    /// </summary>
    private List<UILabel> mTipMoneyList = new List<UILabel>();
    private List<GameObject> mTipMoneyObjLst = new List<GameObject>();
    public int Index;

    /// <summary>
    /// Height kept above Ground's y when the object lands.
    /// </summary>
    public float GroundDelta = 0.0415f;

    public bool SwitchSecondDrop = true;

    /// <summary>
    /// StartPos is where the object returns on reset; VelocityY keeps the launch vertical speed so
    /// the bounce can scale it.
    /// </summary>
    private Vector3 StartPos;
    private float VelocityY;

    public enum Move_Stage
    {
        Move_Stage_First_Up,
        Move_Stage_First_Down,
        Move_Stage_Second_Up,
        Move_Stage_Second_Down,
        Move_Stage_Waiting,
        Move_Stage_Third,
        Move_Stage_End,
    }

    private float mStartTime;
    private Vector3 mDis;

    /// <summary>
    /// Current stage; Update runs one branch per frame according to it.
    /// </summary>
    private Move_Stage mMovePeriod;
    private void Start()
    {
        mMovePeriod = Move_Stage.Move_Stage_First_Up;

        DlgButton moneyButton = GetComponentInChildren<DlgButton>();
        if (moneyButton != null)
        {
            moneyButton.SetOnClickCallback(OnMoneyClicked);
        }
        // Random.Range with int bounds returns 0 to 9, so half the time the horizontal speed is
        // negated and the drop goes left.
        Velocity.x = UnityEngine.Random.Range(SpeedXArea.x, SpeedXArea.y);
        Velocity.y = UnityEngine.Random.Range(SpeedYArea.x, SpeedYArea.y);
        VelocityY = Velocity.y;

        if (UnityEngine.Random.Range(0, 10) % 2 == 0)
            Velocity = new Vector3(-Velocity.x, Velocity.y, Velocity.z);

        if (StartObj != null)
        {
            StartPos = StartObj.transform.position;
        }

        string sound_path = UEGlobal.GetDataMan().GetPathByID(SoundStart);
        if(!string.IsNullOrEmpty(sound_path))
        {
            BelraVex.BelraVexRoot.SoundMan.PlaySoundByType(sound_path, UE_SOUND_TYPE.SOUND_UI, Vector3.zero);
        }
    }
    public void ReduceWaitTime()
    {
        // Only shortens a wait already in progress; the field is not restored later, so each call
        // also shortens later waits.
        if(mMovePeriod == Move_Stage.Move_Stage_Waiting)
        {
            WAITINGTIME -= (3.0f);
        }
    }
    public void OnMoneyClicked()
    {
        // Only a waiting pickup can be collected. Switching to Move_Stage_Third at once stops a
        // second click or the timeout from collecting it again.
        if (mMovePeriod == Move_Stage.Move_Stage_Waiting)
        {
            mMovePeriod = Move_Stage.Move_Stage_Third;
            mStartTime = Time.realtimeSinceStartup;
            CalcCoins(Index);
            // Each gathered neighbour flies from this object's first child sprite along a
            // randomized path to EndObj over BACKTIME seconds.
            for (int i = 0; i < CurTouchTargets.Count; i++)
            {

                if (EndObj != null)
                {
                    UISprite animSprite = GetComponentInChildren<UISprite>();
                    if (animSprite != null)
                    {
                        Vector3[] points = UEUITools.RandomPoints(animSprite.gameObject.transform.position, EndObj.transform.position);
                          iTween.MoveTo(SpritesLst[CurTouchTargets[i]].gameObject, iTween.Hash("path", points, "time", BACKTIME, "easetype", iTween.EaseType.easeInOutCubic));
                    }
                }
                UIPara uiPara;

                uiPara = SpritesLst[CurTouchTargets[i]].GetComponent<UIPara>();
                if (uiPara != null && SpriteRoot != null)
                {
                    // Putting the neighbour into Move_Stage_Third as well keeps it from collecting
                    // on its own timeout, and its own Update ends and resets it after the same
                    // flight time.
                    uiPara.mStartTime = Time.realtimeSinceStartup;
                    uiPara.mMovePeriod = Move_Stage.Move_Stage_Third;

                    // 一个叶子的钱做成 一个 temp gameobject
                    GameObject tempGo = UEMonoTools.NewGameObject();
                    tempGo.transform.parent = SpriteRoot.transform;
                    // The label holder sits 0.04 above the neighbour and copies this object's
                    // scale. Its text shows the neighbour's MoneyGet, prefixed by the localized
                    // vital or gold name for TipType 1 or 0.
                    tempGo.transform.position = SpritesLst[CurTouchTargets[i]].transform.position + new Vector3(0f, 0.04f, 0f);
                    tempGo.transform.localScale = transform.localScale;
                    if (MoneyLabel1 != null)
                    {
                        UILabel tempLabel = UEMonoTools.Instantiate(MoneyLabel1) as UILabel;
                        tempLabel.transform.parent = tempGo.transform;
                        tempLabel.gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
                        // + money
                        if (TipType == 1)
                            tempLabel.text = string.Format("{0} +{1}",UEGlobal.GetString("STRENGTHPOINT_VITAL"), uiPara.MoneyGet);
                        else if (TipType == 0)
                            tempLabel.text = string.Format("{0} +{1}", UEGlobal.GetString("MIDAS_GOLD"), uiPara.MoneyGet);

                        mTipMoneyObjLst.Add(tempGo);
                        mTipMoneyList.Add(tempLabel);
                    }
                }
            }
            StartCoroutine(SimulateTipsTween());
        }
    }
    public IEnumerator SimulateTipsTween()
    {
        for(int i = 0; i < mTipMoneyList.Count; i++)
        {
            // Shows the collected labels one after another, 0.1 s apart in scaled time, so four
            // labels appear over 0.3 s.
            mTipMoneyList[i].gameObject.SetActive(true);
            yield return new WaitForSeconds(0.1f);
        }
    }
    private void CalcCoins(int index)
    {
        // Gathers the active sprites within TouchDistance of the sprite at index on both axes;
        // with TouchDistance 0.2, a sprite 0.15 away in x but 0.25 away in y is left out.
        UISprite animSprite = SpritesLst[index].GetComponentInChildren<UISprite>();
        CurTouchTargets.Clear();
        if (animSprite != null)
        {
            // Scans the first 50 entries, so SpritesLst must hold at least 50. The entry at index
            // passes the test itself when it is active.
            for (int i = 0; i < 50; i++)
            {
                UISprite tempSprite = SpritesLst[i].GetComponentInChildren<UISprite>();
                if (tempSprite != null && SpritesLst[i].activeSelf)
                {
			Vector3 _postion = animSprite.transform.position;
                    if (Mathf.Abs(_postion.x - tempSprite.transform.position.x) <= TouchDistance)
                    {
			    Vector3 _postiony = animSprite.transform.position;
                        if (Mathf.Abs(_postiony.y - tempSprite.transform.position.y) <= TouchDistance)
                        {
                            CurTouchTargets.Add(i);
                        }
                    }
                }
            }
        }
    }

    private void Update()
    {
        // End is handled one frame after Move_Stage_Third sets it. Launch speeds are rerolled here
        // because Start runs only once per component. The label holders are destroyed, and the
        // object returns to StartPos and is deactivated, ready for its next activation.
        if (mMovePeriod == Move_Stage.Move_Stage_End)
        {
            //还原属性
            Velocity.x = UnityEngine.Random.Range(SpeedXArea.x, SpeedXArea.y);
            Velocity.y = UnityEngine.Random.Range(SpeedYArea.x, SpeedYArea.y);
            VelocityY = Velocity.y;

            if (UnityEngine.Random.Range(0, 10) % 2 == 0)
                Velocity = new Vector3(-Velocity.x, Velocity.y, Velocity.z);

            if (mTipMoneyObjLst.Count > 0)
            {
                for (int i = 0; i < mTipMoneyObjLst.Count; i++)
                {
                    UEMonoTools.Destroy(mTipMoneyObjLst[i], false);
                }
            }
            mTipMoneyObjLst.Clear();
            mTipMoneyList.Clear();

            mMovePeriod = Move_Stage.Move_Stage_First_Up;
            gameObject.transform.position = StartPos;
            gameObject.SetActive(false);
            return; 
        }

        if (mMovePeriod == Move_Stage.Move_Stage_First_Up)
        {
            // For TipType 0, RotateBy is issued on every rising frame.
            if(TipType == 0)
                iTween.RotateBy(gameObject, RotateValue, RotateTime);

            // Moves by this frame's step, then reduces the vertical speed by Gravity times the
            // frame time. Once the speed turns negative the fall begins; for example, 4 units/s
            // with Gravity 20 peaks after 0.2 s.
            mDis = new Vector3((float)(Velocity.x * Time.deltaTime), (float)(Velocity.y * Time.deltaTime + 0.5 * Gravity * Math.Pow(Time.deltaTime, 2)), 0f);
            transform.position += mDis;
            Velocity.y += -Gravity * Time.deltaTime;
            if (Velocity.y < 0)
            {
                mMovePeriod = Move_Stage.Move_Stage_First_Down;
            }
        }
        else if (mMovePeriod == Move_Stage.Move_Stage_First_Down)
        {
            mDis = new Vector3((float)(Velocity.x * Time.deltaTime), (float)(Velocity.y * Time.deltaTime + 0.5 * Gravity * Math.Pow(Time.deltaTime, 2)), 0f);
            transform.position += mDis;
            Velocity.y += -Gravity * Time.deltaTime;
            if (Ground != null)
            {
                // Landing snaps the object to GroundDelta above Ground; without a Ground it never
                // leaves this stage.
                if (transform.position.y - GroundDelta < Ground.transform.position.y)
                {
                    transform.position = new Vector3(transform.position.x, Ground.transform.position.y + GroundDelta, transform.position.z);
                    //播放飘落叶子的声音

                    string sound_path = UEGlobal.GetDataMan().GetPathByID(SoundDropOnGround);
                    if (!string.IsNullOrEmpty(sound_path))
                    {
                        BelraVex.BelraVexRoot.SoundMan.PlaySoundByType(sound_path, UE_SOUND_TYPE.SOUND_QUEST, Vector3.zero);
                    }

                    if (SwitchSecondDrop == false)
                    {
                        mMovePeriod = Move_Stage.Move_Stage_Waiting;
                        mStartTime = Time.realtimeSinceStartup;
                    }     
                    else
                    {
                        // The bounce restarts from the launch vertical speed scaled by a factor
                        // from ReBoundArea; for example, 4 × 0.5 gives 2.
                        mMovePeriod = Move_Stage.Move_Stage_Second_Up;
                        float _f = UnityEngine.Random.Range(ReBoundArea.x, ReBoundArea.y);
                        Velocity.y = VelocityY * _f;
                    }
                }
            }

        }
        else if (mMovePeriod == Move_Stage.Move_Stage_Second_Up)
        {
            mDis = new Vector3((float)(Velocity.x * Time.deltaTime), (float)(Velocity.y * Time.deltaTime + 0.5 * Gravity * Math.Pow(Time.deltaTime, 2)), 0f);
            transform.position += mDis;
            Velocity.y += -Gravity * Time.deltaTime;
            if (Velocity.y < 0)
            {
                mMovePeriod = Move_Stage.Move_Stage_Second_Down;
                mStartTime = Time.realtimeSinceStartup;
            }
        }
        else if (mMovePeriod == Move_Stage.Move_Stage_Second_Down)
        {
            mDis = new Vector3((float)(Velocity.x * Time.deltaTime), (float)(Velocity.y * Time.deltaTime + 0.5 * Gravity * Math.Pow(Time.deltaTime, 2)), 0f);
            transform.position += mDis;
            Velocity.y += -Gravity * Time.deltaTime;
            if (Ground != null)
            {
                if (transform.position.y - GroundDelta < Ground.transform.position.y)
                {
                    transform.position = new Vector3(transform.position.x, Ground.transform.position.y + GroundDelta, transform.position.z);
                    //播放飘落叶子的声音

                    string sound_path = UEGlobal.GetDataMan().GetPathByID(SoundDropOnGround);
                    if (!string.IsNullOrEmpty(sound_path))
                    {
                        BelraVex.BelraVexRoot.SoundMan.PlaySoundByType(sound_path, UE_SOUND_TYPE.SOUND_UI, Vector3.zero);
                    }

                    // After the second landing the object always waits, and mStartTime starts the
                    // WAITINGTIME clock.
                    mMovePeriod = Move_Stage.Move_Stage_Waiting;
                    mStartTime = Time.realtimeSinceStartup;
                }
            }
        }
        else if (mMovePeriod == Move_Stage.Move_Stage_Waiting)
        {
            // An uncollected pickup collects itself when the wait runs out.
            if (Time.realtimeSinceStartup - mStartTime > WAITINGTIME)
            {
                OnMoneyClicked();
            }
        }
        else if (mMovePeriod == Move_Stage.Move_Stage_Third)
        {
            // Waits BACKTIME, the flight duration, plus 0.05 s before ending.
            if (Time.realtimeSinceStartup - mStartTime > BACKTIME + 0.05f)
            {
                mMovePeriod = Move_Stage.Move_Stage_End;
                Velocity = Vector3.zero;
                mStartTime = Time.realtimeSinceStartup;
                if (EndObj != null)
                {
                    UEUITools.PlayTween(EndObj, 1, true, false);
                }
                // The amount is pushed to a dialog only when NumLabel is set, and only to a dialog
                // that exists and is shown: the strength dialog for TipType 1, the gold dialog for
                // TipType 0.
                if (NumLabel != null)
                {
                    if (TipType == 1)//atk
                    {
                        DlgStrengthPoint midasdlg = UEGlobal.GetUIMan().GetDialog<DlgStrengthPoint>();
                        if (midasdlg != null && midasdlg.IsShow())
                        {
                            midasdlg.SetStrengthNum(MoneyEachTime);
                        }
                    }
                    else if (TipType == 0)//midas
                    {
                        DlgMidas midasdlg = UEGlobal.GetUIMan().GetDialog<DlgMidas>();
                        if (midasdlg != null && midasdlg.IsShow())
                        {
                            midasdlg.SetGoldNum(MoneyEachTime);
                        }
                    }
                }
                
            }
        }
    }

    void OnDestroy()
    {
        // Destroys any label holders still alive so they do not outlive the component under
        // SpriteRoot.
        mTipMoneyList = null;
        if (mTipMoneyObjLst.Count > 0)
        {
            for (int i = 0; i < mTipMoneyObjLst.Count; i++)
            {
                UEMonoTools.Destroy(mTipMoneyObjLst[i], false);
            }
        }
        mTipMoneyObjLst = null;
    }


}
