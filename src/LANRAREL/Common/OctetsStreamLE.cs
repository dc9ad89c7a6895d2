namespace LANRAREL.Common
{
    /// <summary>
    /// An OctetsStream whose numbers are little-endian, the byte order of the game server's
    /// command data and saved settings.
    /// </summary>
    public class OctetsStreamLE : OctetsStream
    {
        public OctetsStreamLE() : base(true)
        {
        }

        public override object Clone()
        {
            OctetsStreamLE os = new OctetsStreamLE();
            os.insert(0, this);
            os.position(size() - remain());
            return os;
        }
    }
}
