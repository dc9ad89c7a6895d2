namespace LANRAREL {
	using LANRAREL.Common;

	// <protocol name="ApplyJoinLeague" type="912">
	public class ApplyJoinLeague : Protocol {
		/// <summary>
		/// All three fields are fixed-width, so a small cap covers this message.
		/// </summary>
		public long roleid;   ///< role id
		public uint uclient_sid;   ///< unique request session id
		public long league_id;   ///< league id

		public const int PROTOCOL_TYPE = 912;

		public ApplyJoinLeague()
		: base(912) {
			// protocol variables
			roleid = 0;
			uclient_sid = 0;
			league_id = 0;
		}

		/// <summary>
		/// Every field is a value type, so plain assignment copies them in full.
		/// </summary>
		public override object Clone() {
			ApplyJoinLeague p = new ApplyJoinLeague();

			p.roleid = this.roleid;
			p.uclient_sid = this.uclient_sid;
			p.league_id = this.league_id;

			return p;
		}

		/// <summary>
		/// Same order as unmarshal: roleid, uclient_sid, league_id.
		/// </summary>
		public override OctetsStream marshal(OctetsStream os) {
			return os
				.marshal(this.roleid)
				.marshal(this.uclient_sid)
				.marshal(this.league_id);
		}

		public override OctetsStream unmarshal(OctetsStream os) {
			return os
				.unmarshal(ref this.roleid)
				.unmarshal(ref this.uclient_sid)
				.unmarshal(ref this.league_id);
		}

		// User code begin here
		/// <summary>
		/// Defends against DoS attacking or out-of-memory condition.
		/// </summary>
		internal override bool SizePolicy(int size) {
			// Accepts a size up to 128 inclusive; anything larger is refused.
			return size < 0 || !(size > 128);
		}
	}
	// </protocol>
}
