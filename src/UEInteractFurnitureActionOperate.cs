using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// What can be done with a piece of furniture: its hang points, each a place where a player is
/// attached and plays the point's begin, loop and end actions. isEventActive tells whether the
/// furniture's interaction event may fire now.
/// </summary>
public class UEInteractFurnitureActionOperate
{
    public class FURNITURE_HANG
    {
        public int id;
        public Transform interactTransform;
    }

    public class FURNITTURE_HANG_POINT_INTERACT : FURNITURE_HANG
    {
        // The furniture's actions (begin, loop, end) and the player's.
        public UENPCDef.NPC_ACTION beginning_operation;
        public UENPCDef.NPC_ACTION circular_operation;
        public UENPCDef.NPC_ACTION ending_operation;
        public UEPlayerDef.PLAYER_ACTION personal_beginning_operation;
        public UEPlayerDef.PLAYER_ACTION personal_circular_operation;
        public UEPlayerDef.PLAYER_ACTION personal_ending_operation;
        // 1 stops the scene's music while the loop plays.
        public int circular_sound;
        // Which way the player faces on leaving: 0 the point's right, else its left.
        public int end_face_to;
        // The player on this point, 0 when free.
        public long isUsingPlayerId;

        /// <summary>
        /// The way the player turns so that his hanger bone looks where the hang point looks.
        /// </summary>
        public Vector3 GetHangRoteDir(Transform hanger, Transform player)
        {
            if (interactTransform == null || hanger == null || player == null)
                return player == null ? Vector3.forward : player.forward;
            Vector3 dir = interactTransform.forward;
            dir.y = 0;
            return dir.sqrMagnitude > 1e-6f ? dir.normalized : player.forward;
        }
    }

    private Dictionary<int, FURNITURE_HANG> mHangs = new Dictionary<int, FURNITURE_HANG>();

    public bool isEventActive = true;

    public void AddFurnitureHang(FURNITURE_HANG hang)
    {
        mHangs[hang.id] = hang;
    }

    /// <summary>
    /// The host asks to use the first free point of the furniture.
    /// </summary>
    public bool RequestInteration()
    {
        if (!isEventActive)
            return false;
        foreach (FURNITURE_HANG hang in mHangs.Values)
        {
            FURNITTURE_HANG_POINT_INTERACT point = hang as FURNITTURE_HANG_POINT_INTERACT;
            if (point != null && point.isUsingPlayerId == 0)
            {
                RequestedHangId = point.id;
                UEC2SCmd.HomeInteraction(FurnitureId, point.id);
                return true;
            }
        }
        return false;
    }

    // The point the host last asked for, of the furniture (its mid).
    public int RequestedHangId = -1;
    public int FurnitureId;

    public FURNITURE_HANG GetFurnitureHang(int id)
    {
        FURNITURE_HANG hang;
        mHangs.TryGetValue(id, out hang);
        return hang;
    }
}
