/*
 * Debug overlay that samples game statistics and draws them with Unity's immediate-mode GUI.
 * Update refreshes one UEStatistic snapshot through CollectStatInfo at most every 0.5 s of real
 * time. CollectStatInfo walks the player, NPC and matter dictionaries and reads the sub object
 * count. OnGUI only reads that snapshot. Drawing moves the static cursor UEProfiler.mCurDispPosX
 * and mCurDispPosY down after each block and right for each new column, giving three columns.
 */
using System.Collections.Generic;
using UnityEngine;
using BelraVex;

public class UEStatProfiler : UEProfilerBase
{
    /// <summary>
    /// One snapshot of counts and display text; each name string gets one line appended per object,
    /// in the form name_ID.
    /// </summary>
    public class UEStatistic
    {
        /// <summary>
        /// Resident memory as reported by the platform; OnGUI divides it by 1024 * 1024 to show MB.
        /// </summary>
        public ulong ResidentMemory;

        /// <summary>
        /// The not-loaded counts only include players that should have the part, e.g. a player that
        /// has a skin whose skin resource is not ready.
        /// </summary>
        public int NumPlayer;
        public int NumNoSkinPlayer;
        public int NumNoWeaponPlayer;
        public int NumNoWingPlayer;
        public int NumNoMountPlayer;

        public int NumNPC;
        public int NumNoSkinNPC;

        public int NumMatter;

        public int NumSubObj;

        public int NumEnablePlayer;
        public int NumUnablePlayer;
        public string EnablePlayerNameStr;
        public string UnablePlayerNameStr;

        public int NumEnableNpc;
        public int NumUnableNpc;
        public string EnableNpcNameStr;
        public string UnableNpcNameStr;

        public int NumEnableMatter;
        public int NumUnableMatter;
        public string EnableMatterNameStr;
        public string UnableMatterNameStr;

        /// <summary>
        /// Clears every field before each collection, because CollectStatInfo increments the
        /// counters and appends to the strings.
        /// </summary>
        public void Reset()
        {
            ResidentMemory = 0;

            NumPlayer = 0;
            NumNoSkinPlayer = 0;
            NumNoWeaponPlayer = 0;
            NumNoWingPlayer = 0;
            NumNoMountPlayer = 0;

            NumNPC = 0;
            NumNoSkinNPC = 0;

            NumMatter = 0;

            NumSubObj = 0;

            NumEnablePlayer = 0;
            NumUnablePlayer = 0;
            EnablePlayerNameStr = string.Empty;
            UnablePlayerNameStr = string.Empty;

            NumEnableNpc = 0;
            NumUnableNpc = 0;
            EnableNpcNameStr = string.Empty;
            UnableNpcNameStr = string.Empty;

            NumEnableMatter = 0;
            NumUnableMatter = 0;
            EnableMatterNameStr = string.Empty;
            UnableMatterNameStr = string.Empty;
        }
    }
    private UEStatistic mStatInfo = new UEStatistic();
    /// <summary>
    /// Real time of the last collection; realtimeSinceStartup keeps the interval independent of
    /// Time.timeScale.
    /// </summary>
    private float mLastTimeRec;
    /// <summary>
    /// Seconds between collections.
    /// </summary>
    private float mUpdateInterval = 0.5f;

    public UEStatProfiler()
    {
        mLastTimeRec = Time.realtimeSinceStartup;
    }

    public override void Update()
    {
        // Example: a collection at 10.0 s is followed by the first Update later than 10.5 s; the
        // strict comparison skips an Update landing exactly on 10.5.
        if (Time.realtimeSinceStartup > mLastTimeRec + mUpdateInterval)
        {
            mLastTimeRec = Time.realtimeSinceStartup;
            CollectStatInfo();
        }
    }

