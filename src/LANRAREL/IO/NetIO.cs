/*
 * Poll-driven socket IO that carries a NetSession and notifies it when closed.
 */
using System.Net.Sockets;

namespace LANRAREL.IO
{
	public abstract class NetIO : PollIO
	{
		internal NetIO(Socket sc, NetSession s) : base(sc)
		{
			session = s;
		}

		internal override bool Close()
		{
			session.OnClose();
			return true;
		}

		internal NetSession session;
	}
}
