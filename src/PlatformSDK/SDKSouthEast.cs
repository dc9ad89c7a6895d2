namespace PlatformSDK
{
    /// <summary>
    /// The channel SDK of the builds that also offer the channel's own accounts: register and log
    /// in with a name and password typed into the login dialog.
    /// </summary>
    public class SDKSouthEast : SDKMan
    {
        /// <summary>
        /// 0 when the account is made, 1 when the channel refuses it.
        /// </summary>
        public uint SelfChannelRegister(string username, string password, string email)
        {
            return ChannelSDK.Register(username, password, email) ? 0u : 1u;
        }

        public bool IsSelfSDKLogin()
        {
            return true;
        }
    }
}