    private void CollectStatInfo()
    {
        // Reset first, so a missing manager leaves its counts at zero instead of the previous
        // sample's values.
        mStatInfo.Reset();
        mStatInfo.ResidentMemory = UEPlatform.UEPlatformUtil.Get().GetCurResidentMemory();

        UEPlayerMan pPlayerMan = UEGlobal.GetPlayerMan();
        if (pPlayerMan != null)
        {
            Dictionary<long, UEElsePlayer> pPlayerDict = pPlayerMan.GetPlayerDict();
            Dictionary<long, UEElsePlayer>.Enumerator iter = pPlayerDict.GetEnumerator();
            // The total includes null entries, which the loop skips, so enabled plus unabled
            // players can be lower than NumPlayer.
            mStatInfo.NumPlayer = pPlayerDict.Count;
            UEElsePlayer pPlayer = null;
            while (iter.MoveNext())
            {
                var item = iter.Current;
                pPlayer = item.Value;
                if (pPlayer == null) continue;
                // Each missing part is counted on its own, so one player can add to several of
                // these counts.
                if (pPlayer.TestCheckHaveSkin() && !pPlayer.IsResReady(UEMODEL_TYPE.SKIN))
                {
                    ++mStatInfo.NumNoSkinPlayer;
                }
                if (pPlayer.TestCheckHaveWeapon() && !pPlayer.IsResReady(UEMODEL_TYPE.ATTACH))
                {
                    ++mStatInfo.NumNoWeaponPlayer;
                }
                if (pPlayer.TestCheckHaveMount() && pPlayer.MountEntity == null)
                {
                    ++mStatInfo.NumNoMountPlayer;
                }
                // A nonzero WingID means the player has a wing; it counts as not loaded while
                // WingEntity is null.
                if (pPlayer.WingID != 0 && pPlayer.WingEntity == null)
                {
                    ++mStatInfo.NumNoWingPlayer;
                }
                // Visible decides the list; every non-null player lands in exactly one of the two.
                if (pPlayer.Visible)
                {
                    ++mStatInfo.NumEnablePlayer;
                    mStatInfo.EnablePlayerNameStr += pPlayer.Name + "_" + pPlayer.CID + "\n";
                }
                else
                {
                    ++mStatInfo.NumUnablePlayer;
                    mStatInfo.UnablePlayerNameStr += pPlayer.Name + "_" + pPlayer.CID + "\n";
                }
            }
        }
        UENPCMan npcMan = UEGlobal.GetNPCMan();
        if (npcMan != null)
        {
            Dictionary<long, UENPC> npcDict = npcMan.GetNpcDict();
            Dictionary<long, UENPC>.Enumerator iter = npcDict.GetEnumerator();
            mStatInfo.NumNPC = npcDict.Count;
            mStatInfo.NumNoSkinNPC = 0;
            UENPC pNPC = null;
            while (iter.MoveNext())
            {
                var item = iter.Current;
                pNPC = item.Value;
                if (pNPC == null) continue;
                // An NPC counts as missing its skin whenever the skin resource is not ready, with
                // no check that it has a skin.
                if (!pNPC.IsResReady(UEMODEL_TYPE.SKIN))
                {
                    ++mStatInfo.NumNoSkinNPC;
                }
                if (pNPC.Visible)
                {
                    ++mStatInfo.NumEnableNpc;
                    // NPC lines carry name, TID and NID joined by underscores; matters below use
                    // the same form with TID and MID.
                    mStatInfo.EnableNpcNameStr += pNPC.Name + "_" + pNPC.TID + "_" + pNPC.NID + "\n";
                }
                else
                {
                    ++mStatInfo.NumUnableNpc;
                    mStatInfo.UnableNpcNameStr += pNPC.Name + "_" + pNPC.TID + "_" + pNPC.NID + "\n";
                }
            }
        }

        UEMatterMan matterMan = UEGlobal.GetMatterMan();
        if (matterMan != null)
        {
            Dictionary<long, UEMatter> matterDict = matterMan.GetMatterDict();
            // As with players, null matters still count in this total but in neither visible list.
            mStatInfo.NumMatter = matterDict.Count;
            Dictionary<long, UEMatter>.Enumerator iter = matterDict.GetEnumerator();
            UEMatter pMatter = null;
            while (iter.MoveNext())
            {
                var item = iter.Current;
                pMatter = item.Value;
                if (pMatter == null) continue;

                if (pMatter.Visible)
                {
                    mStatInfo.NumEnableMatter++;
                    mStatInfo.EnableMatterNameStr += pMatter.GetMatterName() + "_" + pMatter.TID + "_" + pMatter.MID + "\n";
                }
                else
                {
                    mStatInfo.NumUnableMatter++;
                    mStatInfo.UnableMatterNameStr += pMatter.GetMatterName() + "_" + pMatter.TID + "_" + pMatter.MID + "\n";
                }
            }
        }
        // Only the number of sub objects is kept; a missing manager gives 0.
        UESubObjMan subObjMan = UEGlobal.GetSubObjMan();
        mStatInfo.NumSubObj = subObjMan == null ? 0 : subObjMan.GetSubObjDict().Count;
    }

