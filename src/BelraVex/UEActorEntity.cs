/*
 * Actor entity that owns a UEModel as a component rather than inheriting from it, and routes
 * action, animation, skin, attacher, transform and bounds requests to that model. Most
 * model-facing methods return false or null, or do nothing, when no model has been created yet.
 * The model is created only when Load is called on a path ending in ".mod" or ".mod.bytes". Visual
 * effects are built as material parameter objects handed to MaterialMan: persistent ones are
 * marked Continued and turned off by material type, timed ones carry a TotalTime. Each Update
 * records the squared camera distance and registers the actor as a shadow caster when it is close;
 * OnDestroy unregisters it. The file also holds a static debug flag, the message struct for
 * asynchronous model operations and a one-shot callback wrapper.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using BelraVex;
/// <summary>
/// 新增UEActorEntity，它的目的是将UEModel对象作为Actor对象的一个成员，而不是继承关系
/// 主要的更改：
/// 1. 所有自己管理的UEModel的获取/销毁，挂载相关的逻辑都要转移到UEActorEntity中
/// </summary>
namespace BelraVex
{
    /// <summary>
    /// Extends UEEntity. The animation component is created in the constructor, but the UEModel
    /// component is attached only later by LoadModel, so every caller must allow Model to be null.
    /// </summary>
    public class UEActorEntity : UEEntity, IDetourSender
    {
        public UEActorEntity()
        {
            Layer = 13;
            // Created once per actor and kept in mAnimComp; bone animation calls go through this
            // component, not through the model.
            mAnimComp = AddComponent<UEEntityAnimationComponent>();
            // 15 is binary 1111, so the low four bits of the motion mask start set;
            // GetMotionAilityFlags returns this raw mask.
            mMotionAilityFlags = 15;// 默认允许所有移动功能
        }
        public bool ClientDetour
        {
            get { return mCanDetour; }
            set { mCanDetour = value; }
        }
        public UEEntityAnimationComponent AnimationComp
        {
            get { return mAnimComp; }
        }

        public UEActionMan ActionMan
        {
            // Null until a model has been loaded, because the action manager belongs to the model.
            get { return mModel == null ? null : mModel.ActionMan; }
        }
         /// <summary>
        /// 模型资源路径
        /// </summary>
        public string ModelPath
        {
            get { return mModelPath; }
            set { mModelPath = value; }
        }
        /// <summary>
        /// 返回该角色的UEModel对象
        /// </summary>
        public UEModel Model
        {
            get { return mModel; }
            // Nothing in this class uses this setter; LoadModel writes mModel directly.
            private set { mModel = value; }
        }
        public bool HasDefaultSkinInModel()
        {
            if (mModel == null) return false;
            return mModel.HasDefaultSkin;
        }
        public float ModelScale
        {
            get
            {
                // Falling back to 1 keeps GetEntityScale unchanged without a model: mScale (2,2,2)
                // stays (2,2,2), while a model scale of 0.5 would give (1,1,1).
                if (Model == null) return 1.0f;
                return Model.Scale;
            }
        }
        /// <summary>
        /// 添加跳过loadtype类型的加载
        /// </summary>
        public void AddModelSkipFlag(UEMODEL_TYPE flag)
        {
            // The skip flags form a bitmask indexed by the integer value of UEMODEL_TYPE; a type
            // whose value is 3 sets 1<<3 = 8. Adding the same type twice changes nothing. C# masks
            // an int shift count to its low five bits, so values of 32 or more reuse lower bits.
            mModelSkipFlag |= ((int)0x1 << (int)flag);
        }
        /// <summary>
        /// 去掉跳过loadtype类型的加载
        /// </summary>
        public void RemoveModelSkipFlag(UEMODEL_TYPE flag)
        {
            // Clears only that one bit; clearing a bit that is not set leaves the mask as it was.
            mModelSkipFlag &= (int)~(0x1 << (int)flag);
        }
        /// <summary>
        /// flag位置位/没置位
        /// </summary>
        /// <param name="flag">1号位置位</param>
        public bool IsModelSkipFlag(UEMODEL_TYPE flag)
        {
            // Tests the same bit position that AddModelSkipFlag and RemoveModelSkipFlag use.
            return (mModelSkipFlag & (0x1 << (int)flag)) > 0;
        }
        /// <summary>
        /// 清楚所有跳过选项
        /// </summary>
        public void ClearModelSkipFlag()
        {
            mModelSkipFlag = 0;
        }

        public int GetMotionAilityFlags()
        {
            return mMotionAilityFlags;
        }
        /// <summary>
        /// Uses the same "Effect&amp;AttackAction&amp;" prefix as PlayAttackActionByName, so a
        /// preload and a later play resolve to the same attack action name.
        /// </summary>
        public void PreLoadAtt(string name)
        {
            UEAttackActionParam aap = new UEAttackActionParam();
            aap.AttName = "Effect&AttackAction&" + name;
            BelraVexRoot.UEAttackActionMan.PreLoad(aap);
        }
        public int PlayAttackActionByName(UEActionParam param)
        {
            // When the effect is not to be shown, nothing is created and -1 is returned instead of
            // a handle.
            if (!param.showeffect)
            {
                return -1;
            }
            string actname = "Effect&AttackAction&" + param.actName;
            UEAttackActionParam aap = new UEAttackActionParam();
            // The caster is always this actor, and its StayType is copied so the attack action's
            // assets follow the actor's stay policy.
            aap.CastEntityID = ID;
            aap.TargetPos = param.targetPos;
            aap.TargetEntityID = param.targetentityid;
            aap.EffectLv = param.effectlv;
            aap.StayType = StayType;
            aap.AttName = actname;
            UEAttackAction aa = BelraVexRoot.UEAttackActionMan.AddAttackAction(aap);
            // The int handed back is the hash code of the created attack action; an int of this
            // kind is what RemoveAttackAction accepts.
            return aa.GetHashCode();
        }
        public void RemoveAttackAction(int guid)
        {
            BelraVexRoot.UEAttackActionMan.RemoveAttackAction(guid);
        }
        /// <summary>
        /// 角色当前是否在播放指定动作
        /// </summary>
        public bool IsActionPlaying(string actionname)
        {
            if (mModel == null)
            {
                return false;
            }
            // An action counts as playing only when the manager returns one with exactly this name
            // whose LifeOver is false, so a finished action still held by the manager reports
            // false.
            UEEntityAction ueact = mModel.ActionMan.GetAction(actionname);
            if (ueact == null)
            {
                return false;
            }
            return ueact.ActName.Equals(actionname) && !ueact.LifeOver;
        }

        /// <summary>
        /// 动作拥有者播放指定骨骼动画
        /// 拥有者有动画播放人:m_AnimComp
        /// </summary>
        public bool PlayAnimation(string clipname, PlayMode mode = PlayMode.StopSameLayer)
        {
            // Animation calls depend only on the animation component, so they work even before a
            // model is loaded.
            if (mAnimComp == null)
            {
                return false;
            }
            return mAnimComp.PlayAnimation(clipname, mode);
        }

        /// <summary>
        /// 动作拥有者停止指定骨骼动画
        /// 拥有者有动画播放人:m_AnimComp
        /// </summary>
        public bool StopAnimation(string clipname)
        {
            if (mAnimComp == null)
            {
                return false;
            }
            return mAnimComp.StopAnimation(clipname);
        }
        /// <summary>
        /// 该接口用来重置该角色动作动画的播放速度
        /// </summary>
        public bool ResetActionAnimSpeed(string actionname, float speed)
        {
            if(null == mModel)
            {
                return false;
            }
            UEEntityAction ueact = mModel.ActionMan.GetAction(actionname);
            if (null == ueact)
            {
                return false;
            }
            // Returns false if there is no model or the manager has no action of that name;
            // otherwise the action's own result is passed on.
            return ueact.ResetAnimSpeed(speed);
        }

		internal bool PlayActionAnimation(UEAnimationParam param)
		{
			if (mAnimComp == null)
			{
				return false;
			}
			return mAnimComp.PlayActionAnimation(param);
		}

        public bool StopActionByName(string name)
        {
            // Reports false both when there is no model and when the manager says it stopped
            // nothing.
            if (mModel == null || !mModel.ActionMan.StopActionByName(name))
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Unless given, the preload uses NORMAL priority and the USE_LIFE stay type.
        /// </summary>
        public bool PreLoadActionByBranch(int branch
                                            , LOADPRIORITY priority = LOADPRIORITY.NORMAL
                                            , ASSET_STAY_TYPE staytype = ASSET_STAY_TYPE.USE_LIFE)
        {
            if (mModel == null)
            {
                return false;
            }
            return mModel.ActionMan.PreLoadByBranch(branch, priority, staytype);
        }
        /// <summary>
        /// 预加载该角色的动作动画
        /// </summary>
        public bool PreLoadAction(string actionname)
        {
            if (mModel == null)
            {
                return false;
            }
            return mModel.ActionMan.PreLoad(actionname);
        }

        /// <summary>
        /// 播放指定的动作
        /// </summary>
        public bool PlayAction(UEActionParam param)
        {
            if (mModel == null)
            {
                return false;
            }
            // The parameters go to the model's action manager unchanged; without a model the
            // request is dropped and false is returned.
            return mModel.ActionMan.PlayAction(param);
        }

        public bool QueueAction(UEActionParam param)
        {
            if (mModel == null)
            {
                return false;
            }
            return mModel.ActionMan.QueueAction(param);
        }
        /// <summary>
        /// 停止该角色指定层的当前动作
        /// </summary>
        public void StopChannelAction(UEACTIONLAYER layer)
        {
            if (mModel != null)
            {
                mModel.ActionMan.StopChannelAction(layer);
            }
        }
        /// <summary>
        /// Like the other channel methods, silently does nothing when no model is loaded.
        /// </summary>
        public void StopChannelActionForce(UEACTIONLAYER layer)
        {
            if (mModel != null)
            {
                mModel.ActionMan.StopChannelActionForce(layer);
            }
        }
        public void RecoverChannelActionForce(UEACTIONLAYER layer)
        {
            if (mModel != null)
            {
                mModel.ActionMan.RecoverChannelActionForce(layer);
            }
        }
        /// <summary>
        /// 停止该角色上所有层的当前动作
        /// </summary>
        public void StopAllChannelAction()
        {
            if (mModel != null)
            {
                mModel.ActionMan.StopAllChannelAction();
            }
        }
        /// <summary>
        /// 清空除死亡之外的所有动作
        /// </summary>
        public void StopChannelExceptDeath()
        {
            if (mModel == null)
            {
                return;
            }
            // Forwards to the manager, whose method by its name keeps the death action running
            // while the others stop.
            mModel.ActionMan.StopChannelExceptDeath();
        }

        internal override void Update()
        {
            // The base update runs before the camera distance is measured, so the position used is
            // the one after the base update.
            base.Update();
            // The squared distance avoids a square root; it is stored every frame and exposed
            // through SqrDistToCamera.
            mSqrDistToCamera = (BelraVexRoot.UECamera.GetCameraPosition() - Position).sqrMagnitude;
            // 20 * 20 = 400 compares against a 20-unit radius: at 15 units 225 < 400 registers the
            // caster, at 25 units 625 does not. Registration is repeated every frame while the
            // actor is visible, casts shadows and is in range.
            if (Visible && HasShadow && mSqrDistToCamera < 20 * 20)
            {
                UEShadowManager.GetInstance().AddShadowCaster(this);
            }
        }
        public override void LateUpdate()
        {
            base.LateUpdate();
            if (null != mModel)
            {
                // The model's late update runs after the entity's own, only once a model exists.
                mModel.LateUpdate();
            }
        }
        /// <summary>
        /// PVP(快)中，将金怪或者银怪加入动态替换表
        /// </summary>
        public void MonsterRankChange(bool isSilver, bool restart = false)
        {
            // The material type is fixed to GoldSilverRank and isSilver chooses between the two
            // ranks; it is Continued and has no TotalTime.
            MaterialParam param = new MaterialParam(this);
            param.IsSilver = isSilver;
            param.MatType = UEMaterialType.GoldSilverRank;
            param.Continued = true;

            MaterialMan.SetMaterial(param);
        }
        /// <summary>
        /// 减速
        /// </summary>
        public void Chill(bool enable = true)
        {
            // Enabling builds a Continued CHILL material; disabling needs no parameter object
            // because MaterialMan stops the effect by its type.
            if (enable)
            {
                MaterialParam param = new MaterialParam(this);
                param.MatType = UEMaterialType.CHILL;
                param.Continued = true;
                MaterialMan.SetMaterial(param);
            }
            else
            {
                MaterialMan.StopMaterial(UEMaterialType.CHILL);
            }
        }
        /// <summary>
        /// 变成无敌(Shield效果)
        /// </summary>
        public void Shield(bool enable = true)
        {
            // Same enable/stop pattern as Chill, using the Shield material type.
            if (enable)
            {
                MaterialParam param = new MaterialParam(this);
                param.MatType = UEMaterialType.Shield;
                param.Continued = true;

                MaterialMan.SetMaterial(param);
            }
            else
            {
                MaterialMan.StopMaterial(UEMaterialType.Shield);
            }
        }
        /// <summary>
        /// 免疫
        /// </summary>
        public void Immune(bool enable = true)
        {
            // Same enable/stop pattern, using the Immune material type.
            if (enable)
            {
                MaterialParam param = new MaterialParam(this);
                param.MatType = UEMaterialType.Immune;
                param.Continued = true;
                MaterialMan.SetMaterial(param);
            }
            else
            {
                MaterialMan.StopMaterial(UEMaterialType.Immune);
            }
        }
        /// <summary>
        /// 反弹
        /// </summary>
        public void ReflectDamage(bool enable = true)
        {
            // Same enable/stop pattern, using the ReflectDamage material type.
            if (enable)
            {
                MaterialParam param = new MaterialParam(this);
                param.MatType = UEMaterialType.ReflectDamage;
                param.Continued = true;
                MaterialMan.SetMaterial(param);
            }
            else
            {
                MaterialMan.StopMaterial(UEMaterialType.ReflectDamage);
            }
        }
        /// <summary>
        /// 角色闪烁效果
        /// </summary>
        public void Blink(bool enable = true)
        {
            // Same enable/stop pattern, using the Blink material type.
            if (enable)
            {
                MaterialParam param = new MaterialParam(this);
                param.MatType = UEMaterialType.Blink;
                param.Continued = true;

                MaterialMan.SetMaterial(param);
            }
            else
            {
                MaterialMan.StopMaterial(UEMaterialType.Blink);
            }
        }

        /// <summary>
        /// 改变角色的透明度
        /// </summary>
        /// <param name="fadetime">变化的时间（毫秒）</param>
        /// <param name="fadein">是否淡入出现</param>
        /// <param name="restart">是否重置变化</param>
        /// <param name="influencechild">是否影响子体透明度</param>
        /// <param name="full">淡入出现时最终结果的数值</param>
        public void Fade(uint fadetime = 1000, bool fadein = true, bool restart = false, bool influencechild = true, float full = 1.0f)
        {
            FadeParam param = new FadeParam(this);
            param.MatType = UEMaterialType.Fade;
            // fadetime is given in milliseconds and converted to seconds: the default 1000 becomes
            // 1.0, and 250 becomes 0.25.
            param.TotalTime = (float)fadetime / 1000.0f;
            param.IsFadeIn = fadein;
            param.ReStart = restart;
            param.InfluenceChild = influencechild;
            // Only a fade-out marks the parameter Hide; a fade-in leaves Hide at its default.
            if (!fadein)
            {
                param.Hide = true;
            }
            // Full is set whether fading in or out.
            param.Full = full;
            MaterialMan.SetMaterial(param);
        }

        /// <summary>
        /// Same timing and Hide rule as Fade, but on the NoMaterialFade type and without setting
        /// InfluenceChild or Full.
        /// </summary>
        public void NoMaterialFade(uint fadetime = 1000, bool fadein = true, bool restart = false)
        {
            FadeParam param = new FadeParam(this);
            param.MatType = UEMaterialType.NoMaterialFade;
            param.TotalTime = (float)fadetime / 1000.0f;
            param.IsFadeIn = fadein;
            param.ReStart = restart;
            if (!fadein)
            {
                param.Hide = true;
            }
            MaterialMan.SetMaterial(param);
        }

        public void Transparent(bool enable = true, bool restart = false)
        {
            if (enable)
            {
                MaterialParam param = new MaterialParam(this);
                param.MatType = UEMaterialType.Transparent;
                param.Continued = true;
                // restart is passed through so callers can make an already running Transparent
                // effect start again.
                param.ReStart = restart;

                MaterialMan.SetMaterial(param);
            }
            else
            {
                MaterialMan.StopMaterial(UEMaterialType.Transparent);
            }
        }
        public void TransparentOneMinusAlpha(bool enable = true, bool restart = false, float alphaFactor = 1f)
        {
            if (enable)
            {
                TransparentOneMinusAlphaParam param = new TransparentOneMinusAlphaParam(this);
                param.MatType = UEMaterialType.TransparentOneMinusAlpha;
                param.Continued = true;
                param.ReStart = restart;
                // AlphaFactor defaults to 1 and is carried only by this parameter subclass.
                param.AlphaFactor = alphaFactor;

                MaterialMan.SetMaterial(param);
            }
            else
            {
                MaterialMan.StopMaterial(UEMaterialType.TransparentOneMinusAlpha);
            }
        }

        /// <summary>
        /// 无敌闪烁
        /// </summary>
        public void Invincible(float time = 0.3f)
        {
            // A timed effect: Continued is false and TotalTime is taken directly in seconds (0.3
            // by default), unlike Fade and Dissolve, which take milliseconds. This class has no
            // stop call for it.
            MaterialParam param = new MaterialParam(this);
            param.MatType = UEMaterialType.Invincible;
            param.Continued = false;
            param.ReStart = false;
            param.TotalTime = time;
            MaterialMan.SetMaterial(param);
        }

        /// <summary>
        /// 染红（血量过低效果）
        /// </summary>
        public void Voilent(bool enable = true)
        {
            if (enable)
            {
                MaterialParam param = new MaterialParam(this);
                param.MatType = UEMaterialType.Voilent;
                param.Continued = true;
                // ReStart is always false here, unlike Transparent and ChangeToGray, which let the
                // caller choose.
                param.ReStart = false;
                MaterialMan.SetMaterial(param);
            }
            else
            {
                MaterialMan.StopMaterial(UEMaterialType.Voilent);
            }
        }

        /// <summary>
        /// 灰化
        /// </summary>
        public void ChangeToGray(bool enable = true, bool restart = false)
        {
            if (enable)
            {
                MaterialParam param = new MaterialParam(this);
                param.MatType = UEMaterialType.Gray;
                param.Continued = true;
                param.ReStart = restart;
                MaterialMan.SetMaterial(param);
            }
            else
            {
                MaterialMan.StopMaterial(UEMaterialType.Gray);
            }
        }

        /// <summary>
        /// 高亮
        /// </summary>
        public void Highlight(float time)
        {
            // Timed like Invincible, with time in seconds and no default value.
            MaterialParam param = new MaterialParam(this);
            param.MatType = UEMaterialType.HighLight;
            param.Continued = false;
            param.ReStart = false;
            param.TotalTime = time;
            MaterialMan.SetMaterial(param);
        }

        /// <summary>
        /// 噬散
        /// </summary>
        public void Dissolve(DissolveType type, Color color, uint time = 2500, bool opposite = false)
        {
            DissolveParam param = new DissolveParam(this);
            param.MatType = UEMaterialType.Dissolve;
            // Milliseconds converted to seconds: the default 2500 becomes 2.5.
            param.TotalTime = (float)time / 1000.0f;
            param.DissolveType = type;
            param.DissolveColor = color;
            // opposite is stored as AntiSolvent; every dissolve restarts and marks the parameter
            // Hide whatever the arguments.
            param.AntiSolvent = opposite;
            param.ReStart = true;
            param.Hide = true;
            MaterialMan.SetMaterial(param);
        }
        public void TransparentAlpha(bool enable = true, bool restart = false, float alphaFactor = 1f)
        {
            if (enable)
            {
                // Builds the same parameter type and material type as TransparentOneMinusAlpha but
                // submits it through MaterialMan.SetMat; disabling stops the
                // TransparentOneMinusAlpha type, which also ends one started by that other method.
                TransparentOneMinusAlphaParam param = new TransparentOneMinusAlphaParam(this);
                param.MatType = UEMaterialType.TransparentOneMinusAlpha;
                param.Continued = true;
                param.ReStart = restart;
                param.AlphaFactor = alphaFactor;
                MaterialMan.SetMat(param);
            }
            else
            {
                MaterialMan.StopMaterial(UEMaterialType.TransparentOneMinusAlpha);
            }
        }

        /// <summary>
        /// 检测是否与指定世界线段相交，返回相交的判断结果，并返回相交线段的近点对应的长度
        /// </summary>
        /// <param name="traceInfo">世界线段</param>
        /// <param name="hitDist">相交线段的近点对应的长度</param>
        /// <returns>是否相交</returns>
        public bool IntersectRay(UERayTrace traceInfo, out float hitDist)
        {
            float outT0;
            Vector3 outP0, outNormal;
            AABB aabb = GetAABBInWorld();
            // The segment runs from the ray origin along direction * traceDist, so outT0 is a
            // fraction of the whole trace length. Only the world AABB is tested, not the mesh.
            if (UECollisionUtil.RayToAABB3(traceInfo.ray.origin, traceInfo.ray.direction * traceInfo.traceDist, aabb.Mins, aabb.Maxs, out outNormal, out outT0, out outP0))
            {
                // Example: traceDist 50 and outT0 0.2 give hitDist 10.
                hitDist = traceInfo.traceDist * outT0;
                return true;
            }

            // A miss reports int.MaxValue converted to float, so it compares as farther than any
            // real hit.
            hitDist = int.MaxValue;
            return false;
        }


        public bool IntersectRayForConvex(UERayTrace traceInfo, out float hitDist)
        {
            // Prefers the model's dynamic collision data; the box test below is used only when
            // there is none.
            UECollide collide = GetCollide();
            if (collide != null)
            {
                // If collision data exists but this trace misses, the method does not fall back to
                // the AABB test and reports a miss.
                if (BelraVexRoot.Scene.CollisioinMan.RayTrace(traceInfo.ray.origin, traceInfo.ray.direction * traceInfo.traceDist, traceInfo, collide))
                {
                    // The hit distance is read back from traceInfo.traceRt, which the RayTrace
                    // call fills.
                    hitDist = traceInfo.traceRt.hitDist;
                    return true;
                }
            }
            else
            {
                float outT0;
                Vector3 outP0, outNormal;
                AABB aabb = GetAABBInWorld();
                if (UECollisionUtil.RayToAABB3(traceInfo.ray.origin, traceInfo.ray.direction * traceInfo.traceDist, aabb.Mins, aabb.Maxs, out outNormal, out outT0, out outP0))
                {
                    hitDist = traceInfo.traceDist * outT0;
                    return true;
                }
            }

            hitDist = int.MaxValue;
            return false;
        }

        public override bool Load()
        {
            // The first call only moves NONE to LOADING and returns true without loading anything;
            // an actual load happens on a later call made in another state.
            if (LoadType == UEENTITY_LOAD_TYPE.NONE)
            {
                LoadType = UEENTITY_LOAD_TYPE.LOADING;
                return true;
            }
            // NO_WAITING is moved to LOADING_NO_WAITING in the same way, again without loading.
            if( LoadType == UEENTITY_LOAD_TYPE.NO_WAITING)
            {
                LoadType = UEENTITY_LOAD_TYPE.LOADING_NO_WAITING;
                return true;
            }

            if (IsLoaded()) return true;

            // Suffixes pick the path: "hero.mod" or "hero.mod.bytes" go to LoadModel, anything
            // else to base.Load.
            if (PathName.EndsWith(".mod") || PathName.EndsWith(".mod.bytes"))
            {
                return LoadModel(PathName);
            }
            return base.Load();
        }
        private bool LoadModel(string name)
        {
            // An existing UEModel component is reused, so loading again never adds a second model
            // component.
            mModel = GetComponent<UEModel>();
            if (mModel == null)
            {
                mModel = AddComponent<UEModel>();
            }
            mModel.LoadModel(name);
            return mModel != null;
        }
        /// <summary>
        /// 在模型上加载指定名字的SKIN
        /// </summary>
        public bool SetModelSkin(string name)
        {
            if (mModel == null)
            {
                return false;
            }
            // The skin is applied with SkinModelType.All.
            return mModel.SetModelSkin(name, SkinModelType.All);
        }

        /// <summary>
        /// 在模型上加载默认（role）的SKIN
        /// </summary>
        public bool SetDefaultSkin()
        {
            if (mModel == null) 
                return false;
            return mModel.SetDefaultSkin(SkinModelType.All);
        }
        /// <summary>
        /// 去掉角色默认（role）SKIN
        /// </summary>
        public void RemoveDefaultSkin()
        {
            if (mModel != null)
            {
                mModel.RemoveSkin(SkinModelType.All);
            }
        }
        /// <summary>
        /// 在模型上设置默认（role）的附加物配置
        /// </summary>
        public bool SetDefaultAttacher()
        {
            if (mModel == null)
            {
                return false;
            }
            return mModel.SetDefaultAttacher();
        }
        /// <summary>
        /// 去掉角色默认（role）附加物
        /// </summary>
        public void RemoveDefaultAttacher()
        {
            if (mModel != null)
            {
                mModel.RemoveDefaultAttacher();
            }
        }
        public bool EquipAttacher(string hanger, string file, string hh, string cc)
        {
            if (mModel == null)
            {
                return false;
            }
            // hanger, file, hh and cc go to the model unchanged; without a model nothing is
            // attached and false is returned.
            return mModel.EquipAttacher(hanger, file, hh, cc);
        }
        /// <summary>
        /// 直接将一个附加物（character或effect）add到角色上
        /// </summary>
        public bool AddEntityAttacher(string hanger, UEEntity entity, string hh, string cc)
        {
            if (mModel == null)
            {
                return false;
            }
            return mModel.AddEntityAttacher(hanger, entity, hh, cc);
        }
        public bool AddObjectAttacher(string hanger, string file, string hh, string cc)
        {
            if (mModel == null)
            {
                return false;
            }
            return mModel.AddObjectAttacher(hanger, file, hh, cc);
        }
        /// <summary>
        /// Returns object, so callers must cast; null when there is no model.
        /// </summary>
        public object GetModelAttacher(string hanger)
        {
            if(mModel != null)
            {
                return mModel.GetAttacher(hanger);
            }
            return null;
        }
        /// <summary>
        /// 去除角色的附加物
        /// </summary>
        public void RemoveAttacher(string hanger)
        {
            if (mModel != null)
            {
                mModel.RemoveAttacher(hanger);
            }
        }
        public bool DettachEntityHanger(string hanger)
        {
            if (mModel == null)
                return false;
            return mModel.DettachEntityHanger(hanger);
        }
        public void ChangeAttacherHangPoint(string hanger, string newhh, string newcc)
        {
            if (mModel != null)
            {
                // The follow type is always NONE here; callers cannot choose another.
                mModel.ChangeAttacherHangPoint(hanger, newhh, newcc, ATTACH_FOLLOW_TYPE.NONE);
            }
        }

        public override Transform GetTransform(string name)
        {
            // Nothing is returned until the resource status is OK, even if a model exists.
            if (ResStatus != BelraVex.ResStatus.OK)
            {
                return null;
            }
            // With a model, an empty name gives the model's root transform and any other name a
            // skeleton lookup; base.GetTransform is used only when there is no model, so a bone
            // missing from the skeleton does not fall back to the base lookup.
            if (string.IsNullOrEmpty(name) && mModel != null)
            {
                return mModel.ModelTransform;
            }
            if (mModel != null)
            {
                return mModel.GetSkeletonTransform(name);
            }
            return base.GetTransform(name);
        }

        /// <summary>
        /// 获得指定名字节点的变换
        /// </summary>
        public Transform GetModelTransform(string name)
        {
            if (mModel == null)
            {
                return null;
            }
            if (string.IsNullOrEmpty(name))
            {
                return mModel.ModelTransform;
            }
            return mModel.GetSkeletonTransform(name);
        }

        public Transform GetNearestBJHangPoint(Vector3 curPos)
        {
            if (mModel == null)
            {
                // Without a model the actor's own transform is returned, so the result is never
                // null on that path.
                return transform;
            }
            return mModel.GetNearestBJHangPoint(curPos);
        }

        public override void SetRenderLayer(int layer, string excepthang = "")
        {
            // The same layer and excepted hanger go first to the entity and then to the model.
            base.SetRenderLayer(layer, excepthang);
            if (mModel != null)
            {
                mModel.SetRenderLayer(layer, excepthang);
            }
        }
        /// <summary>
        /// 在角色该表的时候需要重计算角色的信息
        /// </summary>
        protected override void UpdateModelAABB()
        {
            // The base box is computed first; the model may then overwrite mAABB through ref, and
            // SetAABB is called only when the model reports a box. Otherwise the base result
            // stays.
            base.UpdateModelAABB();

            if (mModel != null && mModel.GetModelAABB(ref mAABB))
            {
                SetAABB();
            }
        }

        internal override Vector3 GetEntityScale()
        {
            // Entity scale times model scale, for example (1,1,1) * 1.5 gives (1.5,1.5,1.5).
            return mScale * ModelScale;
        }

        internal override List<Renderer> GetActiveRenderer()
        {
            // When a model exists its renderers replace the base list instead of being added to
            // it.
            if (mModel != null)
                return mModel.GetActiveRenderer();

            return base.GetActiveRenderer();
        }

        public bool SetDynCovTransform(Matrix4x4 mat, uint id)
        {
            // Returns whether the model had dynamic collision to receive the matrix; the id goes
            // to it unchanged.
            if (Model != null && Model.ModelDynCov != null)
            {
                Model.ModelDynCov.SetTransform(mat, id);
                return true;
            }
            return false;
        }

        public UEDynCollideData GetCollide()
        {
            if (Model != null && Model.ModelDynCov != null)
            {
                // This is the collision data IntersectRayForConvex traces against; null when the
                // model or its dynamic collision is missing.
                return Model.ModelDynCov.GetCollide();
            }
            return null;
        }

        /// <summary>
        /// 动态隐藏武器
        /// </summary>
        public void SetHideWeapon(bool hideWeapon)
        {
            if (this.Model != null)
            {
                // Does nothing without a model, so a hide request made before loading is not kept.
                Model.SetIsHideWeapon(hideWeapon);
            }
        }


        internal override void OnDestroy()
        {
            base.OnDestroy();
            // Removes the registration that Update makes while the actor is close and shadowed.
            UEShadowManager.GetInstance().RemoveShadowCaster(this);
        }
        UEEntityAnimationComponent mAnimComp;
        bool mCanDetour;

        /// <summary>
        /// Assigned only by LoadModel; null until a model path has been loaded.
        /// </summary>
        private UEModel mModel;

        protected string mModelPath = string.Empty;
     
        /// <summary>
        /// Bit per UEMODEL_TYPE value; 0 means no type is skipped.
        /// </summary>
        protected int mModelSkipFlag;

        protected int mMotionAilityFlags;
        private bool mHasShadow;

         /// <summary>
         /// Rewritten on every Update, so the getter reflects the latest frame.
         /// </summary>
         private float mSqrDistToCamera;
        public float SqrDistToCamera
        {
            get { return mSqrDistToCamera; }
            protected set
            {
                mSqrDistToCamera = value;
            }
        }

        /// <summary>
        /// Checked in Update together with Visible and camera distance before the actor is added as
        /// a shadow caster.
        /// </summary>
        public bool HasShadow
        {
            get { return mHasShadow; }
            set { mHasShadow = value; }
        }
    }
    /// <summary>
    /// 角色调试信息
    /// </summary>
    public class UEEntityDebugParam
    {
        /// <summary>
        /// Static, so one value applies to every entity at once.
        /// </summary>
        public static bool msDebugAABBBox = false;

    }


    /// <summary>
	/// 角色的异步操作消息提示参数
    /// </summary>
	public struct UEEntityMessageParam
	{
		public UEEntityMessageParam(UEMODEL_TYPE type = UEMODEL_TYPE.NONE)
		{
			// The defaults leave Path null but HangerName empty, so code reading them must check
			// each in its own way.
			LoadType = type;
			Path = null;
			IsAllLoaded = false;
			HangerName = string.Empty;
			LoadSuccess = false;
		}
		//异步操作的类型
		public UEMODEL_TYPE LoadType;
        public string Path;
		public bool IsAllLoaded;
		public string HangerName;
		public bool LoadSuccess;
	}
	/// <summary>
	/// 异步操作中的回调功能，可获得该操作的完成或者进度功能
	/// </summary>
	public class UEEntityCallBackData
	{
		public System.Action <UEEntityMessageParam>					 CallBack;
		public UEEntityMessageParam Param;

		public UEEntityCallBackData()
		{
		}

		public void BoardCast()
		{
			if (null != CallBack)
			{
				// The callback receives a copy of Param, since the parameter is a struct.
				CallBack(Param);
				// Cleared after firing, so a second BoardCast does nothing until a new CallBack is
				// assigned.
				CallBack = null;
			}
		}
	}
}
