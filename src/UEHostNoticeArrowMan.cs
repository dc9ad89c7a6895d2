/*
 * Each Tick rebuilds a list of flat unit directions from the host toward every NPC and other
 * player that the host's interactor records mark as attacking him and that lies outside the view
 * frustum. Init binds the host, and ArrowDirs hands out the list built by the last Tick.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Arrows around the host that point at the players attacking him from outside the screen.
/// </summary>
public class UEHostNoticeArrowMan
{
    private UEHostPlayer mHost;
    private List<Vector3> mArrowDirs = new List<Vector3>();

    public List<Vector3> ArrowDirs
    {
        get { return mArrowDirs; }
    }

    public void Init(UEHostPlayer host)
    {
        mHost = host;
        mArrowDirs.Clear();
    }

    public void Tick()
    {
        // Cleared before the checks, so a tick that finds no host or interactor manager leaves no
        // old arrows.
        mArrowDirs.Clear();
        UEHostInteratorMan interators = UEGlobal.GetHostInteratorMan();
        if (mHost == null || interators == null)
            return;
        UENPCMan npcMan = UEGlobal.GetNPCMan();
        if (npcMan != null)
        {
            foreach (UENPC npc in npcMan.GetNpcDict().Values)
                AddArrowIfAttacker(interators, npc.NID, npc);
        }
        UEPlayerMan playerMan = UEGlobal.GetPlayerMan();
        if (playerMan != null)
        {
            foreach (UEElsePlayer player in playerMan.GetPlayerDict().Values)
                AddArrowIfAttacker(interators, player.CID, player);
        }
    }

    private void AddArrowIfAttacker(UEHostInteratorMan interators, long id, UEObject obj)
    {
        UEHostInterator inter = interators.GetInterator(id);
        if (inter == null || inter.InteractType != INTERACT_TYPE.ATTACK_HOST || obj.IsInViewFrustum())
            return;
        Vector3 dir = obj.GetPos() - mHost.GetPos();
        // Height is dropped so the arrow lies flat: a host at (0,0,0) and an attacker at (3,5,4)
        // give (3,0,4), normalised to (0.6,0,0.8).
        dir.y = 0;
        if (dir.sqrMagnitude > 1e-6f)
            mArrowDirs.Add(dir.normalized);
    }

    public void Release()
    {
        mHost = null;
        mArrowDirs.Clear();
    }
}
