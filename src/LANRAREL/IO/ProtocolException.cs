/*
 * Thrown on decode-policy or processing failures; whoever catches it closes the session.
 */
using System;

namespace LANRAREL.IO
{
	public class ProtocolException : Exception
	{
		public ProtocolException()	:base()
		{
		}
	}
}
