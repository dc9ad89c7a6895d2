using UnityEngine;

namespace UEngine
{
    /// <summary>
    /// An action to play on a model, as the sub-objects give it: the action's name, how long and
    /// whether from its start, at whom and where, and at which effect level.
    /// </summary>
    public class UEActionParam
    {
        public string actName;
        public float playTime;
        public bool restart;
        public long targetentityid;
        public Vector3 targetPos;
        public BelraVex.EffectLV effectlv;

        public UEActionParam(string name)
        {
            actName = name;
        }

        public BelraVex.UEActionParam ToEngine()
        {
            BelraVex.UEActionParam p = new BelraVex.UEActionParam(actName);
            p.playTime = playTime;
            p.restart = restart;
            p.targetentityid = targetentityid;
            p.targetPos = targetPos;
            p.effectlv = effectlv;
            return p;
        }
    }
}
