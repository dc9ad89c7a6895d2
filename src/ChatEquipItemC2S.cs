using LANRAREL.Common;

/// <summary>
/// The data a chat message sends with it: the location of an attached item (chat_equip) and the
/// sender's chat skin, marshalled little-endian into the chat protocol's data field.
/// </summary>
public class ChatEquipItemC2S
{
    public enum cmdid_type
    {
        chat_equip = 1,
        chat_skin = 2,
    }

    public class EquipLocation
    {
        public byte where;
        public short index;
    }

    public class ChatSkinID
    {
        public int skin_id;
    }

    public int cmd_id;
    public EquipLocation theEquip = new EquipLocation();
    public ChatSkinID theChatSkinID = new ChatSkinID();

    public void Marshal(OctetsStreamLE os)
    {
        os.marshal(cmd_id);
        if (cmd_id == (int)cmdid_type.chat_equip)
        {
            os.marshal(theEquip.where);
            os.marshal(theEquip.index);
        }
        os.marshal(theChatSkinID.skin_id);
    }
}
