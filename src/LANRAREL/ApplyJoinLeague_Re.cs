namespace LANRAREL {
	using LANRAREL.Common;

	// <protocol name="ApplyJoinLeague_Re" type="913">
	public class ApplyJoinLeague_Re : Protocol {
		/// <summary>
		/// Result code goes first, ahead of the same fields the request carries.
		/// </summary>
		public uint retcode;   //> request result code
		public long roleid;   ///< role id
		public uint uclient_sid;   ///< unique request session id
		public long league_id;   ///< league id

		public const int PROTOCOL_TYPE = 913;

		public ApplyJoinLeague_Re()
		: base(913) {
			// protocol variables
			retcode = 0;
			roleid = 0;
			uclient_sid = 0;
			league_id = 0;
		}

		/// <summary>
		/// Only value fields, so this copy shares nothing with the original.
		/// </summary>
		public override object Clone() {
			ApplyJoinLeague_Re p = new ApplyJoinLeague_Re();

			p.retcode = this.retcode;
			p.roleid = this.roleid;
			p.uclient_sid = this.uclient_sid;
			p.league_id = this.league_id;

			return p;
		}

		/// <summary>
		/// Order must stay retcode, roleid, uclient_sid, league_id to match unmarshal.
		/// </summary>
		public override OctetsStream marshal(OctetsStream os) {
			return os
				.marshal(this.retcode)
				.marshal(this.roleid)
				.marshal(this.uclient_sid)
				.marshal(this.league_id);
		}

		public override OctetsStream unmarshal(OctetsStream os) {
			return os
				.unmarshal(ref this.retcode)
				.unmarshal(ref this.roleid)
				.unmarshal(ref this.uclient_sid)
				.unmarshal(ref this.league_id);
		}

		// User code begin here
		/// <summary>
		/// Defends against DoS attacking or out-of-memory condition.
		/// </summary>
		internal override bool SizePolicy(int size) {
			// Accepts a size up to 128 inclusive.
			return size < 0 || !(size > 128);
		}
	}
	// </protocol>
}
