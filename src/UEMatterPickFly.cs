/*
 * Flies an effect from its current position toward the nearest hang point on a target player, and
 * reports through Tick when the flight is over. Each Tick finds the destination again, then moves
 * the effect a fixed speed times the elapsed time. The new position is kept above the ground. On
 * arrival, PlayReachEffect attaches the reach effect to that hang point. It also shows a
 * gain-money bubble when the money amount is positive and the target is the host player. Once Tick
 * returns true, Release removes the flying effect from the scene.
 */
using UnityEngine;

using BelraVex;


public class UEMatterPickFly
{
    private const float FLY_SPEED = 12f;
    private const float TOUCH_DIST = 0.3f;
    private const float DEST_DEFAUTE_HEIGHT = 1.5f;
    private const int MAX_FLY_COUNT = 10000;

    public UEMatterPickFly(long cid, UEEffect flyeft, string reacheftpath)
    {
        // Caps the flight time: once the accumulated deltime reaches 10000, Tick ends the flight
        // even if the target was never reached.
        mCntPickFly.period = 10000;
        mCntPickFly.Reset(false);

        mDestCID = cid;
        mFlyEffect = flyeft;
        mReachEffectPath = reacheftpath;

        if (mFlyEffect != null)
        {
            mFlyEffect.Visible = true;
        }
    }

    /// <summary>
    /// 捡到的金币数量
    /// </summary>
    public uint MoneyAmount
    {
        get
        {
            return mMoneyAmount;
        }
        set
        {
            mMoneyAmount = value;
        }
    }

    void UpdateDestTransform()
    {
        if (mFlyEffect == null)
        {
            return;
        }

        UEPlayerMan playerMan = UEGlobal.GetPlayerMan();
        UEPlayer player = (playerMan==null)? null : playerMan.GetPlayer(mDestCID, 0, false);

        UEActorEntity ae = (player == null) ? null : player.GetActiveEntity(true);

        // The destination is found again on every tick so it follows a moving player. It becomes
        // null if the player or its active entity is gone.
        mDestTransform = (ae==null) ? null : ae.GetNearestBJHangPoint(mFlyEffect.Position);       
    }

    /// <summary>
    /// 更新飞的状态
    /// return true表示结束，可以删除,false表示还需要继续飞
    /// </summary>
    public bool Tick(uint deltime)
    {
        mCntPickFly.IncCounter(deltime);
        if (mCntPickFly.IsFull() || mFlyEffect == null)
        {
            return true;
        }

        UpdateDestTransform();
        if (mDestTransform == null)
        {
            return true;
        }
                      
        Vector3 destPos = mDestTransform.position;
        Vector3 pos = mFlyEffect.Position;
        Vector3 vSpeed = destPos - pos;

        // Normalize turns vSpeed into a unit direction and returns the original distance.
        float dist = UEMathUtil.Normalize(ref vSpeed);
        if (dist <= TOUCH_DIST)
        {
            PlayReachEffect();          

            return true;
        }

        // For example, deltime 50 gives 0.05 * 12 = 0.6 units this tick.
        float moveDist = (0.001f * deltime) * FLY_SPEED;

        // Stops at the touch radius instead of overshooting: with dist 0.8 and moveDist 0.6 > 0.5,
        // the effect moves 0.5 and the flight ends.
        if (moveDist > (dist - TOUCH_DIST))
        {
            mFlyEffect.Position = pos + (dist - TOUCH_DIST) * vSpeed;            

            PlayReachEffect();
            
            return true;
        }
        else
        {            
            // Ground height is sampled at the current position, and the new y is held at least 0.2
            // above it.
            float groudheight = UEGlobal.GetCurWorld().GetGroundHeight(mFlyEffect.Position);
            Vector3 newpos = pos + moveDist * vSpeed;
            UEMathUtil.ClampFloor(ref newpos.y, groudheight + 0.2f);
            mFlyEffect.Position = newpos;
            mFlyEffect.Rotation = Quaternion.LookRotation(vSpeed);           

            return false;
        }
    }

    public void PlayReachEffect()
    {
        if (string.IsNullOrEmpty(mReachEffectPath) || mDestTransform == null)
        {
            return;
        }

        UEPlayer player = UEGlobal.GetPlayer(mDestCID, 0, false);
        UEActorEntity ae = (player == null) ? null : player.GetActiveEntity(true);

        if (ae == null)
        {
            return;
        }

        EffectParam param = new EffectParam();
        param.Name = mReachEffectPath;
        param.BindTransform = mDestTransform;
        param.CanRelease = true;
        param.StayType = ASSET_STAY_TYPE.SCENE_LIEF;

        UEGlobal.AddEntityEffect(ae, param);

        //飞金币的主功能
        if (MoneyAmount > 0 && player.IsHostPlayer())
        {
            string msg = string.Format(UEGlobal.GetString("PICK_MONEY"), MoneyAmount.ToString());
            player.AddBubbleText(UEBubbleDecalList.BUBBLE_TYPE.BUBBLE_GAIN_MONEY, msg, Defines.INVALID_CID, -1);
        }
    }

    /// <summary>
    /// 释放
    /// </summary>
    public void Release()
    {
        if (mFlyEffect != null)
        {
            UEScene.RemoveSceneEffect(mFlyEffect);
            // Nulling the effect makes later Tick calls return true at once and makes a repeated
            // Release do nothing.
            mFlyEffect = null;
        }
    }

    long mDestCID;                  //目标玩家
    UEEffect mFlyEffect;            //正在飞行的特效
    UECounter mCntPickFly = new UECounter();//飞行持续时间计数器
    string mReachEffectPath;        //到达目的地后的播放的特效，为空则表示不显示特效

    uint mMoneyAmount = 0;          //捡到物品（如金币）的数量
    Transform mDestTransform;       //目标玩家对象
}
