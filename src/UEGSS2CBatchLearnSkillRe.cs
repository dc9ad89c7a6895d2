/*
 * Sends a counted list of skill ID and base level pairs and nothing else. The stream therefore
 * holds just the count, followed by two ints for each pair.
 */
using LANRAREL.Common;

public class UEGSS2CBatchLearnSkillRe : UEGSCmd
{
    public class LearnPair
    {
        public int skill_id;
        public int base_level;

        public void Marshal(OctetsStreamLE os)
        {
            os.marshal(skill_id);
            os.marshal(base_level);
        }

        public void UnMarshal(OctetsStreamLE os)
        {
            skill_id = os.unmarshal_int();
            base_level = os.unmarshal_int();
        }
    }

    public UEGSS2CBatchLearnSkillRe.LearnPair[] learn_pair;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        // A null learn_pair writes a count of zero, which the reader turns back into an empty
        // array.
        os.compact_uint32(learn_pair == null ? 0u : (uint)learn_pair.Length);
        // Null entries are replaced by a zero-filled LearnPair, so each counted slot still yields
        // two ints.
        for (int i = 0; learn_pair != null && i < learn_pair.Length; i++)
        {
            (learn_pair[i] != null ? learn_pair[i] : new UEGSS2CBatchLearnSkillRe.LearnPair()).Marshal(os);
        }
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        // The count is read as unsigned and cast to int. A value above int.MaxValue becomes
        // negative, and the array allocation below then throws.
        int nlearn_pair = (int)os.uncompact_uint32();
        learn_pair = new UEGSS2CBatchLearnSkillRe.LearnPair[nlearn_pair];
        for (int i = 0; i < nlearn_pair; i++)
        {
            learn_pair[i] = new UEGSS2CBatchLearnSkillRe.LearnPair();
            learn_pair[i].UnMarshal(os);
        }
    }
}
