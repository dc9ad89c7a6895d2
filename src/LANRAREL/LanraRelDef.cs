/*
 * Integer codes shared across the network layer, such as the evt values that GLinkClient passes to
 * its IOCallback.
 */
using UnityEngine;
using LANRAREL.IO;
using LANRAREL.Common;
using LANRAREL.Common.Security;

using System.Net.Sockets;

namespace LANRAREL
{	
	public class LanraRelDef
	{
		// Session events.
		public const int EVENT_ADDSESSION		= 1;
		public const int EVENT_DELSESSION		= 2;
		public const int EVENT_ABORTSESSION		= 3;
		public const int EVENT_PINGRETURN		= 4;
		public const int EVENT_DISCONNECT		= 5;
		public const int EVENT_DISABLE_WRITE	= 6;
		public const int EVENT_ENABLE_WRITE		= 7;
		
		/// <summary>
		/// Both bounds hold -1.
		/// </summary>
		public const int HANDLE_BEGIN	= -1;
		public const int HANDLE_END		= -1;

		/// <summary>
		/// Session id value that marks no valid session.
		/// </summary>
		public const int	SID_INVALID			= 0;		
		
	}

}
