namespace LANRAREL.Common.Security
{
    /// <summary>
    /// Leaves the bytes as they are.
    /// </summary>
    public class NullSecurity : Security
    {
        public override void Update(Octets data)
        {
        }

        public override object Clone()
        {
            return new NullSecurity();
        }
    }
}