    public override void OnGUI()
    {
        // Each label is line line-heights tall, and the cursor then moves down line + 1 heights,
        // leaving one empty line between blocks.
        int line = 0;
        // The style is built on every OnGUI call, and its text color is set again before each
        // block.
        GUIStyle pStyle = new GUIStyle();
        pStyle.fontSize = UEProfiler.GetFontSize();
        pStyle.alignment = TextAnchor.UpperLeft;
        {
            pStyle.normal.textColor = Color.yellow;
            // Example: 524288000 bytes / 1048576 prints MEMORY: 500.00MB, with f2 giving two
            // decimals.
            float memFactor = 1024 * 1024;
            string content = "FPS: " + BelraVexRoot.RealTime.FPS.ToString("f2") + "\n";
            content += "MEMORY: " + (mStatInfo.ResidentMemory / memFactor).ToString("f2") + "MB\n";
            // Two text lines: FPS and memory.
            line = 2;
            GUI.Label(new Rect(UEProfiler.mCurDispPosX, UEProfiler.mCurDispPosY,
                UEProfiler.GetDispColumWidth(), UEProfiler.GetDispLineHeight() * line), content, pStyle);
            UEProfiler.mCurDispPosY += UEProfiler.GetDispLineHeight() * (line + 1);
        }

        {
            pStyle.normal.textColor = Color.green;
            // host player
            // move speed
            string content = "HostSpeed: " + (UEGlobal.GetHostPlayer() == null ? 0 : UEGlobal.GetHostPlayer().GetMoveSpeed()) + "\n";
            // The speed shows 0 when there is no host player.
            line = 1;
            GUI.Label(new Rect(UEProfiler.mCurDispPosX, UEProfiler.mCurDispPosY,
                UEProfiler.GetDispColumWidth(), UEProfiler.GetDispLineHeight() * line), content, pStyle);
            UEProfiler.mCurDispPosY += UEProfiler.GetDispLineHeight() * (line + 1);
        }

        {
            pStyle.normal.textColor = Color.blue;
            // object number
            string content = "Object Number:\n";
            content += "PlayerNum: " + mStatInfo.NumPlayer + "\n";
            content += "NoLoadSkinNum: " + mStatInfo.NumNoSkinPlayer + "\n";
            content += "NoLoadWeaponNum: " + mStatInfo.NumNoWeaponPlayer + "\n";
            content += "NoLoadMountNum: " + mStatInfo.NumNoMountPlayer + "\n";
            content += "NoLoadWingNum: " + mStatInfo.NumNoWingPlayer + "\n";
            content += "NPCNum: " + mStatInfo.NumNPC + "\n";
            content += "NoLoadSkinNum: " + mStatInfo.NumNoSkinNPC + "\n";
            content += "MatterNum: " + mStatInfo.NumMatter + "\n";
            content += "SubObjNum: " + mStatInfo.NumSubObj + "\n";
            // Ten lines: the header plus nine counts.
            line = 10;
            GUI.Label(new Rect(UEProfiler.mCurDispPosX, UEProfiler.mCurDispPosY,
                UEProfiler.GetDispColumWidth(), UEProfiler.GetDispLineHeight() * line), content, pStyle);
            UEProfiler.mCurDispPosY += UEProfiler.GetDispLineHeight() * (line + 1);

            // Example: 3 visible matters give line = 4, the header plus one name each, and the
            // cursor moves down 5 line heights.
            line = mStatInfo.NumEnableMatter + 1;
            pStyle.normal.textColor = Color.red;
            content = "enable Matter:" + mStatInfo.NumEnableMatter + "\n";
            content += mStatInfo.EnableMatterNameStr;
            GUI.Label(new Rect(UEProfiler.mCurDispPosX, UEProfiler.mCurDispPosY,
                UEProfiler.GetDispColumWidth(), UEProfiler.GetDispLineHeight() * line), content, pStyle);
            UEProfiler.mCurDispPosY += UEProfiler.GetDispLineHeight() * (line + 1);

            line = mStatInfo.NumUnableMatter + 1;
            pStyle.normal.textColor = Color.gray;
            content = "unable Matter:" + mStatInfo.NumUnableMatter + "\n";
            content += mStatInfo.UnableMatterNameStr;
            GUI.Label(new Rect(UEProfiler.mCurDispPosX, UEProfiler.mCurDispPosY,
                UEProfiler.GetDispColumWidth(), UEProfiler.GetDispLineHeight() * line), content, pStyle);
            UEProfiler.mCurDispPosY += UEProfiler.GetDispLineHeight() * (line + 1);

            // The second column starts at the top and holds the player lists.
            UEProfiler.mCurDispPosX += UEProfiler.GetDispColumWidth();
            UEProfiler.mCurDispPosY = 0;
            content = "enable PlayerNum: " + mStatInfo.NumEnablePlayer + "\n";
            pStyle.normal.textColor = Color.yellow;
            line = mStatInfo.NumEnablePlayer + 1;
            content += mStatInfo.EnablePlayerNameStr;
            GUI.Label(new Rect(UEProfiler.mCurDispPosX, UEProfiler.mCurDispPosY,
                UEProfiler.GetDispColumWidth(), UEProfiler.GetDispLineHeight() * line), content, pStyle);
            UEProfiler.mCurDispPosY += UEProfiler.GetDispLineHeight() * (line + 1);

            content = "unable PlayerNum: " + mStatInfo.NumUnablePlayer + "\n";
            pStyle.normal.textColor = Color.gray;
            line = mStatInfo.NumUnablePlayer + 1;
            content += mStatInfo.UnablePlayerNameStr;
            GUI.Label(new Rect(UEProfiler.mCurDispPosX, UEProfiler.mCurDispPosY,
                UEProfiler.GetDispColumWidth(), UEProfiler.GetDispLineHeight() * line), content, pStyle);
            UEProfiler.mCurDispPosY += UEProfiler.GetDispLineHeight() * (line + 1);

            // Third column for the NPC lists. After OnGUI the cursor stays two columns to the
            // right, below the last NPC block.
            UEProfiler.mCurDispPosX += UEProfiler.GetDispColumWidth();
            UEProfiler.mCurDispPosY = 0;
            content = "enable NPCNum: " + mStatInfo.NumEnableNpc + "\n";
            pStyle.normal.textColor = Color.blue;
            line = mStatInfo.NumEnableNpc + 1;
            content += mStatInfo.EnableNpcNameStr;
            GUI.Label(new Rect(UEProfiler.mCurDispPosX, UEProfiler.mCurDispPosY,
                UEProfiler.GetDispColumWidth(), UEProfiler.GetDispLineHeight() * line), content, pStyle);
            UEProfiler.mCurDispPosY += UEProfiler.GetDispLineHeight() * (line + 1);

            content = "unable NPCNum: " + mStatInfo.NumUnableNpc + "\n";
            pStyle.normal.textColor = Color.gray;
            line = mStatInfo.NumUnableNpc + 1;
            content += mStatInfo.UnableNpcNameStr;
            GUI.Label(new Rect(UEProfiler.mCurDispPosX, UEProfiler.mCurDispPosY,
                UEProfiler.GetDispColumWidth(), UEProfiler.GetDispLineHeight() * line), content, pStyle);
            UEProfiler.mCurDispPosY += UEProfiler.GetDispLineHeight() * (line + 1);
        }
    }
}
