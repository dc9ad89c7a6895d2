using UnityEngine;

namespace BelraVex
{
    /// <summary>
    /// A building of the scene that region events dissolve, fade or animate, made from its
    /// dynamic object record.
    /// </summary>
    public class UEScnDynBuilding : UEEntity
    {
        public const string LOOK_AT_NODE = "LookAt";

        public UEScnDynBuilding(UEScnDataDynamicObj data)
        {
            Data = data;
            PathName = data.DynPathName;
            ID = data.ID;
            Position = data.Position;
            Direction = data.Dir;
            Scale = Vector3.one * data.Scale;
        }

        public UEScnDataDynamicObj Data { get; private set; }

        /// <summary>
        /// Where a camera looks at the building: its "LookAt" node, else the building.
        /// </summary>
        public Transform GetLookAtTrans()
        {
            return GetBindPoint(LOOK_AT_NODE);
        }

        public bool PlayAnimation(string animname)
        {
            Animation anim = GameObject == null ? null : GameObject.GetComponentInChildren<Animation>();
            return anim != null && anim.Play(animname);
        }
    }
}
