namespace BelraVex
{
    /// <summary>
    /// Settings of a sound step: the sound, whether it loops, how loud and high, and whether it
    /// is heard in 3D.
    /// </summary>
    public class UEActionSoundCompData
    {
        public string SoundPath;
        public bool Loop;
        public float Volume = 1.0f;
        public float Pitch = 1.0f;
        public bool Is3DLevel;
    }
}
