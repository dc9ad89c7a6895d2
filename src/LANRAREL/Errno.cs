namespace LANRAREL
{
	/// <summary>
	/// What a protocol handler returns: OK when it has dealt with the protocol.
	/// </summary>
	public static class Errno
	{
		public const int OK = 0;
	}
}
