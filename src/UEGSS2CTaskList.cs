/*
 * Carries a task snapshot: three length-prefixed lists (task records, uint achievement ids, bounty
 * finish states), then one FinishedTaskList and one TaskFinishCounterInfo. The list fields are
 * List<T>, whose Count supplies each prefix. Every nested type serializes its own fields, and both
 * body methods call them in the same fixed order, so the wire layout is the concatenation of those
 * calls. Reading always replaces all five fields with new objects, and the two trailing records
 * are written as default instances when null.
 */
using System.Collections.Generic;
using LANRAREL.Common;

public class UEGSS2CTaskList : UEGSCmd
{
    /// <summary>
    /// One bounty entry as three uints: taskID, quality, subTargetIndex.
    /// </summary>
    public class BountyFinishState
    {
        public uint taskID;
        public uint quality;
        public uint subTargetIndex;

        public void Marshal(OctetsStreamLE os)
        {
            os.marshal(taskID);
            os.marshal(quality);
            os.marshal(subTargetIndex);
        }

        public void UnMarshal(OctetsStreamLE os)
        {
            taskID = os.unmarshal_uint();
            quality = os.unmarshal_uint();
            subTargetIndex = os.unmarshal_uint();
        }
    }

    /// <summary>
    /// A uint taskCount followed by a length-prefixed byte array; the two are sent independently
    /// and never compared.
    /// </summary>
    public class FinishedTaskList
    {
        public uint taskCount;
        public byte[] arrBitset;

        public void Marshal(OctetsStreamLE os)
        {
            os.marshal(taskCount);
            // A null arrBitset writes 0 and reads back as a zero-length array, not null.
            os.compact_uint32(arrBitset == null ? 0u : (uint)arrBitset.Length);
            for (int i = 0; arrBitset != null && i < arrBitset.Length; i++)
            {
                os.marshal(arrBitset[i]);
            }
        }

        public void UnMarshal(OctetsStreamLE os)
        {
            taskCount = os.unmarshal_uint();
            int narrBitset = (int)os.uncompact_uint32();
            arrBitset = new byte[narrBitset];
            for (int i = 0; i < narrBitset; i++)
            {
                arrBitset[i] = os.unmarshal_byte();
            }
        }
    }

    /// <summary>
    /// Holds an int count and a length-prefixed array of DataList groups, each group five uints.
    /// </summary>
    public class TaskFinishCounterInfo
    {
        /// <summary>
        /// The field order is groupID, updateTime, timeStampComplete, finishCount,
        /// timeStampDeliver; all five are uint, so reader and writer must use uint calls
        /// throughout.
        /// </summary>
        public class DataList
        {
            public uint groupID;
            public uint updateTime;
            public uint timeStampComplete;
            public uint finishCount;
            public uint timeStampDeliver;

            public void Marshal(OctetsStreamLE os)
            {
                os.marshal(groupID);
                os.marshal(updateTime);
                os.marshal(timeStampComplete);
                os.marshal(finishCount);
                os.marshal(timeStampDeliver);
            }

            public void UnMarshal(OctetsStreamLE os)
            {
                groupID = os.unmarshal_uint();
                updateTime = os.unmarshal_uint();
                timeStampComplete = os.unmarshal_uint();
                finishCount = os.unmarshal_uint();
                timeStampDeliver = os.unmarshal_uint();
            }
        }

        /// <summary>
        /// count is separate from dataList.Length on the wire, and UnMarshal sizes dataList from
        /// the prefix, not from count.
        /// </summary>
        public int count;
        public UEGSS2CTaskList.TaskFinishCounterInfo.DataList[] dataList;

        public void Marshal(OctetsStreamLE os)
        {
            os.marshal(count);
            os.compact_uint32(dataList == null ? 0u : (uint)dataList.Length);
            for (int i = 0; dataList != null && i < dataList.Length; i++)
            {
                (dataList[i] != null ? dataList[i] : new UEGSS2CTaskList.TaskFinishCounterInfo.DataList()).Marshal(os);
            }
        }

