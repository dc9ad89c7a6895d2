using UnityEngine;

namespace BelraVex
{
    /// <summary>
    /// Settings of a scene effect step: the effect, where (the cast start or an offset from the
    /// entity, optionally on the ground) and how it is turned.
    /// </summary>
    public class UEActionSceneEffectData
    {
        public string EffectName;
        public bool UsingBeginCastPos;
        public Vector3 Offset;
        public bool OffsetFollow;
        public Vector3 Rot;
        public bool RotFollow;
        public bool SetToGround;
    }
}
