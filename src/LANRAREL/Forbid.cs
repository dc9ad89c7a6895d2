namespace LANRAREL
{
	/// <summary>
	/// The kinds of ban that RoleForbid.type carries.
	/// </summary>
	public class Forbid
	{
		public enum FORBID_TYPE
		{
			FBD_FORBID_LOGIN = 1,
			FBD_FORBID_TALK = 2,
			FBD_FORBID_TRADE = 3,
			FBD_FORBID_SELL = 4,
			FBD_FORBID_BIND_CHECK_FAIL = 5,
		}
	}
}
