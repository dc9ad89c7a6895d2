using UnityEngine;

/// <summary>
/// A voice message: where its recording is and how long it lasts.
/// </summary>
public class UELinkVoice : UEEditItemBase
{
    public string filePath;
    public uint duration;

    public UELinkVoice() : base(UEEditItemType.Voice)
    {
    }

    protected override string[] Fields() { return new string[] { filePath != null ? filePath : string.Empty, duration.ToString() }; }

    public override void CreateContent()
    {
        mShowText = string.Format(UEGlobal.GetString("CHAT_VOICE_SECONDS"), duration);
    }
}

/// <summary>
/// An item shown by its name; the link carries its template.
/// </summary>
public class UELinkIvtrItem : UEEditItemBase
{
    public UEIvtrItem Item;

    public UELinkIvtrItem() : base(UEEditItemType.IvtrItem)
    {
    }

    public static UELinkIvtrItem CreateLinkItem(UEIvtrItem item)
    {
        if (item == null)
            return null;
        UELinkIvtrItem link = new UELinkIvtrItem();
        link.Item = item;
        link.CreateContent();
        return link;
    }

    protected override string[] Fields() { return new string[] { Item == null ? "0" : Item.Tid.ToString() }; }

    public override void CreateContent()
    {
        mShowText = Item == null ? string.Empty : "[" + Item.Name + "]";
    }
}

/// <summary>
/// A place in a scene the reader can go to.
/// </summary>
public class UELinkCoordBase : UEEditItemBase
{
    public Vector3 Pos;
    public int SceneID;
    public int Param;

    public UELinkCoordBase(UEEditItemType type) : base(type)
    {
    }

    public static UELinkCoordBase CreateLinkItem(UEEditItemType type, Vector3 pos, int sceneId, int param)
    {
        UELinkCoordBase link = new UELinkCoordBase(type);
        link.Pos = pos;
        link.SceneID = sceneId;
        link.Param = param;
        link.CreateContent();
        return link;
    }

    protected override string[] Fields()
    {
        return new string[] { Pos.x.ToString("0.##"), Pos.y.ToString("0.##"), Pos.z.ToString("0.##"), SceneID.ToString(), Param.ToString() };
    }

    public override void CreateContent()
    {
        mShowText = string.Format("({0},{1})", (int)Pos.x, (int)Pos.z);
    }

    /// <summary>
    /// A click on a place link walks the host to the place in its scene.
    /// </summary>
    public static void OnLinkClick(string url)
    {
        string[] fields = UnserializeFields(url);
        UEHostPlayer host = UEGlobal.GetHostPlayer();
        Vector3 pos;
        int sceneId;
        if (host != null && fields.Length >= 4 && float.TryParse(fields[0], out pos.x) && float.TryParse(fields[1], out pos.y)
            && float.TryParse(fields[2], out pos.z) && int.TryParse(fields[3], out sceneId))
        {
            host.NavToPos(pos, sceneId);
        }
    }
}

/// <summary>
/// A league member asks for help with a sacrifice altar.
/// </summary>
public class UESacrificeHelp : UEEditItemBase
{
    public long RoleId;
    public int SacrificeId;
    public int AltarId;
    public int AltarToken;
    public string Name;

    public UESacrificeHelp() : base(UEEditItemType.Sacrifice)
    {
    }

    protected override string[] Fields()
    {
        return new string[] { RoleId.ToString(), SacrificeId.ToString(), AltarId.ToString(), AltarToken.ToString() };
    }

    public override void CreateContent()
    {
        mShowText = Name != null ? Name : string.Empty;
    }
}

/// <summary>
/// A home world newly opened: the link goes to its instance.
/// </summary>
public class UEHomeNewWorldOpenMsg : UEEditItemBase
{
    public int InstanceID;

    public UEHomeNewWorldOpenMsg(UEEditItemType type) : base(type)
    {
    }

    public static UEHomeNewWorldOpenMsg CreateLinkItem(UEEditItemType type, int instanceId)
    {
        UEHomeNewWorldOpenMsg link = new UEHomeNewWorldOpenMsg(type);
        link.InstanceID = instanceId;
        link.CreateContent();
        return link;
    }

    protected override string[] Fields() { return new string[] { InstanceID.ToString() }; }

    public override void CreateContent()
    {
        mShowText = UEGlobal.GetString("HOME_NEW_WORLD_LINK");
    }
}

/// <summary>
/// A house bought: the link goes to the house's instance.
/// </summary>
public class UEHomeHouseBuyMsg : UEEditItemBase
{
    public int InstanceID;
    public int ConfigID;

