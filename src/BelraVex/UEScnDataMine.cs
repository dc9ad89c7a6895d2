/*
 * Scene data for a mine, which delegates to an area object and an AI generator object. CloneData
 * copies into the existing Area and AIGen instances. Load, Save and WriteLog each run Area first
 * and then AIGen.
 */
using UnityEngine;

namespace BelraVex
{
    public class UEScnDataMine : UEScnData
    {
        public UEScnDataMine()
            : base(ScnDataType.SDT_MINE)
        {
            Area = new UEScnMineArea();
            AIGen = new UEScnMineAIGen();
        }

        public UEScnMineArea Area { get; set; }

        public UEScnMineAIGen AIGen { get; set; }

        public override void CloneData(UEScnData data)
        {
            base.CloneData(data);
            UEScnDataMine scn = data as UEScnDataMine;
            if (scn != null)
            {
                Area.CloneData(scn.Area);
                AIGen.CloneData(scn.AIGen);
            }
        }

        public override bool Load(UEBinaryFile fs, uint version)
        {
            if (fs == null || fs.Reader == null) return false;
            // Rejects versions above 3; base.Load is not called here, so the data starts directly
            // with the area.
            if (version > 3u) return false;

            Area.Load(fs, version);
            AIGen.Load(fs, version);

            return true;
        }

        public override bool Save(UEBinaryFile fs)
        {
            if (fs == null || fs.Writer == null) return false;

            // The area is stamped with this entry's ID before saving, so the written export ID
            // always follows the current ID.
            Area.ExportID = (int)ID;
            Area.Save(fs);
            AIGen.Save(fs);
            return true;
        }

        public override bool WriteLog(UETextFile file)
        {
            if (!base.WriteLog(file)) return false;

            Area.WriteLog(file);
            AIGen.WriteLog(file);
            return true;
        }
    }
}
