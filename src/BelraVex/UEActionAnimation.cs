/*
 * Plays a named animation on the owning actor when the action begins, and stops it when the
 * component is destroyed. Speed comes from the action's playSpeed when that is positive; otherwise
 * a play time is derived from AnimTime and the action's Percent. In the editor, setting Animation
 * or DynTime looks up the clip's length and loop flag through EntityAct. With DynTime on, it also
 * resizes the action's lifetime. SynchronousMotion resumes a clip part-way, based on how much of
 * AnimTime has elapsed since the trigger.
 */
using UnityEngine;

namespace BelraVex
{
    [UEDisplayName("角色动作"), UEActionTypeName(UEActionType.AnimationQueue)]
    public class UEActionAnimation : UEActionComponent
    {
        public const string Format_AnimName = "ActionAnimName: ";
        public const string Format_AnimTime = "ActionAnimTime: ";

        public UEActionAnimation()
            : base(UEActionType.AnimationQueue)
        {

        }

        [UEPropertyShow(UEPropertyShowType.ReadOnly), UEEditorField(UEEditorFieldTypes.ActionAnimation), UEDisplayName("动作名")]
        public string Animation
        {
            get
            {
                return mAnim1;
            }
            set
            {
                mAnim1 = value;
                SetAnimName();
            }
        }
        /// <summary>
        /// Exposed as text for the editor. The setter uses bool.Parse, so only "true" or "false" in
        /// any letter case are accepted, and anything else throws.
        /// </summary>
        [UEPropertyShow(UEPropertyShowType.ReadOnly), UEDisplayName("动作资源是否循环")]
        public string IsLoop
        {
            get
            {
                return mIsLoop.ToString();
            }
            set
            {
                mIsLoop = bool.Parse(value);
            }
        }
        [UEPropertyShow(UEPropertyShowType.ReadOnly), UEDisplayName("动作时间")]
        public float AnimTime
        {
            get { return mAnimTime; }
            set { mAnimTime = value; }
        }
        [UEDisplayName("是否同步动作条时间")]
        public bool DynTime
        {
            get { return mDynTime; }
            set { mDynTime = value;SetAnimName(); }
        }

        internal override bool BeginAction()
        {
            base.BeginAction();
            PlayAnim();
            return true;
        }
        /// <summary>
        /// Returns false when there is no clip, when the component has not been triggered, or when
        /// a non-looping clip has no time left.
        /// </summary>
        internal bool SynchronousMotion()
        {
            if (string.IsNullOrEmpty(Animation) || Animation == "null" || !mTriggered)
            {
                return false;
            }

            // Remaining time is AnimTime minus the time elapsed since triggering, clamped at zero.
            // With AnimTime 2, LocalTime 1.5 and TriggerTime 0.5 it is 1, so Cliptime below is
            // 0.5. With Percent 0.8 and no playSpeed, PlayTime is 0.8.
            float curClipTime = mAnimTime - (LocalTime - TriggerTime);
            if (curClipTime < 0.0f)
            {
                curClipTime = 0.0f;
            }
            if (curClipTime == 0.0f && !this.EntityAct.IsLoop)
            {
                return false;
            }

            UEAnimationParam param = new UEAnimationParam(Animation);

            // A positive playSpeed takes priority, and Percent only scales the remaining time for
            // non-looping clips.
            if (EntityAct.Param.playSpeed > 0)
            {
                param.PlaySpeed = EntityAct.Param.playSpeed;
            }
            else if (EntityAct.Percent > 0 && !this.EntityAct.IsLoop)
            {
                param.PlayTime = curClipTime * EntityAct.Percent;
            }
            if (curClipTime > 0.0f && mAnimTime > 0.0f && !this.EntityAct.IsLoop)
            {
                param.Cliptime = curClipTime / mAnimTime;
            }
            param.IsLoop = this.EntityAct.IsLoop;
            UEEntityAnimationComponent ent = Entity.GetComponent<UEEntityAnimationComponent>();
            if (ent == null)
            {
                UELogMan.LogError("cant find animcomp", LoggerFile.LF_DEFAULT);
                return false;
            }
            return ent.SynchronousMotion(param);
        }

