
/*
 * RC4 keystream over a 256-byte permutation. SetParameter resets and keys it, and Update advances
 * two indices per byte and XORs keystream into the data in place. The state runs on across calls,
 * so both ends must feed the same bytes in the same order.
 */
namespace LANRAREL.Common.Security
{
    /// <summary>
    /// The RC4 stream cipher keyed by SetParameter; the same call enciphers and deciphers.
    /// </summary>
    public class ARCFourSecurity : Security
    {
        private byte[] mPerm = new byte[256];
        private int mIndex1;
        private int mIndex2;

        public ARCFourSecurity()
        {
            for (int i = 0; i < 256; i++)
                mPerm[i] = (byte)i;
        }

        public override void SetParameter(Octets key)
        {
            int keylen = key.size();
            byte[] k = key.array();
            for (int i = 0; i < 256; i++)
                mPerm[i] = (byte)i;
            mIndex1 = 0;
            mIndex2 = 0;
            // An empty key leaves the identity permutation with both indices at 0.
            if (keylen == 0)
                return;
            for (int i = 0, j = 0; i < 256; i++)
            {
                j = (j + mPerm[i] + k[i % keylen]) & 0xff;
                byte t = mPerm[i];
                mPerm[i] = mPerm[j];
                mPerm[j] = t;
            }
        }

        public override void Update(Octets data)
        {
            byte[] buf = data.array();
            for (int n = 0, size = data.size(); n < size; n++)
            {
                mIndex1 = (mIndex1 + 1) & 0xff;
                mIndex2 = (mIndex2 + mPerm[mIndex1]) & 0xff;
                byte t = mPerm[mIndex1];
                mPerm[mIndex1] = mPerm[mIndex2];
                mPerm[mIndex2] = t;
                // The keystream byte is read after the swap, from the sum of the two swapped
                // entries.
                buf[n] ^= mPerm[(mPerm[mIndex1] + mPerm[mIndex2]) & 0xff];
            }
        }

        public override object Clone()
        {
            ARCFourSecurity s = new ARCFourSecurity();
            CopyTo(s);
            return s;
        }

        protected void CopyTo(ARCFourSecurity s)
        {
            // The permutation is copied, so the clone and the original advance independently.
            s.mPerm = (byte[])mPerm.Clone();
            s.mIndex1 = mIndex1;
            s.mIndex2 = mIndex2;
        }
    }
}
