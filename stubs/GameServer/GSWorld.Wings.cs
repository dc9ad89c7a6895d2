// Stands in for the game server's world: a role's wings activated, trained, broken and quenched
// for their templates' costs. "wing.TID.N" holds attribute N's training steps, "wing.TID.qN.type"
// and "wing.TID.qN.value" quench point N.
using System.Collections.Generic;

public partial class GSWorld
{
    // The quench types that the client takes (UEHostWing.UpdateWingQuenchingPointInfo).
    private const int QUENCH_TYPES = 5;
    private const int QUENCH_VALUE_MAX = 10;

    // A rolled quench result that waits for its confirmation.
    private UEGSS2CWingQuenchRe mQuench;

    private void WingOp(UEGSC2SWingOp op)
    {
        GSTemplates.Wing conf = mLink.Templates.FindWing(op.wing_id);
        int stage;
        bool has = mRole.wings.TryGetValue(op.wing_id, out stage);
        if (conf == null)
        {
            return;
        }
        string key = "wing." + op.wing_id + ".";
        if (op.op == UEGSC2SWingOp.OP_ACTIVATE)
        {
            if (!has && mRole.level >= conf.unlockLevel && Pay(conf.activeMoney, conf.activeItem, conf.activeNum))
            {
                mRole.wings[op.wing_id] = 0;
                SendWingInfo(op.wing_id);
            }
        }
        else if (op.op == UEGSC2SWingOp.OP_TRAIN)
        {
            int attr = has && stage < WING_TRAINED ? NextWingAttr(conf, key) : -1;
            if (attr >= 0 && conf.reqItems.Length > 0 && Pay(0, conf.reqItems[0], conf.reqNums[0]))
            {
                Bump(key + attr);
                UEGSS2CWingTrain_Re re = Make<UEGSS2CWingTrain_Re>();
                re.wingID = op.wing_id;
                re.sub_level = SubLevels(key);
                Send(re);
            }
        }
        else if (op.op == UEGSC2SWingOp.OP_UPGRADE)
        {
            // All the open attributes at their most, the wing breaks through and can be worn.
            if (has && stage < WING_TRAINED && NextWingAttr(conf, key) < 0 && Pay(conf.activeMoney, conf.activeItem, conf.activeNum))
            {
                mRole.wings[op.wing_id] = WING_TRAINED;
                UEGSS2CWingUpgrade_Re re = Make<UEGSS2CWingUpgrade_Re>();
                re.bSucceed = true;
                re.wingID = op.wing_id;
                // The break's answer carries the attribute values, which the client keeps as they come.
                re.sub_level = SubLevels(key);
                for (int i = 0; i < conf.incr.Length && i < re.sub_level.Length; i++)
                {
                    re.sub_level[i] *= conf.incr[i];
                }
                Send(re);
            }
        }
        else if (op.op == UEGSC2SWingOp.OP_QUENCH)
        {
            // A trained wing's next point, or one it has, is rolled again.
            if (has && stage >= WING_TRAINED && op.point_index >= 0 && op.point_index <= QuenchPoints(key) && op.point_index < conf.quenchPoints
                && Pay(conf.quenchFee, conf.quenchItem, conf.quenchNum))
            {
                System.Random random = new System.Random();
                mQuench = Make<UEGSS2CWingQuenchRe>();
                mQuench.type = random.Next(QUENCH_TYPES);
                mQuench.value = 1 + random.Next(QUENCH_VALUE_MAX);
                mQuench.wing_tid = op.wing_id;
                mQuench.pointIndex = op.point_index;
                mQuench.success = 1;
                Send(mQuench);
            }
        }
        else if (op.op == UEGSC2SWingOp.OP_QUENCH_CONFIRM && mQuench != null && mQuench.wing_tid == op.wing_id && mQuench.pointIndex == op.point_index)
        {
            string point = key + "q" + op.point_index;
            mRole.vars[point + ".type"] = mQuench.type;
            mRole.vars[point + ".value"] = mQuench.value;
            UEGSS2CWingQuenchResultConfirmRe re = Make<UEGSS2CWingQuenchResultConfirmRe>();
            re.type = mQuench.type;
            re.value = mQuench.value;
            re.wing_tid = mQuench.wing_tid;
            re.pointIndex = mQuench.pointIndex;
            mQuench = null;
            Send(re);
        }
    }

    // The first open attribute below its most; -1 when all are at it.
    private int NextWingAttr(GSTemplates.Wing conf, string key)
    {
        for (int i = 0; i < conf.open.Length; i++)
        {
            if (conf.open[i] && conf.incr[i] * Var(key + i) < conf.max[i])
            {
                return i;
            }
        }
        return -1;
    }

    private int[] SubLevels(string key)
    {
        int[] levels = new int[WING_ATTRS];
        for (int i = 0; i < WING_ATTRS; i++)
        {
            levels[i] = Var(key + i);
        }
        return levels;
    }

    private int QuenchPoints(string key)
    {
        int n = 0;
        while (mRole.vars.ContainsKey(key + "q" + n + ".type"))
        {
            n++;
        }
        return n;
    }

    private UEGSS2CWingInfo.QuenchInfo[] QuenchInfos(string key)
    {
        List<UEGSS2CWingInfo.QuenchInfo> list = new List<UEGSS2CWingInfo.QuenchInfo>();
        for (int i = 0; i < QuenchPoints(key); i++)
        {
            UEGSS2CWingInfo.QuenchInfo q = new UEGSS2CWingInfo.QuenchInfo();
            q.type = Var(key + "q" + i + ".type");
            q.value = Var(key + "q" + i + ".value");
            list.Add(q);
        }
        return list.ToArray();
    }
}
