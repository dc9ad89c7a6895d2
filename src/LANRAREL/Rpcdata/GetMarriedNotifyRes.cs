/*
 * Carries a single int retcode. marshal writes it to an OctetsStream and unmarshal reads it back,
 * and each method returns the same stream. Clone copies the value into a fresh instance.
 */
using LANRAREL.Common;

namespace LANRAREL.Rpcdata
{
    public class GetMarriedNotifyRes : LANRAREL.Common.MarshalData
    {
        public GetMarriedNotifyRes ()
        {
            retcode = 0;
        }

        public override object Clone ()
        {
            GetMarriedNotifyRes o = new GetMarriedNotifyRes ();
            o.retcode = this.retcode;
            return o;
        }

        public override OctetsStream marshal (OctetsStream os)
        {
            os.marshal (this.retcode);
            return os;
        }

        public override OctetsStream unmarshal (OctetsStream os)
        {
            os.unmarshal (ref this.retcode);
            return os;
        }

        public int retcode;
    }
}
