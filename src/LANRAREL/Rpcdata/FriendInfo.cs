/*
 * Holds one friend entry as public fields and converts it to and from an OctetsStream. marshal
 * writes the sixteen fields in a fixed order, and unmarshal reads them back in that same order, so
 * the two lists must stay aligned field for field. Clone builds a separate instance whose Octets
 * members come from Octets.Clone rather than sharing this object's references.
 */
using LANRAREL.Common;

namespace LANRAREL.Rpcdata
{
    public class FriendInfo : LANRAREL.Common.MarshalData
    {
        /// <summary>
        /// Sets every numeric field to zero and gives each Octets field its own empty instance.
        /// unmarshal later fills those exact instances, because it receives them as object
        /// references rather than ref slots.
        /// </summary>
        public FriendInfo ()
        {
            roleid = 0;
            bltwoway = 0;
            blonline = 0;
            level = 0;
            prof = 0;
            name = new LANRAREL.Common.Octets ();
            gender = 0;
            line_id = 0;
            world_tid = 0;
            accountid = new LANRAREL.Common.Octets ();
            provider_type = new LANRAREL.Common.Octets ();
            reserved0 = 0;
            reserved1 = 0;
            reserved2 = 0;
            reserved3 = 0;
            reserved4 = 0;
        }

        /// <summary>
        /// Numeric fields are copied by value. name, accountid and provider_type take the result of
        /// their own Clone, so editing the copy's Octets does not reach through to this object's
        /// fields.
        /// </summary>
        public override object Clone ()
        {
            FriendInfo o = new FriendInfo ();
            o.roleid = this.roleid;
            o.bltwoway = this.bltwoway;
            o.blonline = this.blonline;
            o.level = this.level;
            o.prof = this.prof;
            o.name = (LANRAREL.Common.Octets)this.name.Clone ();
            o.gender = this.gender;
            o.line_id = this.line_id;
            o.world_tid = this.world_tid;
            o.accountid = (LANRAREL.Common.Octets)this.accountid.Clone ();
            o.provider_type = (LANRAREL.Common.Octets)this.provider_type.Clone ();
            o.reserved0 = this.reserved0;
            o.reserved1 = this.reserved1;
            o.reserved2 = this.reserved2;
            o.reserved3 = this.reserved3;
            o.reserved4 = this.reserved4;
            return o;
        }

        /// <summary>
        /// The order of these calls is the wire layout, and a reader decodes by position alone.
        /// Inserting, removing or reordering a line here without the same change in unmarshal
        /// shifts every later field. The overload for each call is chosen by the field's declared
        /// C# type, so changing level from byte to int changes what is written.
        /// </summary>
        public override OctetsStream marshal (OctetsStream os)
        {
            os.marshal (this.roleid);
            os.marshal (this.bltwoway);
            os.marshal (this.blonline);
            os.marshal (this.level);
            os.marshal (this.prof);
            os.marshal (this.name);
            os.marshal (this.gender);
            os.marshal (this.line_id);
            os.marshal (this.world_tid);
            os.marshal (this.accountid);
            os.marshal (this.provider_type);
            os.marshal (this.reserved0);
            os.marshal (this.reserved1);
            os.marshal (this.reserved2);
            os.marshal (this.reserved3);
            os.marshal (this.reserved4);
            return os;
        }

        /// <summary>
        /// Mirrors marshal line for line. Value fields are passed by ref and overwritten. The
        /// Octets fields are passed without ref, so the call cannot replace them and must work on
        /// the instances the constructor created.
        /// </summary>
        public override OctetsStream unmarshal (OctetsStream os)
        {
            os.unmarshal (ref this.roleid);
            os.unmarshal (ref this.bltwoway);
            os.unmarshal (ref this.blonline);
            os.unmarshal (ref this.level);
            os.unmarshal (ref this.prof);
            os.unmarshal (this.name);
            os.unmarshal (ref this.gender);
            os.unmarshal (ref this.line_id);
            os.unmarshal (ref this.world_tid);
            os.unmarshal (this.accountid);
            os.unmarshal (this.provider_type);
            os.unmarshal (ref this.reserved0);
            os.unmarshal (ref this.reserved1);
            os.unmarshal (ref this.reserved2);
            os.unmarshal (ref this.reserved3);
            os.unmarshal (ref this.reserved4);
            return os;
        }

        public long roleid;
        public sbyte bltwoway;
        public sbyte blonline;
        public byte level;
        public byte prof;
        public LANRAREL.Common.Octets name;
        public byte gender;
        public int line_id;
        public int world_tid;
        public LANRAREL.Common.Octets accountid;
        public LANRAREL.Common.Octets provider_type;
        /// <summary>
        /// The five reserved ints are marshalled like any other field, so they occupy the last five
        /// positions on the wire even while they stay zero.
        /// </summary>
        public int reserved0;
        public int reserved1;
        public int reserved2;
        public int reserved3;
        public int reserved4;
    }
}
