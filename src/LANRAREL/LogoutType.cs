/*
 * Codes for the two kinds of logout.
 */
using System;

namespace LANRAREL
{
	public class LogoutType
	{	
		public const Int32 FULL = 0;//玩家主动登出
		public const Int32 HALF = 1; //异常情况导致的登出
		
	}
}
