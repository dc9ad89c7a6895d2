namespace BelraVex
{
    /// <summary>
    /// What the host must have for a region's events to fire: a level, a buff at a level, and a
    /// task in a state; a zero id or level asks nothing.
    /// </summary>
    public class UEScnRegionEventReq
    {
        public int PlayerLevel;
        public uint BuffIDReq;
        public int BuffLvlReq;
        public uint TaskIDReq;
        public TASK_STATUS TaskStatusReq;

        public void CloneData(UEScnRegionEventReq data)
        {
            PlayerLevel = data.PlayerLevel;
            BuffIDReq = data.BuffIDReq;
            BuffLvlReq = data.BuffLvlReq;
            TaskIDReq = data.TaskIDReq;
            TaskStatusReq = data.TaskStatusReq;
        }

        public bool Load(UEBinaryFile fs, uint version)
        {
            PlayerLevel = fs.Reader.ReadInt32();
            BuffIDReq = fs.Reader.ReadUInt32();
            BuffLvlReq = fs.Reader.ReadInt32();
            TaskIDReq = fs.Reader.ReadUInt32();
            TaskStatusReq = (TASK_STATUS)fs.Reader.ReadInt32();
            return true;
        }

        public bool Save(UEBinaryFile fs)
        {
            fs.Writer.Write(PlayerLevel);
            fs.Writer.Write(BuffIDReq);
            fs.Writer.Write(BuffLvlReq);
            fs.Writer.Write(TaskIDReq);
            fs.Writer.Write((int)TaskStatusReq);
            return true;
        }
    }
}
