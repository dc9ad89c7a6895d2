/*
 * Pairs a camp_id byte with a uint boom value, copied directly by Clone and serialized with
 * camp_id first.
 */
using LANRAREL.Common;
namespace LANRAREL.Rpcdata
{
    public class CampBoomInfo : LANRAREL.Common.MarshalData
    {
        public byte camp_id;
        public uint boom;

        public CampBoomInfo() { camp_id = (byte)0;boom = (uint)0;}
        public override object Clone()
        {
            CampBoomInfo ret = new CampBoomInfo();
            ret.camp_id = this.camp_id;
            ret.boom = this.boom;
            return ret;
        }
        public override OctetsStream marshal(OctetsStream os)
        {
            os.marshal(camp_id);
            os.marshal(boom);
            return os;
        }
        /// <summary>
        /// Values are read by ref in the order marshal wrote them, so camp_id must stay ahead of
        /// boom on both sides.
        /// </summary>
        public override OctetsStream unmarshal(OctetsStream os)
        {
            os.unmarshal(ref this.camp_id);
            os.unmarshal(ref this.boom);
            return os;
        }
    }
}
