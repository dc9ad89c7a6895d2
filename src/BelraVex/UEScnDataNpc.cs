/*
 * Scene data for a server NPC, built the same way as the monster entry but with its AI generator
 * typed as Npc at construction. CloneData copies into the existing Area and AIGen instances. Load,
 * Save and WriteLog each run Area first and then AIGen.
 */
using UnityEngine;

namespace BelraVex
{
    public class UEScnDataNpc : UEScnData
    {
        public UEScnDataNpc()
            : base(ScnDataType.SDT_SERVNPC)
        {
            Area = new UEScnNpcArea();
            AIGen = new UEScnNpcAIGen();
            AIGen.NPCType = NpcCreateType.Npc;
        }

        public UEScnNpcArea Area { get; set; }

        public UEScnNpcAIGen AIGen { get; set; }

        public override void CloneData(UEScnData data)
        {
            base.CloneData(data);
            UEScnDataNpc scn = data as UEScnDataNpc;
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

            // Both area IDs are taken from this entry's ID right before writing, so the saved
            // values follow the current ID.
            Area.AreaID = ID;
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
