using UnityEngine;

namespace BelraVex
{
    /// <summary>
    /// One effect of an attack file: shown at TriggerTime seconds on the caster or the target, at
    /// a hang point.
    /// </summary>
    public class UEAttackActionEvent
    {
        public const string DEFAULT_HANG_POINT = "default";

        public float TriggerTime { get; set; }

        public string EffectName { get; set; }

        public bool OnTarget { get; set; }

        public string HangPoint { get; set; }

        public bool Load(UEBinaryFile fs, uint version)
        {
            TriggerTime = fs.Reader.ReadSingle();
            EffectName = EditSLBinary.LoadString(fs);
            OnTarget = fs.Reader.ReadBoolean();
            HangPoint = EditSLBinary.LoadString(fs);
            return true;
        }

        /// <summary>
        /// The position of the hang point of the scene entity with that id ("default" is the
        /// entity's own position); def when there is no such entity, and then false.
        /// </summary>
        public static bool GetPositionByID(long id, ref Vector3 pos, Vector3 def, string hangpoint)
        {
            UEEntity entity = BelraVexRoot.Scene == null ? null : BelraVexRoot.Scene.GetEntityByID(id);
            if (entity == null)
            {
                pos = def;
                return false;
            }
            if (string.IsNullOrEmpty(hangpoint) || hangpoint == DEFAULT_HANG_POINT)
            {
                pos = entity.Position;
                return true;
            }
            Transform point = entity.GetBindPoint(hangpoint);
            pos = point != null ? point.position : entity.Position;
            return true;
        }
    }
}
