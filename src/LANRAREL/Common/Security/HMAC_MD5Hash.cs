using System.Security.Cryptography;

namespace LANRAREL.Common.Security
{
    /// <summary>
    /// HMAC-MD5 keyed by SetParameter over the octets passed to Update.
    /// </summary>
    public class HMAC_MD5Hash
    {
        private IncrementalHash mHash = IncrementalHash.CreateHMAC(HashAlgorithmName.MD5, new byte[0]);

        public void SetParameter(Octets key)
        {
            byte[] k = new byte[key.size()];
            System.Buffer.BlockCopy(key.array(), 0, k, 0, k.Length);
            mHash.Dispose();
            mHash = IncrementalHash.CreateHMAC(HashAlgorithmName.MD5, k);
        }

        public void Update(Octets data)
        {
            mHash.AppendData(data.array(), 0, data.size());
        }

        /// <summary>
        /// Puts the 16-byte digest into digest and returns it; the hash starts over with the same
        /// key.
        /// </summary>
        public Octets Final(Octets digest)
        {
            byte[] d = mHash.GetHashAndReset();
            digest.clear();
            digest.insert(0, d, 0, d.Length);
            return digest;
        }
    }
}
