using LANRAREL.Common;

namespace LANRAREL.IO
{
	/// <summary>
	/// An OctetsStream tied to its session that carries decode state between calls: checked_size
	/// holds the size read during the policy check, and check_policy stays false while that frame
	/// waits for more bytes.
	/// </summary>
	public sealed class Stream:OctetsStream
	{
		internal Session session;

		internal int checked_size=0;
		internal bool check_policy=true;

		internal Stream(Session s)
		{
			session=s;
		}

		internal Stream(Session s,int size):base(size)
		{
			session=s;
		}
	}
}
