// Stand-in for the channel SDK (sign-in, store, analytics) that SDKMan wraps: it starts, but nobody is signed in and nothing is ever paid.
using System.Collections.Generic;

public class ChannelSDK
{
    public static bool Init()
    {
        return true;
    }

    /// <summary>
    /// Signs in through the channel's own screen; the stand-in has none, so it answers not
    /// signed in.
    /// </summary>
    public static bool Login(out string uid, out string token)
    {
        uid = string.Empty;
        token = string.Empty;
        return false;
    }

    /// <summary>
    /// Makes an account of the channel's own; the stand-in makes none.
    /// </summary>
    public static bool Register(string username, string password, string email)
    {
        return false;
    }

    /// <summary>
    /// Opens the store's payment for a product; the stand-in answers unpaid.
    /// </summary>
    public static bool Pay(string productId, string orderId)
    {
        return false;
    }

    /// <summary>
    /// Sends an analytics event; the stand-in keeps none.
    /// </summary>
    public static void TrackEvent(string name, Dictionary<string, string> values)
    {
    }
}
