using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The horcruxes' lattices: each horcrux has a lattice of nodes (one per prop of its lattice
/// template, node id = prop index + 1), each node with four coloured edges. A node is unlocked,
/// then powered up level by level; washing gives its edges new colours. Links of the same colour
/// give the lattice's link props.
/// </summary>
public class UEHostHorcruxLattice
{
    public const int EDGE_NUM = 4;

    public enum EdgeColor
    {
        Gray = 0,
        Red,
        Yellow,
        Blue,
        Green,
        Purple,
        Count,
    }

    public enum LatticeNodeState
    {
        Locked = 0,
        Inactive,
        Unlocked,
    }

    public class NodeEdge
    {
        public int id;
        public EdgeColor color = EdgeColor.Gray;
        public bool shown;
        public bool isHidden;
        // The edge of the neighbouring node it meets; -1 when none.
        public int associate_edge_id = -1;
    }

    public class LatticeNode
    {
        public int id;
        public LatticeNodeState state = LatticeNodeState.Locked;
        public NodeEdge[] edge = new NodeEdge[EDGE_NUM];
        public int PowerUpLevel;
        public int PowerUpAttrID;
    }

    public class Lattice
    {
        public int horcruxId;
        public List<LatticeNode> _nodeList = new List<LatticeNode>();
        public List<NodeEdge> _linkList = new List<NodeEdge>();
    }

    private readonly Dictionary<int, Lattice> mLattices = new Dictionary<int, Lattice>();
    private readonly Dictionary<int, LATTICE_HORCRUX_CONFIG> mConfigs = new Dictionary<int, LATTICE_HORCRUX_CONFIG>();

    // The horcrux whose lattice was opened last; the server's answers are for it.
    public int CurHorcruxId { get; private set; }
    public UEGSS2CHorcruxLatticeInfo LastInfo { get; private set; }

    // A horcrux's lattice is the lattice config whose nodes that horcrux unlocks; it is looked up
    // once a horcrux, since the red points and cells ask for it each tick.
    public LATTICE_HORCRUX_CONFIG GetLatticeHorcruxConfig(int horcruxId)
    {
        LATTICE_HORCRUX_CONFIG found;
        if (mConfigs.TryGetValue(horcruxId, out found))
            return found;
        DataMan dataMan = UEGlobal.GetDataMan();
        if (dataMan == null)
            return null;
        foreach (DATA_BASE data in dataMan.GetDataByType(ID_SPACE.ID_SPACE_CONFIG, DATA_TYPE.DT_LATTICE_HORCRUX_CONFIG))
        {
            LATTICE_HORCRUX_CONFIG conf = data as LATTICE_HORCRUX_CONFIG;
            if (conf != null && conf.attrs != null && System.Array.Exists(conf.attrs, delegate(LATTICE_HORCRUX_CONFIG.ATTR a) { return a.unlock_horcrux_id == horcruxId; }))
            {
                found = conf;
                break;
            }
        }
        mConfigs[horcruxId] = found;
        return found;
    }

    public Lattice GetLatticeByHorcruxID(int horcruxId)
    {
        CurHorcruxId = horcruxId;
        return FindLattice(horcruxId);
    }

    // The lattice of a horcrux, built on first use; unlike GetLatticeByHorcruxID it leaves the
    // current horcrux as it is, so the checks of the red points and cells do not move it.
    private Lattice FindLattice(int horcruxId)
    {
        Lattice lattice;
        if (mLattices.TryGetValue(horcruxId, out lattice))
            return lattice;
        lattice = new Lattice();
        lattice.horcruxId = horcruxId;
        LATTICE_HORCRUX_CONFIG conf = GetLatticeHorcruxConfig(horcruxId);
        int nodes = conf == null || conf.attrs == null ? 0 : conf.attrs.Length;
        for (int n = 0; n < nodes; n++)
        {
            LatticeNode node = new LatticeNode();
            node.id = n + 1;
            node.PowerUpAttrID = conf.attrs[n].attr_id;
            node.state = n == 0 ? LatticeNodeState.Inactive : LatticeNodeState.Locked;
            for (int e = 0; e < EDGE_NUM; e++)
            {
                NodeEdge edge = new NodeEdge();
                // Edge ids count from 1, four a node: the dialog finds edge e of node id N at
                // (N - 1) * 4 + e + 1.
                edge.id = n * EDGE_NUM + e + 1;
                node.edge[e] = edge;
                lattice._linkList.Add(edge);
            }
            lattice._nodeList.Add(node);
        }
        mLattices[horcruxId] = lattice;
        return lattice;
    }

