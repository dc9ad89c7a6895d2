/*
 * Serializes a task: seven scalar fields, the finished sub-target list, NPCID, the sub-target id
 * list, the summoned list and finally the slot map. Each collection goes as a compact uint32 count
 * followed by its items. Marshal and UnMarshal must keep this order, with NPCID between the first
 * two lists. Null collections are sent as count 0 and come back as empty ones, not null.
 */
using System.Collections.Generic;
using LANRAREL.Common;

public class InfoTask
{
    public uint taskTID;
    public int taskState;
    public uint quality;
    public uint timeStampReceiveTask;
    public uint timeStampLastIO;
    public uint timeUsedOnLastIO;
    public uint timeLimit;
    public List<uint> finishedSubTargetList;
    public long NPCID;
    public List<uint> subTargetIDList;
    public List<long> summonedUniteList;
    public Dictionary<uint, uint> slotNumMap;

    public void Marshal(OctetsStreamLE os)
    {
        os.marshal(taskTID);
        os.marshal(taskState);
        os.marshal(quality);
        os.marshal(timeStampReceiveTask);
        os.marshal(timeStampLastIO);
        os.marshal(timeUsedOnLastIO);
        os.marshal(timeLimit);
        // The count uses the same null check as the loop below, so a null list writes 0 and no
        // items.
        os.compact_uint32(finishedSubTargetList == null ? 0u : (uint)finishedSubTargetList.Count);
        for (int i = 0; finishedSubTargetList != null && i < finishedSubTargetList.Count; i++)
        {
            os.marshal(finishedSubTargetList[i]);
        }
        os.marshal(NPCID);
        os.compact_uint32(subTargetIDList == null ? 0u : (uint)subTargetIDList.Count);
        for (int i = 0; subTargetIDList != null && i < subTargetIDList.Count; i++)
        {
            os.marshal(subTargetIDList[i]);
        }
        os.compact_uint32(summonedUniteList == null ? 0u : (uint)summonedUniteList.Count);
        for (int i = 0; summonedUniteList != null && i < summonedUniteList.Count; i++)
        {
            os.marshal(summonedUniteList[i]);
        }
        // The map goes as a count, then key and value pairs in the dictionary's enumeration order;
        // the reader does not depend on that order.
        os.compact_uint32(slotNumMap == null ? 0u : (uint)slotNumMap.Count);
        if (slotNumMap != null)
        {
            foreach (var i in slotNumMap)
            {
                os.marshal(i.Key);
                os.marshal(i.Value);
            }
        }
    }

    public void UnMarshal(OctetsStreamLE os)
    {
        taskTID = os.unmarshal_uint();
        taskState = os.unmarshal_int();
        quality = os.unmarshal_uint();
        timeStampReceiveTask = os.unmarshal_uint();
        timeStampLastIO = os.unmarshal_uint();
        timeUsedOnLastIO = os.unmarshal_uint();
        timeLimit = os.unmarshal_uint();
        int nfinishedSubTargetList = (int)os.uncompact_uint32();
        // The list is pre-sized from the received count, then filled one item at a time.
        finishedSubTargetList = new List<uint>(nfinishedSubTargetList);
        for (int i = 0; i < nfinishedSubTargetList; i++)
        {
            uint ei = default(uint);
            ei = os.unmarshal_uint();
            finishedSubTargetList.Add(ei);
        }
        NPCID = os.unmarshal_long();
        int nsubTargetIDList = (int)os.uncompact_uint32();
        subTargetIDList = new List<uint>(nsubTargetIDList);
        for (int i = 0; i < nsubTargetIDList; i++)
        {
            uint ei = default(uint);
            ei = os.unmarshal_uint();
            subTargetIDList.Add(ei);
        }
        int nsummonedUniteList = (int)os.uncompact_uint32();
        summonedUniteList = new List<long>(nsummonedUniteList);
        for (int i = 0; i < nsummonedUniteList; i++)
        {
            long ei = default(long);
            ei = os.unmarshal_long();
            summonedUniteList.Add(ei);
        }
        int nslotNumMap = (int)os.uncompact_uint32();
        // The map is built empty with no capacity, unlike the lists above.
        slotNumMap = new Dictionary<uint, uint>();
        for (int i = 0; i < nslotNumMap; i++)
        {
            uint ki = default(uint);
            uint vi = default(uint);
            ki = os.unmarshal_uint();
            vi = os.unmarshal_uint();
            // Indexer assignment means a repeated key in the stream overwrites the earlier value
            // instead of throwing, so the map may end with fewer entries than nslotNumMap.
            slotNumMap[ki] = vi;
        }
    }
}