    public UEHomeHouseBuyMsg(UEEditItemType type) : base(type)
    {
    }

    public static UEHomeHouseBuyMsg CreateLinkItem(UEEditItemType type, int instanceId, int configId)
    {
        UEHomeHouseBuyMsg link = new UEHomeHouseBuyMsg(type);
        link.InstanceID = instanceId;
        link.ConfigID = configId;
        link.CreateContent();
        return link;
    }

    protected override string[] Fields() { return new string[] { InstanceID.ToString(), ConfigID.ToString() }; }

    public override void CreateContent()
    {
        mShowText = UEGlobal.GetString("HOME_HOUSE_BUY_LINK");
    }
}

/// <summary>
/// An indoor place upgraded: the link goes to its dungeon and place.
/// </summary>
public class UEIndoorUpdateMsg : UEEditItemBase
{
    public int DungeonID;
    public int PlaceID;
    public int ConfigID;

    public UEIndoorUpdateMsg(UEEditItemType type) : base(type)
    {
    }

    public static UEIndoorUpdateMsg CreateLinkItem(UEEditItemType type, int dungeonId, int placeId, int configId)
    {
        UEIndoorUpdateMsg link = new UEIndoorUpdateMsg(type);
        link.DungeonID = dungeonId;
        link.PlaceID = placeId;
        link.ConfigID = configId;
        link.CreateContent();
        return link;
    }

    protected override string[] Fields() { return new string[] { DungeonID.ToString(), PlaceID.ToString(), ConfigID.ToString() }; }

    public override void CreateContent()
    {
        mShowText = UEGlobal.GetString("HOME_INDOOR_UPDATE_LINK");
    }
}

/// <summary>
/// A red packet sent to the world: the link opens it by id.
/// </summary>
public class UERedPacketWorldLink : UEEditItemBase
{
    public uint PacketID;

    public UERedPacketWorldLink(UEEditItemType type) : base(type)
    {
    }

    public static UERedPacketWorldLink CreateLinkItem(UEEditItemType type, uint packetId)
    {
        UERedPacketWorldLink link = new UERedPacketWorldLink(type);
        link.PacketID = packetId;
        link.CreateContent();
        return link;
    }

    protected override string[] Fields() { return new string[] { PacketID.ToString() }; }

    public override void CreateContent()
    {
        mShowText = UEGlobal.GetString("RedPacket_Link");
    }

    /// <summary>
    /// A click on a red packet link: the packet is selected in its list, which grabs it, or once
    /// grabbed asks for who received it.
    /// </summary>
    public static void OnLinkClick(string url)
    {
        UERedPacketWorldLink link = CreateItem(UnserializeItemType(url)) as UERedPacketWorldLink;
        string[] fields = UnserializeFields(url);
        if (link != null && fields.Length > 0 && uint.TryParse(fields[0], out link.PacketID))
        {
            SelectPacket(link.OpenList(), link.PacketID);
        }
    }

    protected virtual DlgScrollView OpenList()
    {
        UEGlobal.GetUIMan().OpenDialog<DlgRedPacketMain>(false).ClickTab(DlgRedPacketMain.RedPacketTab.WORLD);
        DlgRedPacketWorld world = UEGlobal.GetUIMan().GetDialog<DlgRedPacketWorld>();
        return world == null ? null : world.RedPacketDisplayView;
    }

    private static void SelectPacket(DlgScrollView view, uint id)
    {
        for (int i = 0; view != null && i < view.GetCellCount(); i++)
        {
            DlgRedPacketDisplayCell cell = view.GetCell(i) as DlgRedPacketDisplayCell;
            if (cell != null && cell.mInfo != null && cell.mInfo.mRedPacketID == id)
            {
                view.SelectCell(i, true);
                return;
            }
        }
    }
}

/// <summary>
/// A red packet sent to the league: the link opens it by id.
/// </summary>
public class UERedPacketLeagueLink : UERedPacketWorldLink
{
    public UERedPacketLeagueLink(UEEditItemType type) : base(type)
    {
    }

    public static new UERedPacketLeagueLink CreateLinkItem(UEEditItemType type, uint packetId)
    {
        UERedPacketLeagueLink link = new UERedPacketLeagueLink(type);
        link.PacketID = packetId;
        link.CreateContent();
        return link;
    }

    protected override DlgScrollView OpenList()
    {
        return UEGlobal.GetUIMan().OpenDialog<DlgRedPacketLeague>(false).RedPacketDisplayView;
    }
}