        void PlayAnim()
        {
            // The literal string "null" is treated like an empty name and plays nothing, and
            // non-actor entities are skipped as well.
            if (!string.IsNullOrEmpty(Animation) && Animation != "null")
            {
                UEActorEntity actOe = Entity as UEActorEntity;
                if (actOe == null)
                {
                    return;
                }
                UEAnimationParam param = new UEAnimationParam(Animation);
                if (EntityAct.Param.playSpeed > 0)
                {
                    UEActionParam realParam = EntityAct.Param;
                    param.PlaySpeed = EntityAct.Param.playSpeed;
                }
                else if (EntityAct.Percent > 0)
                {
                    param.PlayTime = mAnimTime * EntityAct.Percent;
                }
                // Unlike in SynchronousMotion, the clip offset here comes straight from the action
                // parameters, not from elapsed time.
                param.Cliptime = EntityAct.Param.clipTime;
                param.IsLoop = this.EntityAct.IsLoop;
                actOe.PlayActionAnimation(param);
                Enable = true;
            }
        }
        internal override void OnDestroy()
        {
            base.OnDestroy();
            EntityAct.StopAnim(mAnim1);
        }
        internal override bool CloneData(UEActionComponent clone)
        {
            if (!base.CloneData(clone))
            {
                return false;
            }
            // Animation is assigned first because its setter may overwrite the animation time in
            // the editor. The AnimTime copy that follows then restores the source's value.
            Animation = (clone as UEActionAnimation).Animation;
            AnimTime = (clone as UEActionAnimation).AnimTime;
            return true;
        }
        internal override bool HasMissing()
        {
            // Only a null or empty name counts as missing; the string "null" is not flagged.
            return string.IsNullOrEmpty(Animation);
        }
        public override bool Load(UEBinaryFile fs, uint version)
        {
            if (fs == null || fs.Reader == null)
            {
                return false;
            }
            if (!base.Load(fs, version))
            {
                return false;
            }
            Animation = EditSLBinary.LoadString(fs);
            // Version 11 files store the time as a 32-bit integer converted by
            // UEMathUtil.ConvertToFloat. Every other version stores a float, which is what Save
            // writes.
            if (version == 11)
            {
                AnimTime = UEMathUtil.ConvertToFloat(fs.Reader.ReadInt32());
            }
            else
            {
                AnimTime = fs.Reader.ReadSingle();
            }
            return true;
        }
        public override bool Save(UEBinaryFile fs)
        {
            if (fs == null || fs.Writer == null)
            {
                return false;
            }
            if (!base.Save(fs))
            {
                return false;
            }
            EditSLBinary.SaveString(fs, Animation);
            fs.Writer.Write(AnimTime);
            return true;
        }

        /// <summary>
        /// Runs only in the editor. A looked-up length of zero or less leaves AnimTime unchanged,
        /// but the loop flag is refreshed regardless. With DynTime set, the looked-up time itself,
        /// not AnimTime, is passed to SetLifeTimeByAnimName.
        /// </summary>
        protected void SetAnimName()
        {
            if (!BelraVexRoot.IsEditor)
            {
                return;
            }
            if (string.IsNullOrEmpty(Animation) || Animation == "null")
            {
                return;
            }
            float time = EntityAct.GetAnimTimeByAnimName(Animation);
            if (time > 0.0f)
            {
                mAnimTime = time;
            }
            mIsLoop = EntityAct.IsAnimLoopOfAnimName(Animation);
            if (!mDynTime)
            {
                return;
            }
            EntityAct.SetLifeTimeByAnimName(time);
        }
        protected string mAnim1 = string.Empty;
        protected float mAnimTime = 0.0f;
        protected bool mDynTime = false;
        protected bool mIsLoop = false;

    }
}
