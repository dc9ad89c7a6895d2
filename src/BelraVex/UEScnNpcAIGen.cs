/*
 * Describes one NPC spawn entry: template, count, refresh time, faction settings, path behaviour,
 * speed, despawn time and creation type. CloneData copies every field, and Load and Save move all
 * fourteen fields through the binary stream in one fixed order. This order is: a uint TID, four
 * Int32 values, the OffsetTrn float, eight more Int32 values, and the NPCType enum written as an
 * Int32.
 */
namespace BelraVex
{
    public class UEScnNpcAIGen
    {
        public UEScnNpcAIGen()
        {
        }

        /// <summary>
        /// Plain field-by-field copy; every field is a value type, so nothing is shared with the
        /// source entry.
        /// </summary>
        public void CloneData(UEScnNpcAIGen data)
        {
            TID = data.TID;
            Num = data.Num;
            Refresh = data.Refresh;
            Aggressive = data.Aggressive;
            OffsetTrn = data.OffsetTrn;
            FacHelper = data.FacHelper;
            FacAccept = data.FacAccept;
            DefFacHelper = data.DefFacHelper;
            DefFacAccept = data.DefFacAccept;
            PathID = data.PathID;
            LoopType = data.LoopType;
            SpeedFlag = data.SpeedFlag;
            DeadTime = data.DeadTime;
            NPCType = data.NPCType;
        }
        /// <summary>
        /// Returns false only when the file or its reader is missing. A short stream is not checked
        /// here and will surface from the reader.
        /// </summary>
        public bool Load(UEBinaryFile fs, uint version)
        {
            if (fs == null || fs.Reader == null)
            {
                return false;
            }
            // TID is read as an unsigned 32-bit value to match the uint written by Save.
            TID = fs.Reader.ReadUInt32();
            Num = fs.Reader.ReadInt32();
            Refresh = fs.Reader.ReadInt32();
            Aggressive = fs.Reader.ReadInt32();
            // OffsetTrn is stored as a 4-byte float, matching Save.
            OffsetTrn = fs.Reader.ReadSingle();
            FacHelper = fs.Reader.ReadInt32();
            FacAccept = fs.Reader.ReadInt32();
            DefFacHelper = fs.Reader.ReadInt32();
            DefFacAccept = fs.Reader.ReadInt32();
            PathID = fs.Reader.ReadInt32();
            LoopType = fs.Reader.ReadInt32();
            SpeedFlag = fs.Reader.ReadInt32();
            DeadTime = fs.Reader.ReadInt32();
            // The enum is stored as its Int32 value, and any integer is accepted by the cast, even
            // one not defined in NpcCreateType.
            NPCType = (NpcCreateType)fs.Reader.ReadInt32();
            return true;
        }

        public bool Save(UEBinaryFile fs)
        {
            if (fs == null || fs.Writer == null)
            {
                return false;
            }

            // The field order here must match Load exactly, since the stream has no field tags.
            fs.Writer.Write(TID);
            fs.Writer.Write(Num);
            fs.Writer.Write(Refresh);
            fs.Writer.Write(Aggressive);
            fs.Writer.Write(OffsetTrn);
            fs.Writer.Write(FacHelper);
            fs.Writer.Write(FacAccept);
            fs.Writer.Write(DefFacHelper);
            fs.Writer.Write(DefFacAccept);
            fs.Writer.Write(PathID);
            fs.Writer.Write(LoopType);
            fs.Writer.Write(SpeedFlag);
            fs.Writer.Write(DeadTime);
            fs.Writer.Write((int)NPCType);
            return true;
        }
        /// <summary>
        /// Writes one line for each field, in Save order.
        /// </summary>
        public bool WriteLog(UETextFile file)
        {
            if (file == null)
            {
                return false;
            }

            file.WriteLine(TID.ToString() + ": " + TID);
            file.WriteLine(Num.ToString() + ": " + Num);
            file.WriteLine(Refresh.ToString() + ": " + Refresh);
            file.WriteLine(Aggressive.ToString() + ": " + Aggressive);
            file.WriteLine(OffsetTrn.ToString() + ": " + OffsetTrn);
            file.WriteLine(FacHelper.ToString() + ": " + FacHelper);
            file.WriteLine(FacAccept.ToString() + ": " + FacAccept);
            file.WriteLine(DefFacHelper.ToString() + ": " + DefFacHelper);
            file.WriteLine(DefFacAccept.ToString() + ": " + DefFacAccept);
            file.WriteLine(PathID.ToString() + ": " + PathID);
            file.WriteLine(LoopType.ToString() + ": " + LoopType);
            file.WriteLine(SpeedFlag.ToString() + ": " + SpeedFlag);
            file.WriteLine(DeadTime.ToString() + ": " + DeadTime);
            file.WriteLine(NPCType.ToString() + ": " + NPCType);
            return true;
        }

        /// <summary>
        /// Defaults give one monster from template 1.
        /// </summary>
        public uint TID = 1;
        public int Num = 1;		//生成个数，表示此参数生成1个怪物还是多个怪物，多个怪物围绕pos.
        public int Refresh;      //刷新时间，个体刷新(s)，毫秒
        public int Aggressive;		/*进攻型*/
        public float OffsetTrn;		//生成npc的方向与生成点方向的偏移
        public int FacHelper;		//生成npc的占领势力
        public int FacAccept;		//生成npc的敌对势力
        public int DefFacHelper;		// 默认生成npc的占领势力
        public int DefFacAccept;       // 默认生成npc的敌对势力
        public int PathID;     //路径的线路ID
        public int LoopType;       //=1路径循环，=0路径单向，=2不按路径前行 =3 往返，界面展示是二进制从右开始第七位，不用管路上有多少势力，保证编辑后再进编辑器没有问题（二进制第六位，暂时不用管）
        public int SpeedFlag;      //npc速度系数 100 = 1.0f，如果不填或小于0，则为默认值1
        public int DeadTime;        //死亡后多少时间消失 小于0时为不消失
        public NpcCreateType NPCType = NpcCreateType.Monster;
    }
}
