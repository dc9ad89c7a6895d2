//由协议生成器自动生成，请不要修改此文件

using LANRAREL.Common;
namespace LANRAREL
{
	/// <summary>
	/// Reply for entering the return server. Unlike most types here, it defines no SizePolicy
	/// override.
	/// </summary>
	public class EnterReturnServer_Re : Protocol
	{
		public const int PROTOCOL_TYPE = 3052;

		public int retcode;
		public Octets aid;
		public uint uclient_sid;
		public int rolelevel;
		public int validbegin;
		public int singularity;
		public EnterReturnServer_Re() : base(3052)
		{
			retcode = 0;
			// aid is allocated up front because unmarshal fills the existing Octets in place
			// rather than by ref. A null here would fail on read.
			aid = new Octets();
			uclient_sid = 0;
			rolelevel = 0;
			validbegin = 0;
			singularity = 0;
		}
		//Add Protocol Clone( Need By Rpcgen, Don't delete It.)
		public override object Clone()
		{
			EnterReturnServer_Re copy = new EnterReturnServer_Re();

			copy.retcode = retcode;
			// The copy gets aid's own Clone instead of sharing the reference, so editing one
			// message's bytes leaves the other's alone.
			copy.aid = (Octets)aid.Clone();
			copy.uclient_sid = uclient_sid;
			copy.rolelevel = rolelevel;
			copy.validbegin = validbegin;
			copy.singularity = singularity;
			return copy;
		}
		//Add Protocol Marshal( Need By Rpcgen, Don't delete It.)
		public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
		{
			// Order: retcode, aid, uclient_sid, rolelevel, validbegin, singularity. Unmarshal
			// reads the same sequence.
			os.marshal(retcode);
			os.marshal(aid);
			os.marshal(uclient_sid);
			os.marshal(rolelevel);
			os.marshal(validbegin);
			os.marshal(singularity);
			return os;
		}
		//Add Protocol Unmarshal( Need By Rpcgen, Don't delete It.)
		public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
		{
			os.unmarshal(ref retcode);
			os.unmarshal(aid);
			os.unmarshal(ref uclient_sid);
			os.unmarshal(ref rolelevel);
			os.unmarshal(ref validbegin);
			os.unmarshal(ref singularity);
			return os;
		}

	}
}
