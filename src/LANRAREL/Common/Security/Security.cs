using System;

namespace LANRAREL.Common.Security
{
    /// <summary>
    /// A stream codec that transforms the bytes of one direction of a session in place.
    /// </summary>
    public abstract class Security : ICloneable
    {
        /// <summary>
        /// "" and "NULLSECURITY" pass the bytes through; "ARCFOURSECURITY" is the RC4 stream
        /// cipher; "DECOMPRESSARCFOURSECURITY" deciphers RC4 and then inflates.
        /// </summary>
        public static Security Create(string name)
        {
            switch (name)
            {
                case "":
                case "NULLSECURITY":
                    return new NullSecurity();
                case "ARCFOURSECURITY":
                    return new ARCFourSecurity();
                case "DECOMPRESSARCFOURSECURITY":
                    return new DecompressARCFourSecurity();
            }
            throw new ArgumentException("Unknown security " + name);
        }

        public virtual void SetParameter(Octets key)
        {
        }

        public abstract void Update(Octets data);

        public abstract object Clone();
    }
}
