// Stands in for the game server's world: a servant summoned to a place, or recalled from it.
using System.Collections.Generic;
using LANRAREL;

public partial class GSWorld
{
    // A servant the role has goes to an open summon place, leaving the place it stood in; servant 0
    // recalls the one standing there. The places that changed are told; a servant the role lacks,
    // or a place not open, is refused.
    private void ServantSummon(UEGSC2SServantSummon op)
    {
        UEGSS2CServantSummonRe re = Make<UEGSS2CServantSummonRe>();
        List<UEGSS2CServantSummonRe.SummonInfo> changed = new List<UEGSS2CServantSummonRe.SummonInfo>();
        if (op.location < 0 || op.location >= mRole.summon_places || (op.tid != 0 && !mRole.servants.Contains((int)op.tid)))
        {
            re.ret = (int)GS_ERROR.ERR_FATAL_ERR;
        }
        else
        {
            foreach (KeyValuePair<int, int> place in new List<KeyValuePair<int, int>>(mRole.summoned))
            {
                if (place.Value == op.tid && place.Key != op.location)
                {
                    mRole.summoned.Remove(place.Key);
                    changed.Add(Summoned(0, place.Key));
                }
            }
            mRole.summoned.Remove(op.location);
            if (op.tid != 0)
            {
                mRole.summoned[op.location] = (int)op.tid;
            }
            changed.Add(Summoned(op.tid, op.location));
        }
        re.count = changed.Count;
        re.summon_info = changed.ToArray();
        Send(re);
    }

    private static UEGSS2CServantSummonRe.SummonInfo Summoned(long tid, int location)
    {
        UEGSS2CServantSummonRe.SummonInfo info = new UEGSS2CServantSummonRe.SummonInfo();
        info.tid = tid;
        info.location = location;
        return info;
    }
}
