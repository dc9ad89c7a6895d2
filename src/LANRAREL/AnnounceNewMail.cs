namespace LANRAREL {
	using LANRAREL.Common;

	// <protocol name="AnnounceNewMail" type="401">
	public class AnnounceNewMail : Protocol {
		/// <summary>
		/// Receiver's role id, written first on the wire so the two methods stay aligned.
		/// </summary>
		public long roleid;   ///< mail receiver 
		public uint uclient_sid;   ///< unique request session id
		public int unread_count;
		/// <summary>
		/// Ids are ushort on the wire, matching the ushort mail_id used by the auction replies.
		/// </summary>
		public UShortVector mail_ids;   ///< unread mail ids

		public const int PROTOCOL_TYPE = 401;

		public AnnounceNewMail()
		: base(401) {
			// protocol variables
			roleid = 0;
			uclient_sid = 0;
			unread_count = 0;
			mail_ids = new UShortVector();
		}

		/// <summary>
		/// Copies each field; mail_ids is cloned so the copy and the original never share one
		/// vector.
		/// </summary>
		public override object Clone() {
			AnnounceNewMail p = new AnnounceNewMail();

			p.roleid = this.roleid;
			p.uclient_sid = this.uclient_sid;
			p.unread_count = this.unread_count;
			p.mail_ids = (UShortVector)this.mail_ids.Clone();

			return p;
		}

		/// <summary>
		/// Field order here must match unmarshal exactly, or every later field is read at the wrong
		/// offset.
		/// </summary>
		public override OctetsStream marshal(OctetsStream os) {
			return os
				.marshal(this.roleid)
				.marshal(this.uclient_sid)
				.marshal(this.unread_count)
				.marshal(this.mail_ids);
		}

		public override OctetsStream unmarshal(OctetsStream os) {
			return os
				.unmarshal(ref this.roleid)
				.unmarshal(ref this.uclient_sid)
				.unmarshal(ref this.unread_count)
				.unmarshal(this.mail_ids);
		}

		// User code begin here
		/// <summary>
		/// Defends against DoS attacking or out-of-memory condition.
		/// </summary>
		internal override bool SizePolicy(int size) {
			// Accepts a size up to and including 128; 129 or more is refused.
			return size < 0 || !(size > 128);
		}
	}
	// </protocol>
}
