using UnityEngine;

namespace BelraVex
{
    /// <summary>
    /// The camera module: the main camera rig of the scene (CameraMain) and the camera under it,
    /// which the shake moves about the rig.
    /// </summary>
    public class UECamera
    {
        private UECameraShake mShake = new UECameraShake();

        public UECamera()
        {
            Enter();
        }

        public GameObject CameraMain { get; private set; }

        public Camera Camera { get; private set; }

        public UECameraShake ShakeComp { get { return mShake; } }

        /// <summary>
        /// Takes the scene's main camera; its parent, when it has one, is the rig.
        /// </summary>
        public void Enter()
        {
            Camera = Camera.main;
            if (Camera == null)
            {
                CameraMain = null;
                return;
            }
            Transform parent = Camera.transform.parent;
            CameraMain = parent != null ? parent.gameObject : Camera.gameObject;
        }

        public void CameraShake(uint period, Vector3 oneside, Vector3 weak)
        {
            mShake.Begin(period, oneside, weak);
            if (!mShake.Enable && Camera != null && CameraMain != Camera.gameObject)
            {
                Camera.transform.localPosition = Vector3.zero;
            }
        }

        public Vector3 GetCameraPosition()
        {
            return Camera == null ? Vector3.zero : Camera.transform.position;
        }

        public void Update()
        {
            if (Camera == null || !mShake.Enable)
            {
                return;
            }
            Vector3 offset = mShake.Update(Time.deltaTime);
            if (CameraMain != Camera.gameObject)
            {
                Camera.transform.localPosition = offset;
            }
        }

        public void Destroy()
        {
            mShake.Begin(0, Vector3.zero, Vector3.zero);
            Camera = null;
            CameraMain = null;
        }
    }
}
