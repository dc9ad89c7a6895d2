/*
 * Turns an entity action into an attack-effect request. When the action begins, it gathers the
 * caster, the target, both target positions, the effect level and the configured att name into a
 * UEAttackActionParam. It then hands that param to BelraVexRoot.UEAttackActionMan, which owns the
 * created action from then on. PreLoad sends the same name to the manager so the asset can be
 * fetched ahead of time. Load and Save keep a fixed field order after the base data.
 */
using UnityEngine;

namespace BelraVex
{
    /// <summary>
    /// 释放Att技能Action
    /// </summary>
    [UEDisplayName("Att文件"), UEActionTypeName(UEActionType.AttackAction)]
    public class UEActAttackAction : UEActionComponent
    {
        public const string Format_AttackActionName = "AttackActionName: ";

        public UEActAttackAction()
            : base(UEActionType.AttackAction)
        {

        }

        [UEDisplayName("att文件名"), UEEditorField(UEEditorFieldTypes.NameOfObject)]
        public string AttackActionName
        {
            get { return mAttackActionName; }
            set { mAttackActionName = value; }
        }

        [UEDisplayName("是否使用开始时目标位置")]
        public bool UsingBeginTargetPos
        {
            get { return mUsingBeginTargetPos; }
            set { mUsingBeginTargetPos = value; }
        }

        /// <summary>
        /// Returns false when the base refuses to begin or when there is no target (id 0). A
        /// hidden-effect request is not a failure, so it disables the component and returns true
        /// without creating anything.
        /// </summary>
        internal override bool BeginAction()
        {
            if (false == base.BeginAction())
            {
                return false;
            }
            UEActionParam param = EntityAct.Param;
            if (!param.showeffect)
            {
                Enable = false;
                return true;
            }
            long targetId = EntityAct.Param.targetentityid;
            if (targetId == 0)
            {
                Enable = false;
                return false;
            }
            // Both the live target position and the begin-time target position are passed on, and
            // UsingBeginTargetPos tells the receiver which one to use.
            UEAttackActionParam createParam = new UEAttackActionParam();
            createParam.HideRoleEffect = EntityAct.Param.hideroleeffect;
            createParam.EffectLv = EntityAct.Param.effectlv;
            createParam.CastEntityID = Entity.ID;
            createParam.TargetEntityID = targetId;
            createParam.AttName = AttackActionName;
            createParam.TargetPos = EntityAct.Param.targetPos;
            createParam.BeginTargetPos = EntityAct.BeginTargetPos;
            createParam.UsingBeginTargetPos = UsingBeginTargetPos;
            createParam.StayType = Entity.StayType;
            createParam.hidehiteffect = EntityAct.Param.hidehiteffect;
            UEAttackAction action = BelraVexRoot.UEAttackActionMan.AddAttackAction(createParam);
            return true;
        }
        /// <summary>
        /// Copies settings from the given component into this one. It must be a UEActAttackAction,
        /// because the as-cast yields null otherwise and the property reads throw.
        /// </summary>
        internal override bool CloneData(UEActionComponent clone)
        {
            if (!base.CloneData(clone))
            {
                return false;
            }
            AttackActionName = (clone as UEActAttackAction).AttackActionName;
            UsingBeginTargetPos = (clone as UEActAttackAction).UsingBeginTargetPos;
            return true;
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
            AttackActionName = EditSLBinary.LoadString(fs);
            // Files of version 8 and older hold no flag, so the property keeps its current value,
            // which is false on a new instance. Save writes the flag unconditionally, matching the
            // newer layout.
            if (version > 8)
            {
                UsingBeginTargetPos = fs.Reader.ReadBoolean();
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
            EditSLBinary.SaveString(fs, AttackActionName);
            fs.Writer.Write(UsingBeginTargetPos);
            return true;
        }
        /// <summary>
        /// Only the name, stay type and priority are filled in, and that is all the manager's
        /// PreLoad receives here.
        /// </summary>
        internal override void PreLoad(LOADPRIORITY priority = LOADPRIORITY.NORMAL, ASSET_STAY_TYPE staytype = ASSET_STAY_TYPE.USE_LIFE)
        {
            UEAttackActionParam param = new UEAttackActionParam();
            param.AttName = AttackActionName;
            param.StayType = staytype;
            param.Priority = priority;
            BelraVexRoot.UEAttackActionMan.PreLoad(param);
        }

        private string mAttackActionName = string.Empty;
        private bool mUsingBeginTargetPos = false;
    }
}
