/*
 * Carries one task update as eight fixed sections: a TaskBase with a reason enum and a uint id,
 * then seven notification records. Every section is written and read in each message whatever the
 * reason value, so the layout never changes shape; sections that are null when sending go out as
 * default-valued instances. Each nested type serializes its own fields, and the outer methods call
 * them in the same fixed order.
 */
using LANRAREL.Common;

public class UEGSS2CTaskVARData : UEGSCmd
{
    /// <summary>
    /// Leads every message: an int-backed reason followed by a uint id.
    /// </summary>
    public class TaskBase
    {
        public UETaskDef.ServerNotification reason;
        public uint id;

        public void Marshal(OctetsStreamLE os)
        {
            // The reason enum travels as its int value; reading casts any int back, even one with
            // no named member.
            os.marshal((int)reason);
            os.marshal(id);
        }

        public void UnMarshal(OctetsStreamLE os)
        {
            reason = (UETaskDef.ServerNotification)os.unmarshal_int();
            id = os.unmarshal_uint();
        }
    }

    /// <summary>
    /// A uint curTime and a uint quality, then a nested SubTags record that is always written, as a
    /// default one if subTags is null.
    /// </summary>
    public class NotifyNewTask
    {
        public class SubTags
        {
            /// <summary>
            /// size is an int sent ahead of the tagsIndex prefix and is not compared with the array
            /// length.
            /// </summary>
            public int size;
            public uint[] tagsIndex;

            public void Marshal(OctetsStreamLE os)
            {
                os.marshal(size);
                // For a tagsIndex of 3 entries, this writes prefix 3 then three uints; null writes
                // 0 and reads back as an empty array.
                os.compact_uint32(tagsIndex == null ? 0u : (uint)tagsIndex.Length);
                for (int i = 0; tagsIndex != null && i < tagsIndex.Length; i++)
                {
                    os.marshal(tagsIndex[i]);
                }
            }

            public void UnMarshal(OctetsStreamLE os)
            {
                size = os.unmarshal_int();
                int ntagsIndex = (int)os.uncompact_uint32();
                tagsIndex = new uint[ntagsIndex];
                for (int i = 0; i < ntagsIndex; i++)
                {
                    tagsIndex[i] = os.unmarshal_uint();
                }
            }
        }

        /// <summary>
        /// curTime and quality are both uint, and SubTags follows them directly with no extra
        /// prefix of its own.
        /// </summary>
        public uint curTime;
        public uint quality;
        public UEGSS2CTaskVARData.NotifyNewTask.SubTags subTags;

        public void Marshal(OctetsStreamLE os)
        {
            os.marshal(curTime);
            os.marshal(quality);
            (subTags != null ? subTags : new UEGSS2CTaskVARData.NotifyNewTask.SubTags()).Marshal(os);
        }

        public void UnMarshal(OctetsStreamLE os)
        {
            curTime = os.unmarshal_uint();
            quality = os.unmarshal_uint();
            subTags = new UEGSS2CTaskVARData.NotifyNewTask.SubTags();
            subTags.UnMarshal(os);
        }
    }

    /// <summary>
    /// Two uints, slotID then slotNum.
    /// </summary>
    public class NotifySlotSetNum
    {
        public uint slotID;
        public uint slotNum;

        public void Marshal(OctetsStreamLE os)
        {
            os.marshal(slotID);
            os.marshal(slotNum);
        }

        public void UnMarshal(OctetsStreamLE os)
        {
            slotID = os.unmarshal_uint();
            slotNum = os.unmarshal_uint();
        }
    }

    /// <summary>
    /// One int errCode; like every section here, it is always present on the wire.
    /// </summary>
    public class NotifyTaskError
    {
        public int errCode;

        public void Marshal(OctetsStreamLE os)
        {
            os.marshal(errCode);
        }

        public void UnMarshal(OctetsStreamLE os)
        {
            errCode = os.unmarshal_int();
        }
    }

    /// <summary>
    /// One int state, with no range check on read.
    /// </summary>
    public class NotifyTaskFinished
    {
        public int state;

        public void Marshal(OctetsStreamLE os)
        {
            os.marshal(state);
        }

        public void UnMarshal(OctetsStreamLE os)
        {
            state = os.unmarshal_int();
        }
    }

    /// <summary>
    /// A single uint subTargetIdx, read back unsigned.
    /// </summary>
    public class NotifySubTargetFinished
    {
        public uint subTargetIdx;

        public void Marshal(OctetsStreamLE os)
        {
            os.marshal(subTargetIdx);
        }

        public void UnMarshal(OctetsStreamLE os)
        {
            subTargetIdx = os.unmarshal_uint();
        }
    }

