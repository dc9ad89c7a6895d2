/*
 * Skill hit events for scene objects. UEScnSkillAffectedObjParam carries the hit center, radius
 * and power, and UEScnSkillAffectedObjEventSender passes it to the handler stored in its static
 * delegate. The MonoBehaviour base gives affected objects empty hooks to override.
 */
using UnityEngine;
using BelraVex;

/// <summary>
/// Player skill affected obj base.
/// </summary>
public class UEScnSkillAffectedObjBase : MonoBehaviour
{
    // Use this for initialization
    public virtual void Start ()
    {
	
    }

    public virtual void OnEvent(UEScnSkillAffectedObjParam param)
    {
    }

    public virtual void OnDestroy()
    {
    }

    public virtual Material GetMaterial()
    {
        return null;
    }
}

namespace BelraVex
{
    public class UEScnSkillAffectedObjParam
    {
        public float effectRadius;
        public float power;
        public Vector3 centerPos;

        public UEScnSkillAffectedObjParam(float _effectRadius, float _power, Vector3 _centerPos)
        {
            this.effectRadius = _effectRadius;
            this.power = _power;
            this.centerPos = _centerPos;
        }
    }

    public class UEScnSkillAffectedObjEventSender
    {
        public static ScnSkillAffectedEvent eventSender;

        public static void OnEvent(UEScnSkillAffectedObjParam eventParam)
        {
            // Nothing happens when no handler is assigned.
            if (eventSender != null)
                eventSender(eventParam);
        }
    }
}
