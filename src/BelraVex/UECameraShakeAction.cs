/*
 * Starts a camera shake from the action's shake data when the action parameters allow it. On
 * destroy it issues a zero-period, zero-vector shake.
 */
using UnityEngine;

namespace BelraVex
{
    public class UECameraShakeAction : UEActionBase
    {
        public UECameraShakeAction()
            : base(UEActionType.CameraShake)
        {

        }
        internal override bool BeginAction()
        {
            if (false == base.BeginAction())
            {
                return false;
            }
            UEActionCameraShakeData cameradata = GetData<UEActionCameraShakeData>();
            // Without shakecamera or data, the action stays enabled and still reports success.
            // Period is cast to uint.
            if (ActionBar.Param.shakecamera && cameradata != null)
            {
                BelraVexRoot.UECamera.CameraShake((uint)cameradata.Period, cameradata.OneSide, cameradata.WeakValue);
                Enable = false;
            }
            return true;
        }
        internal override void OnDestroy()
        {
            base.OnDestroy();
            if (BelraVexRoot.UECamera != null)
            {
                BelraVexRoot.UECamera.CameraShake(0, Vector3.zero, Vector3.zero);
            }
        }
    }
}
