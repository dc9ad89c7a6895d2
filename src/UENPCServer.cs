/// <summary>
/// A service NPC: an NPC made from an NPC template, one the host talks to.
/// </summary>
public class UENPCServer : UENPC
{
    public UENPCServer(UENPCMan manager) : base(manager)
    {
        ClassID = OBJECT_CLASS.OCID_SERVNPC;
    }

    public override bool Init(InfoNPC info)
    {
        DATA_TYPE type;
        DataMan dataMan = UEGlobal.GetDataMan();
        MonDataConf = dataMan == null ? null : dataMan.GetData(info.tid, ID_SPACE.ID_SPACE_CONFIG, out type) as NPC_CONFIG;
        return base.Init(info);
    }
}
