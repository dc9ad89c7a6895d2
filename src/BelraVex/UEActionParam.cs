using UnityEngine;

namespace BelraVex
{
    /// <summary>
    /// How one action is played: its name, target, speed and which of its effects show.
    /// </summary>
    public struct UEActionParam
    {
        public string actName;
        public bool restart;
        public bool shakecamera;
        public bool showeffect;
        public bool hideroleeffect;
        public bool hidehiteffect;
        public EffectLV effectlv;
        public long targetentityid;
        public Vector3 targetPos;
        /// <summary>
        /// Speed factor of the action; 0 or less plays at the action's own speed.
        /// </summary>
        public float playSpeed;
        public float playTime;
        /// <summary>
        /// Where the animation starts, as a fraction of the clip.
        /// </summary>
        public float clipTime;

        public UEActionParam(string name)
        {
            actName = name;
            restart = false;
            shakecamera = false;
            showeffect = true;
            hideroleeffect = false;
            hidehiteffect = false;
            effectlv = EffectLV.NORMAL;
            targetentityid = 0;
            targetPos = Vector3.zero;
            playSpeed = 0.0f;
            playTime = 0.0f;
            clipTime = 0.0f;
        }
    }
}
