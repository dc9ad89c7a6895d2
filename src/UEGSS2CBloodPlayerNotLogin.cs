/*
 * Sends a player_count and then a counted list of names, one string for each Info entry.
 */
using LANRAREL.Common;

public class UEGSS2CBloodPlayerNotLogin : UEGSCmd
{
    public class Info
    {
        public string name;

        public void Marshal(OctetsStreamLE os)
        {
            os.marshal(name);
        }

        public void UnMarshal(OctetsStreamLE os)
        {
            name = os.unmarshal_String();
        }
    }

    public int player_count;
    public UEGSS2CBloodPlayerNotLogin.Info[] infos;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        // player_count is its own int, and nothing here checks it against infos.Length.
        os.marshal(player_count);
        os.compact_uint32(infos == null ? 0u : (uint)infos.Length);
        // A null entry is replaced by a new Info whose name is null, and that null string is
        // passed to marshal as is.
        for (int i = 0; infos != null && i < infos.Length; i++)
        {
            (infos[i] != null ? infos[i] : new UEGSS2CBloodPlayerNotLogin.Info()).Marshal(os);
        }
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        player_count = os.unmarshal_int();
        int ninfos = (int)os.uncompact_uint32();
        // The array is rebuilt on each read, so it is empty, not null, when the count is zero.
        infos = new UEGSS2CBloodPlayerNotLogin.Info[ninfos];
        for (int i = 0; i < ninfos; i++)
        {
            infos[i] = new UEGSS2CBloodPlayerNotLogin.Info();
            infos[i].UnMarshal(os);
        }
    }
}
