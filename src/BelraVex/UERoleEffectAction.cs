/*
 * Spawns the effect named in the action's role-effect data, either into the scene at a bind
 * point's current pose or attached to the entity at that bind point. It keeps the EffectParam so
 * OnDestroy can finish the effect. DynTime-style choices come from the data: DestroyByAction sets
 * CanRelease and decides whether the effect is destroyed or handed back to the effect pool.
 */
using System;
using UnityEngine;

namespace BelraVex
{
    public class UERoleEffectAction : UEActionBase
    {
        public UERoleEffectAction()
            : base(UEActionType.ActorEffect)
        {

        }
        internal override bool BeginAction()
        {
            if (false == base.BeginAction())
            {
                return false;
            }
            UEActionRoleEffectData effectData = GetData<UEActionRoleEffectData>();
            UEActionParam param = ActionBar.Param;
            // Hidden effects or missing data disable the action without failing it.
            if (!param.showeffect || effectData == null)
            {
                Enable = false;
                return true;
            }
            mEffectParam = new EffectParam();
            mEffectParam.Name = effectData.EffectName;
            mEffectParam.EffectLv = ActionBar.Param.effectlv;
            mEffectParam.StayType = Entity.StayType;
            mEffectParam.CanRelease = !effectData.DestroyByAction;
            if (!effectData.AttachToActor)
            {
                // The bind point is sampled once. When it is not found, the EffectParam keeps its
                // default position and rotation.
                Transform bindPoint = Entity.GetBindPoint(effectData.BindPoint);
                if (null != bindPoint)
                {
                    mEffectParam.Rotation = bindPoint.rotation;
                    mEffectParam.Position = bindPoint.position;
                }
                UEScene.AddSceneEffect(mEffectParam);
            }
            else
            {
                mEffectParam.BindPoint = effectData.BindPoint;
                Entity.AddEffect(mEffectParam);
            }
            Enable = false;
            return true;
        }
        internal override void OnDestroy()
        {
            base.OnDestroy();
            UEActionRoleEffectData effectData = GetData<UEActionRoleEffectData>();
            if (mEffectParam == null || effectData == null)
            {
                return;
            }
            if (mEffectParam.Effect == null)
            {
                UELogMan.LogError("remove effect error: Effect is null" + effectData.EffectName, LoggerFile.LF_DEFAULT);
            }
            else
            {
                // When CanLeave allows the effect to stay, it is reparented to the effect pool and
                // its reference dropped instead of being destroyed.
                if (!mEffectParam.CanLeave(effectData.DestroyByAction))
                {
                    mEffectParam.Destroy();
                }
                else
                {
                    mEffectParam.SetEffectParentToEffectPool();
                    mEffectParam.Effect = null;
                }
            }
            mEffectParam = null;
        }
        /// <summary>
        /// Missing means no data, no effect name, or no resource found under that name.
        /// </summary>
        internal override bool HasMissing()
        {
            UEActionRoleEffectData effectData = GetData<UEActionRoleEffectData>();
            if (effectData == null || string.IsNullOrEmpty(effectData.EffectName))
            {
                return true;
            }
            UnityEngine.Object res = BelraVexRoot.ResMgr.GetObjectInResources(effectData.EffectName);
            return res == null;
        }

        EffectParam mEffectParam;
    }
}
