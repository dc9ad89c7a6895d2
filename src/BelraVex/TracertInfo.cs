using System.Net;
using System.Net.NetworkInformation;

namespace BelraVex
{
    /// <summary>
    /// One hop of a traced route.
    /// </summary>
    public class TracertInfo
    {
        public IPAddress IP;
        public IPStatus IPState;
        public long RoundTripTime;
        public bool Cancel;
        public System.Exception Error;
    }
}
