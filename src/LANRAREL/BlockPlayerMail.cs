namespace LANRAREL {
	using LANRAREL.Common;

	// <protocol name="BlockPlayerMail" type="429">
	public class BlockPlayerMail : Protocol {
		public long roleid;   ///< role id
        /// <summary>
        /// Sent between roleid and uclient_sid, not at the end.
        /// </summary>
        public long target_roleid;  ///< target role we want block.
		public uint uclient_sid;   ///< unique request session id

		public const int PROTOCOL_TYPE = 429;

		public BlockPlayerMail()
		: base(429) {
			// protocol variables
			roleid = 0;
            target_roleid = 0;
			uclient_sid = 0;
		}

		/// <summary>
		/// All value fields, so this is a full copy.
		/// </summary>
		public override object Clone() {
			BlockPlayerMail p = new BlockPlayerMail();

			p.roleid = this.roleid;
            p.target_roleid = this.target_roleid;
			p.uclient_sid = this.uclient_sid;

			return p;
		}

		/// <summary>
		/// The order roleid, target_roleid, uclient_sid must match unmarshal.
		/// </summary>
		public override OctetsStream marshal(OctetsStream os) {
			return os
				.marshal(this.roleid)
				.marshal(this.target_roleid)
				.marshal(this.uclient_sid);
		}

		public override OctetsStream unmarshal(OctetsStream os) {
			return os
				.unmarshal(ref this.roleid)
                .unmarshal(ref this.target_roleid)
				.unmarshal(ref this.uclient_sid);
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
