using LANRAREL.Common;
using LANRAREL.Rpcdata;
namespace LANRAREL
{
	//由协议生成器自动生成，请不要修改此文件
	public class GetCampInfo_Re : Protocol
	{

		/// <summary>
		/// Camp info reply: per-camp scores, the reward data and end_week.
		/// </summary>
		public long roleid;
		public uint uclient_sid;
		public RpcDataVector<CampScore> camp_scores;
		public CampRewards Camp_rewards;
		public int end_week;
		public const int PROTOCOL_TYPE = 1101;
		public GetCampInfo_Re() : base(1101)
		{
			roleid = 0;
			uclient_sid = 0;
			camp_scores = new RpcDataVector<CampScore>();
			// Camp_rewards is allocated here because unmarshal fills it in place, just like
			// camp_scores.
			Camp_rewards = new CampRewards();
			end_week = 0;
		}
		//Add Protocol Clone( Need By Rpcgen, Don't delete It.)
		public override object Clone()
		{
			GetCampInfo_Re copy = new GetCampInfo_Re();

			copy.roleid = roleid;
			copy.uclient_sid = uclient_sid;
			copy.camp_scores = (RpcDataVector<CampScore>)camp_scores.Clone();
			// Both the list and the rewards are cloned, so the copy shares neither.
			copy.Camp_rewards = (CampRewards)Camp_rewards.Clone();
			copy.end_week = end_week;
			return copy;
		}
		//Add Protocol Marshal( Need By Rpcgen, Don't delete It.)
		public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
		{
			// roleid, uclient_sid, camp_scores, Camp_rewards, end_week. end_week comes after the
			// two variable parts, and unmarshal reads it in that same position.
			os.marshal(roleid);
			os.marshal(uclient_sid);
			os.marshal(camp_scores);
			os.marshal(Camp_rewards);
			os.marshal(end_week);
			return os;
		}
		//Add Protocol Unmarshal( Need By Rpcgen, Don't delete It.)
		public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
		{
			os.unmarshal(ref roleid);
			os.unmarshal(ref uclient_sid);
			os.unmarshal(camp_scores);
			os.unmarshal(Camp_rewards);
			os.unmarshal(ref end_week);
			return os;
		}
		//Add Protocol Size Policy( Need By Rpcgen, Don't delete It.)
		internal override bool SizePolicy(int size)
		{
			// A size passes if it is negative or at most 256, which bounds the scores and rewards
			// together.
			return size < 0 || size <= 256;
		}
	}
}
