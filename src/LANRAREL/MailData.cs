/*
 * Bit flags for mail attributes and for new-message notices; each value is one distinct bit, so
 * flags combine with bitwise OR.
 */
namespace LANRAREL
{
	public class MAIL_ATTRIBUTE
	{
		public static readonly byte UNREAD = 0x01;
		public static readonly byte ATTACH_OBJ    = 0x02;
		public static readonly byte ATTACH_MONEY  = 0x04;
		public static readonly byte ATTACH_BIND_CASH = 0x8;
		public static readonly byte ATTACH_EXP  = 0x10;
		public static readonly byte ATTACH_CASH  = 0x20;
		public static readonly byte ATTACH_REPUTATION  = 0x40;
	};

	//new notify flag define
	public class NEW_NOTIFY_FLAG
	{
		public static readonly byte FRIEND_CHAT_MSG 		= 0x01;
		public static readonly byte MAIL   					= 0x02;
	};

}
