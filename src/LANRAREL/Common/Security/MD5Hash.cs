using System.Security.Cryptography;

namespace LANRAREL.Common.Security
{
    /// <summary>
    /// MD5 over the octets passed to Update.
    /// </summary>
    public class MD5Hash
    {
        private readonly IncrementalHash mHash = IncrementalHash.CreateHash(HashAlgorithmName.MD5);

        public void Update(Octets data)
        {
            mHash.AppendData(data.array(), 0, data.size());
        }

        /// <summary>
        /// Puts the 16-byte digest into digest and returns it; the hash starts over.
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
