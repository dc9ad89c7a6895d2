using UnityEngine;

namespace BelraVex
{
    /// <summary>
    /// One sound that plays: its file, where, how loud and how high, and how 3D (Level3D 1 is
    /// full 3D, 0 is 2D).
    /// </summary>
    public class UEAudioParam
    {
        public UEAudioParam(string path)
        {
            Path = path;
            Volume = 1.0f;
            Pitch = 1.0f;
        }

        public string Path { get; private set; }

        public float Volume { get; set; }

        public float Pitch { get; set; }

        public float Level3D { get; set; }

        public Vector3 Position { get; set; }

        public bool Loop { get; set; }

        public UE_SOUND_TYPE SoundType { get; set; }
    }
}
