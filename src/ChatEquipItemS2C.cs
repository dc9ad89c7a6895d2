using LANRAREL.Common;

/// <summary>
/// The data a received chat message carries: cmd_id is a bit set, bit 1 an attached item, bit 2
/// the sender's chat skin; each part follows only when its bit is set.
/// </summary>
public class ChatEquipItemS2C
{
    public class EquipInfo
    {
        public int type;
        public int expire_date;
        public uint state;
        public byte[] content;
    }

    public class ChatSkinID
    {
        public int skin_id;
    }

    public int cmd_id;
    public EquipInfo theEquip = new EquipInfo();
    public ChatSkinID theChatSkinID = new ChatSkinID();

    public void Unmarshal(OctetsStreamLE os)
    {
        cmd_id = os.unmarshal_int();
        if ((cmd_id & 1) != 0)
        {
            theEquip.type = os.unmarshal_int();
            theEquip.expire_date = os.unmarshal_int();
            theEquip.state = os.unmarshal_uint();
            theEquip.content = os.unmarshal_bytes();
        }
        if ((cmd_id & 2) != 0)
        {
            theChatSkinID.skin_id = os.unmarshal_int();
        }
    }
}
