using System.Security.Cryptography;

namespace LANRAREL.Common.Security
{
    /// <summary>
    /// Cryptographic random bytes.
    /// </summary>
    public class Random
    {
        /// <summary>
        /// Overwrites the content of data with random bytes.
        /// </summary>
        public void Update(Octets data)
        {
            RandomNumberGenerator.Fill(new System.Span<byte>(data.array(), 0, data.size()));
        }
    }
}
