/*
 * Holds a long id with gender and prof bytes, copied by value in Clone and sent in the order id,
 * gender, prof.
 */
using LANRAREL.Common;
namespace LANRAREL.Rpcdata
{
    public class CreateRoleInfo : LANRAREL.Common.MarshalData
    {
        public long id;
        public byte gender;
        public byte prof;

        public CreateRoleInfo() { id = (long)0;gender = (byte)0;prof = (byte)0;}
        public override object Clone()
        {
            CreateRoleInfo ret = new CreateRoleInfo();
            ret.id = this.id;
            ret.gender = this.gender;
            ret.prof = this.prof;
            return ret;
        }
        public override OctetsStream marshal(OctetsStream os)
        {
            os.marshal(id);
            os.marshal(gender);
            os.marshal(prof);
            return os;
        }
        /// <summary>
        /// Reads mirror marshal; every field is a value type, so each one is passed by ref.
        /// </summary>
        public override OctetsStream unmarshal(OctetsStream os)
        {
            os.unmarshal(ref this.id);
            os.unmarshal(ref this.gender);
            os.unmarshal(ref this.prof);
            return os;
        }
    }
}
