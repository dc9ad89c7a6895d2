using LANRAREL.Common;
namespace LANRAREL
{
	//由协议生成器自动生成，请不要修改此文件
	public class FriendStatus : Protocol
	{

		/// <summary>
		/// Friend status change. level, prof and gender are single bytes, so each holds 0 to 255.
		/// </summary>
		public int status;
		public uint uclient_sid;
		public long roleid;
		public Octets name;
		public byte level;
		public byte prof;
		public byte gender;
		public const int PROTOCOL_TYPE = 813;
		public FriendStatus() : base(813)
		{
			status = 0;
			uclient_sid = 0;
			roleid = 0;
			// name is allocated here because unmarshal writes into the existing Octets instead of
			// assigning it.
			name = new Octets();
			level = 0;
			prof = 0;
			gender = 0;
		}
		//Add Protocol Clone( Need By Rpcgen, Don't delete It.)
		public override object Clone()
		{
			FriendStatus copy = new FriendStatus();

			copy.status = status;
			copy.uclient_sid = uclient_sid;
			copy.roleid = roleid;
			// name is cloned, not shared, so the copy owns its own bytes.
			copy.name = (Octets)name.Clone();
			copy.level = level;
			copy.prof = prof;
			copy.gender = gender;
			return copy;
		}
		//Add Protocol Marshal( Need By Rpcgen, Don't delete It.)
		public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
		{
			// Wire order is status, uclient_sid, roleid, name, level, prof, gender. Unmarshal
			// follows it exactly, including name sitting between roleid and level.
			os.marshal(status);
			os.marshal(uclient_sid);
			os.marshal(roleid);
			os.marshal(name);
			os.marshal(level);
			os.marshal(prof);
			os.marshal(gender);
			return os;
		}
		//Add Protocol Unmarshal( Need By Rpcgen, Don't delete It.)
		public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
		{
			os.unmarshal(ref status);
			os.unmarshal(ref uclient_sid);
			os.unmarshal(ref roleid);
			os.unmarshal(name);
			os.unmarshal(ref level);
			os.unmarshal(ref prof);
			os.unmarshal(ref gender);
			return os;
		}
		//Add Protocol Size Policy( Need By Rpcgen, Don't delete It.)
		internal override bool SizePolicy(int size)
		{
			// The 256-byte limit also caps the name length. Negative sizes pass.
			return size < 0 || size <= 256;
		}
	}
}