        public void UnMarshal(OctetsStreamLE os)
        {
            count = os.unmarshal_int();
            int ndataList = (int)os.uncompact_uint32();
            dataList = new UEGSS2CTaskList.TaskFinishCounterInfo.DataList[ndataList];
            for (int i = 0; i < ndataList; i++)
            {
                dataList[i] = new UEGSS2CTaskList.TaskFinishCounterInfo.DataList();
                dataList[i].UnMarshal(os);
            }
        }
    }

    public List<InfoTask> _taskList;
    public List<uint> _achievementList;
    public List<UEGSS2CTaskList.BountyFinishState> _bountyFinishState;
    public UEGSS2CTaskList.FinishedTaskList _finishedTaskList;
    public UEGSS2CTaskList.TaskFinishCounterInfo _taskFinishCounterInfo;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        // For a list of 2 tasks, this writes prefix 2 then each InfoTask in order; null entries go
        // out as default InfoTask instances.
        os.compact_uint32(_taskList == null ? 0u : (uint)_taskList.Count);
        for (int i = 0; _taskList != null && i < _taskList.Count; i++)
        {
            (_taskList[i] != null ? _taskList[i] : new InfoTask()).Marshal(os);
        }
        // Achievement ids go out as bare uints with no per-item wrapper.
        os.compact_uint32(_achievementList == null ? 0u : (uint)_achievementList.Count);
        for (int i = 0; _achievementList != null && i < _achievementList.Count; i++)
        {
            os.marshal(_achievementList[i]);
        }
        // Bounty states use their own Marshal; null entries are written as default
        // BountyFinishState values.
        os.compact_uint32(_bountyFinishState == null ? 0u : (uint)_bountyFinishState.Count);
        for (int i = 0; _bountyFinishState != null && i < _bountyFinishState.Count; i++)
        {
            (_bountyFinishState[i] != null ? _bountyFinishState[i] : new UEGSS2CTaskList.BountyFinishState()).Marshal(os);
        }
        (_finishedTaskList != null ? _finishedTaskList : new UEGSS2CTaskList.FinishedTaskList()).Marshal(os);
        (_taskFinishCounterInfo != null ? _taskFinishCounterInfo : new UEGSS2CTaskList.TaskFinishCounterInfo()).Marshal(os);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        int n_taskList = (int)os.uncompact_uint32();
        // The prefix is also passed as the list's initial capacity; a prefix above int.MaxValue
        // casts to a negative int, and the List constructor throws.
        _taskList = new List<InfoTask>(n_taskList);
        for (int i = 0; i < n_taskList; i++)
        {
            // The default value is overwritten on the next line before use.
            InfoTask ei = default(InfoTask);
            ei = new InfoTask();
            ei.UnMarshal(os);
            _taskList.Add(ei);
        }
        int n_achievementList = (int)os.uncompact_uint32();
        _achievementList = new List<uint>(n_achievementList);
        for (int i = 0; i < n_achievementList; i++)
        {
            uint ei = default(uint);
            ei = os.unmarshal_uint();
            _achievementList.Add(ei);
        }
        int n_bountyFinishState = (int)os.uncompact_uint32();
        _bountyFinishState = new List<UEGSS2CTaskList.BountyFinishState>(n_bountyFinishState);
        for (int i = 0; i < n_bountyFinishState; i++)
        {
            UEGSS2CTaskList.BountyFinishState ei = default(UEGSS2CTaskList.BountyFinishState);
            ei = new UEGSS2CTaskList.BountyFinishState();
            ei.UnMarshal(os);
            _bountyFinishState.Add(ei);
        }
        // Both trailing records are read unconditionally, so the sender must always write both,
        // which MarshalBody does by substituting defaults for null.
        _finishedTaskList = new UEGSS2CTaskList.FinishedTaskList();
        _finishedTaskList.UnMarshal(os);
        _taskFinishCounterInfo = new UEGSS2CTaskList.TaskFinishCounterInfo();
        _taskFinishCounterInfo.UnMarshal(os);
    }
}
