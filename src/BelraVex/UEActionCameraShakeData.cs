using UnityEngine;

namespace BelraVex
{
    /// <summary>
    /// Settings of a camera shake step: how long in milliseconds, the swing and the wobble.
    /// </summary>
    public class UEActionCameraShakeData
    {
        public int Period;
        public Vector3 OneSide;
        public Vector3 WeakValue;
    }
}
