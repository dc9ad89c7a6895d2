// Stands in for the game server's world: the lattice nodes and cultivations a role keeps across
// logins, sent on entering.
using System.Collections.Generic;

public partial class GSWorld
{
    // The unlocked lattice nodes ("lattice.HORCRUX.NODE" holds 1 plus the power-up level) and their
    // edges' colours.
    private void SendLatticeInfo()
    {
        List<UEGSS2CHorcruxLatticeInfo.NodeInfo> nodes = new List<UEGSS2CHorcruxLatticeInfo.NodeInfo>();
        foreach (KeyValuePair<string, int> v in mRole.vars)
        {
            string[] key = v.Key.Split('.');
            if (key.Length == 3 && key[0] == "lattice" && v.Value > 0)
            {
                UEGSS2CHorcruxLatticeInfo.NodeInfo node = new UEGSS2CHorcruxLatticeInfo.NodeInfo();
                node.horcrux_id = int.Parse(key[1]);
                node.node_id = int.Parse(key[2]);
                node.power_up_level = v.Value - 1;
                for (int e = 0; e < UEHostHorcruxLattice.EDGE_NUM; e++)
                {
                    node.edge_colors[e] = Var(v.Key + ".edge" + e);
                }
                nodes.Add(node);
            }
        }
        UEGSS2CHorcruxLatticeInfo info = Make<UEGSS2CHorcruxLatticeInfo>();
        info.nodes = nodes.ToArray();
        Send(info);
    }

    // The unlocked cultivations ("growth.STORAGE.CULTIVATE" holds the stage).
    private void SendGrowthInfo()
    {
        List<UEGSS2CGeneralGrowthInfo.GrowthInfo> infos = new List<UEGSS2CGeneralGrowthInfo.GrowthInfo>();
        foreach (KeyValuePair<string, int> v in mRole.vars)
        {
            string[] key = v.Key.Split('.');
            if (key.Length == 3 && key[0] == "growth" && v.Value > 0)
            {
                UEGSS2CGeneralGrowthInfo.GrowthInfo one = new UEGSS2CGeneralGrowthInfo.GrowthInfo();
                one.lib_id = long.Parse(key[1]);
                one.pack_id = long.Parse(key[2]);
                one.level = v.Value;
                infos.Add(one);
            }
        }
        UEGSS2CGeneralGrowthInfo info = Make<UEGSS2CGeneralGrowthInfo>();
        info.infos = infos.ToArray();
        Send(info);
    }

    // What the data asks for a cultivation's step from a stage; a stage without a template asks
    // nothing.
    private bool PayCultivate(int cultivateId, int stage)
    {
        int item, num, money;
        return !mLink.Templates.CultivateStage(cultivateId, stage, out item, out num, out money) || Pay(money, item, num);
    }
}