    public LatticeNode GetLatticeNodeByID(Lattice lattice, int nodeId)
    {
        return lattice == null ? null : lattice._nodeList.Find(delegate(LatticeNode n) { return n.id == nodeId; });
    }

    public NodeEdge GetNodeEdgeByID(Lattice lattice, int edgeId)
    {
        return lattice == null || edgeId < 0 ? null : lattice._linkList.Find(delegate(NodeEdge e) { return e.id == edgeId; });
    }

    public bool IsLatticeNodeUnlocked(LatticeNode node)
    {
        return node != null && node.state == LatticeNodeState.Unlocked;
    }

    public bool AllNodesUnlock(Lattice lattice)
    {
        return lattice != null && lattice._nodeList.Count > 0 && lattice._nodeList.TrueForAll(delegate(LatticeNode n) { return n.state == LatticeNodeState.Unlocked; });
    }

    /// <summary>
    /// The first node that can be unlocked next; the last node when all are unlocked.
    /// </summary>
    public int GetFirstActiveLatticeNodeID(Lattice lattice)
    {
        if (lattice == null || lattice._nodeList.Count == 0)
            return 0;
        LatticeNode node = lattice._nodeList.Find(delegate(LatticeNode n) { return n.state != LatticeNodeState.Unlocked; });
        return node == null ? lattice._nodeList[lattice._nodeList.Count - 1].id : node.id;
    }

    public int GetLinkNumByColor(Lattice lattice, EdgeColor color)
    {
        if (lattice == null || color == EdgeColor.Gray)
            return 0;
        int n = 0;
        foreach (NodeEdge e in lattice._linkList)
        {
            if (e.shown && !e.isHidden && e.color == color)
                n++;
        }
        return n;
    }

    public int GetMaxSameColorLinkNum(Lattice lattice)
    {
        int max = 0;
        for (EdgeColor c = EdgeColor.Red; c < EdgeColor.Count; c++)
            max = Mathf.Max(max, GetLinkNumByColor(lattice, c));
        return max;
    }

    public int GetTotalPowerUpLevel(Lattice lattice)
    {
        int total = 0;
        if (lattice != null)
        {
            foreach (LatticeNode n in lattice._nodeList)
                total += n.PowerUpLevel;
        }
        return total;
    }

    public int GetHorcruxStage(int horcruxId)
    {
        UEHostHorcrux horcrux = UEGlobal.GetHostHorcruxMan();
        UnlockHorInfo info = horcrux == null ? null : horcrux.GetUnlockHorInfoById(horcruxId);
        return info == null ? 0 : info.HorcruxStage;
    }

    private static bool HaveItem(int itemId, int num)
    {
        UEHostPackSet packSet = UEGlobal.GetHostPackSet();
        return num <= 0 || (packSet != null && packSet.GetItemNum((uint)itemId, true) >= num);
    }

    /// <summary>
    /// An open node that is not unlocked yet, whose horcrux is at its stage, while the host holds
    /// its unlock items (as the lattice dialog asks before it sends the unlock).
    /// </summary>
    public bool CanUnlockNode(int horcruxId, int index)
    {
        LATTICE_HORCRUX_CONFIG conf = GetLatticeHorcruxConfig(horcruxId);
        if (conf == null || conf.attrs == null || index < 0 || index >= conf.attrs.Length)
            return false;
        LatticeNode node = GetLatticeNodeByID(FindLattice(horcruxId), index + 1);
        if (node == null || node.state == LatticeNodeState.Unlocked)
            return false;
        LATTICE_HORCRUX_CONFIG.ATTR attr = conf.attrs[index];
        return attr.attr_isOpen && GetHorcruxStage(attr.unlock_horcrux_id) >= attr.unlock_horcrux_level
            && HaveItem(attr.unlock_item_id, attr.unlock_item_num);
    }

    /// <summary>
    /// An unlocked node below the top level, while the host holds the items of its next power-up.
    /// </summary>
    public bool CanUpgradeNode(int horcruxId, int index)
    {
        LATTICE_HORCRUX_CONFIG conf = GetLatticeHorcruxConfig(horcruxId);
        LatticeNode node = GetLatticeNodeByID(FindLattice(horcruxId), index + 1);
        if (conf == null || !IsLatticeNodeUnlocked(node) || node.PowerUpLevel >= GetMaxPowerUpLevel(conf))
            return false;
        int level = node.PowerUpLevel;
        if (conf.power_up_item_id == null || conf.power_up_item_num == null || level >= conf.power_up_item_id.Length || level >= conf.power_up_item_num.Length)
            return true;
        return HaveItem(conf.power_up_item_id[level], conf.power_up_item_num[level]);
    }

    public int GetMaxPowerUpLevel(LATTICE_HORCRUX_CONFIG conf)
    {
        return conf == null || conf.power_up_level == null ? 0 : conf.power_up_level.Length;
    }