    /// <summary>
    /// A single long objID; the reader must use unmarshal_long to match the width written.
    /// </summary>
    public class NotifyProtectObj
    {
        public long objID;

        public void Marshal(OctetsStreamLE os)
        {
            os.marshal(objID);
        }

        public void UnMarshal(OctetsStreamLE os)
        {
            objID = os.unmarshal_long();
        }
    }

    /// <summary>
    /// Four uints in this order: timeStampComplete, finishCount, timeStampDeliver, updateTime. This
    /// differs from the DataList record in UEGSS2CTaskList, where updateTime comes second.
    /// </summary>
    public class NotifyFinishTime
    {
        public uint timeStampComplete;
        public uint finishCount;
        public uint timeStampDeliver;
        public uint updateTime;

        public void Marshal(OctetsStreamLE os)
        {
            os.marshal(timeStampComplete);
            os.marshal(finishCount);
            os.marshal(timeStampDeliver);
            os.marshal(updateTime);
        }

        public void UnMarshal(OctetsStreamLE os)
        {
            timeStampComplete = os.unmarshal_uint();
            finishCount = os.unmarshal_uint();
            timeStampDeliver = os.unmarshal_uint();
            updateTime = os.unmarshal_uint();
        }
    }

    /// <summary>
    /// The eight section fields; UnMarshalBody replaces each with a new instance, so none is null
    /// after a read.
    /// </summary>
    public UEGSS2CTaskVARData.TaskBase taskBase;
    public UEGSS2CTaskVARData.NotifyNewTask notifyNewTask;
    public UEGSS2CTaskVARData.NotifySlotSetNum notifySlotSetNum;
    public UEGSS2CTaskVARData.NotifyTaskError notifyTaskError;
    public UEGSS2CTaskVARData.NotifyTaskFinished notifyTaskFinished;
    public UEGSS2CTaskVARData.NotifySubTargetFinished notifySubTargetFinished;
    public UEGSS2CTaskVARData.NotifyProtectObj notifyProtectObj;
    public UEGSS2CTaskVARData.NotifyFinishTime notifyFinishTime;

    /// <summary>
    /// Sends the sections in declaration order; swapping any two here without the same swap in
    /// UnMarshalBody would shift every later field.
    /// </summary>
    protected override void MarshalBody(OctetsStreamLE os)
    {
        (taskBase != null ? taskBase : new UEGSS2CTaskVARData.TaskBase()).Marshal(os);
        (notifyNewTask != null ? notifyNewTask : new UEGSS2CTaskVARData.NotifyNewTask()).Marshal(os);
        (notifySlotSetNum != null ? notifySlotSetNum : new UEGSS2CTaskVARData.NotifySlotSetNum()).Marshal(os);
        (notifyTaskError != null ? notifyTaskError : new UEGSS2CTaskVARData.NotifyTaskError()).Marshal(os);
        (notifyTaskFinished != null ? notifyTaskFinished : new UEGSS2CTaskVARData.NotifyTaskFinished()).Marshal(os);
        (notifySubTargetFinished != null ? notifySubTargetFinished : new UEGSS2CTaskVARData.NotifySubTargetFinished()).Marshal(os);
        (notifyProtectObj != null ? notifyProtectObj : new UEGSS2CTaskVARData.NotifyProtectObj()).Marshal(os);
        (notifyFinishTime != null ? notifyFinishTime : new UEGSS2CTaskVARData.NotifyFinishTime()).Marshal(os);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        taskBase = new UEGSS2CTaskVARData.TaskBase();
        taskBase.UnMarshal(os);
        notifyNewTask = new UEGSS2CTaskVARData.NotifyNewTask();
        notifyNewTask.UnMarshal(os);
        notifySlotSetNum = new UEGSS2CTaskVARData.NotifySlotSetNum();
        notifySlotSetNum.UnMarshal(os);
        notifyTaskError = new UEGSS2CTaskVARData.NotifyTaskError();
        notifyTaskError.UnMarshal(os);
        notifyTaskFinished = new UEGSS2CTaskVARData.NotifyTaskFinished();
        notifyTaskFinished.UnMarshal(os);
        notifySubTargetFinished = new UEGSS2CTaskVARData.NotifySubTargetFinished();
        notifySubTargetFinished.UnMarshal(os);
        notifyProtectObj = new UEGSS2CTaskVARData.NotifyProtectObj();
        notifyProtectObj.UnMarshal(os);
        notifyFinishTime = new UEGSS2CTaskVARData.NotifyFinishTime();
        notifyFinishTime.UnMarshal(os);
    }
}
