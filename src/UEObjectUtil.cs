using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Things done to any object: playing an action on an entity, where a target stands for a skill,
/// the see-through look of buff visuals and the damage numbers over a victim.
/// </summary>
public class UEObjectUtil
{
    /// <summary>
    /// Plays the action on entity at once, or after what it plays when queued.
    /// </summary>
    public static bool EntityPlayQueueAction(BelraVex.UEActorEntity entity, BelraVex.UEActionParam param, bool queue = false)
    {
        if (entity == null)
            return false;
        return queue ? entity.QueueAction(param) : entity.PlayAction(param);
    }

    /// <summary>
    /// The target's position as the server knows it; the host's own position for himself, and
    /// UEGlobal.INVALID_POS for no target.
    /// </summary>
    public static Vector3 GetObjPosAsSkillTarget(long idTarget)
    {
        if (idTarget <= 0)
            return UEGlobal.INVALID_POS;
        UEObject obj = UEGlobal.GetObject(idTarget);
        if (obj == null)
            return UEGlobal.INVALID_POS;
        return obj.IsHostPlayer() ? obj.GetPos() : obj.GetServerPos();
    }

    /// <summary>
    /// An object with a see-through buff visual among its states is drawn see-through; without
    /// one its material is normal again.
    /// </summary>
    public static void SetMatEffect(List<byte> states, UEObject obj)
    {
        BelraVex.UEActorEntity entity = obj == null ? null : obj.GetActiveEntity();
        if (entity == null)
            return;
        bool transparent = false;
        if (states != null)
        {
            for (int i = 0; i < states.Count && !transparent; i++)
            {
                UEBuffVisual visual = UEBuffVisualConfig.GetBuffVisualById(states[i]);
                transparent = visual != null && visual.shaderType == BuffVisualShaderType.TRANSPARENT;
            }
        }
        if (transparent)
        {
            BelraVex.TransparentOneMinusAlphaParam param = new BelraVex.TransparentOneMinusAlphaParam(entity);
            param.MatType = BelraVex.UEMaterialType.TransparentOneMinusAlpha;
            param.Continued = true;
            entity.MaterialMan.SetMaterial(param);
        }
        else
        {
            entity.MaterialMan.StopMaterial(BelraVex.UEMaterialType.TransparentOneMinusAlpha);
        }
    }

    /// <summary>
    /// Shows the damage number over the victim, as its kind of object shows it.
    /// </summary>
    public static void ShowDamageInfo(long attacker, long victim, int damage, UENetDef.GP_DAMAGE_FLAG flag)
    {
        ShowDamageInfo(attacker, victim, damage, (int)flag);
    }

    public static void ShowDamageInfo(long attacker, long victim, int damage, int flags)
    {
        UEObject obj = UEGlobal.GetObject(victim);
        UENPC npc = obj as UENPC;
        if (npc != null)
        {
            npc.Damaged(attacker, damage, (UENetDef.GP_DAMAGE_FLAG)flags);
            return;
        }
        UEPlayer player = obj as UEPlayer;
        if (player != null)
        {
            player.AddBubbleText(UEBubbleDecalList.BUBBLE_TYPE.BUBBLE_SKILL_DAMAGE, damage.ToString(), attacker);
        }
    }
}