    public Color GetColorByEnum(EdgeColor color)
    {
        switch (color)
        {
            case EdgeColor.Red: return Color.red;
            case EdgeColor.Yellow: return Color.yellow;
            case EdgeColor.Blue: return Color.blue;
            case EdgeColor.Green: return Color.green;
            case EdgeColor.Purple: return new Color(0.6f, 0.2f, 0.8f, 1.0f);
        }
        return Color.gray;
    }

    public string GetSpriteName(int addonType)
    {
        return "Lattice_Attr_" + addonType;
    }

    public string GetPropNameFromAddOnPackage(int addonId)
    {
        List<AddonProp> props = UEPropUtil.GetAddonPropsByAddonPackID((uint)addonId);
        return props.Count > 0 ? props[0].desc : string.Empty;
    }

    /// <summary>
    /// A link prop's value: the package's value times the links of its colour.
    /// </summary>
    public string GetLinkValFromAddOnConf(LATTICE_HORCRUX_CONFIG conf, int addonId, int linkNum)
    {
        List<AddonProp> props = UEPropUtil.GetAddonPropsByAddonPackID((uint)addonId);
        if (props.Count == 0)
            return "0";
        return props[0].isInt ? (props[0].intValue * linkNum).ToString() : (props[0].floatValue * linkNum).ToString("0.##");
    }

    /// <summary>
    /// A node's powered-up value at a level: the prop's value times the level.
    /// </summary>
    public string GetSkillValueFromAddOnConf(LATTICE_HORCRUX_CONFIG conf, int addonId, int level)
    {
        return GetLinkValFromAddOnConf(conf, addonId, level);
    }

    // The nodes unlocked before, at their power-up levels and edge colours, as the server keeps them.
    public void HorcruxLatticeInfoRe(UEGSS2CHorcruxLatticeInfo cmd)
    {
        LastInfo = cmd;
        for (int i = 0; cmd.nodes != null && i < cmd.nodes.Length; i++)
        {
            Lattice lattice = FindLattice(cmd.nodes[i].horcrux_id);
            LatticeNode node = GetLatticeNodeByID(lattice, cmd.nodes[i].node_id);
            if (node != null)
            {
                Unlock(lattice, node);
                node.PowerUpLevel = cmd.nodes[i].power_up_level;
                SetEdgeColors(node, cmd.nodes[i].edge_colors);
            }
        }
        RefreshDialog();
    }

    // A node is unlocked with its edges shown, and the node after it may be unlocked next.
    private void Unlock(Lattice lattice, LatticeNode node)
    {
        node.state = LatticeNodeState.Unlocked;
        foreach (NodeEdge e in node.edge)
            e.shown = true;
        LatticeNode next = GetLatticeNodeByID(lattice, node.id + 1);
        if (next != null && next.state == LatticeNodeState.Locked)
            next.state = LatticeNodeState.Inactive;
    }

    private static void SetEdgeColors(LatticeNode node, int[] colors)
    {
        for (int e = 0; e < EDGE_NUM; e++)
            node.edge[e].color = (EdgeColor)colors[e];
    }

    private LatticeNode CurNode(int nodeId)
    {
        return GetLatticeNodeByID(FindLattice(CurHorcruxId), nodeId);
    }

    public void HorcruxLatticeRe_unlock(UEGSS2CHorcruxLattice_Re cmd)
    {
        if (cmd.retcode != 0)
            return;
        LatticeNode node = CurNode(cmd.node_id);
        if (node == null)
            return;
        Unlock(FindLattice(CurHorcruxId), node);
        RefreshDialog();
    }

    // The open lattice dialog shows the lattice as it is now.
    private static void RefreshDialog()
    {
        DlgHorcruxLattice dlg = UEGlobal.GetUIMan().GetDialog<DlgHorcruxLattice>();
        if (dlg != null)
            dlg.RefreshUI();
    }

    public void HorcruxLatticeRe_powerup(UEGSS2CHorcruxLattice_Re cmd)
    {
        if (cmd.retcode != 0)
            return;
        LatticeNode node = CurNode(cmd.node_id);
        if (node != null)
            node.PowerUpLevel++;
        RefreshDialog();
    }

    /// <summary>
    /// The server washed the node's edges: they take the colours it sends.
    /// </summary>
    public void HorcruxLatticeRe_washedge(UEGSS2CHorcruxLattice_Re cmd)
    {
        if (cmd.retcode != 0)
            return;
        LatticeNode node = CurNode(cmd.node_id);
        if (node != null)
            SetEdgeColors(node, cmd.edge_colors);
        RefreshDialog();
    }
}
