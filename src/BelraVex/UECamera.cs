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
        private GameObject mRelativeObj;
        private GameObject mOwnRig;

        public UECamera()
        {
            Enter();
        }

        public GameObject CameraMain { get; private set; }

        public Camera Camera { get; private set; }

        public UECameraShake ShakeComp { get { return mShake; } }

        /// <summary>
        /// Takes the scene's main camera; its parent, when it has one, is the rig. A scene without
        /// one gets a rig with a camera under it, kept across scenes.
        /// </summary>
        public void Enter()
        {
            Camera = Camera.main;
            if (Camera == null)
            {
                GameObject rig = UEGameObjectUtil.NewGameObject("CameraMain");
                GameObject cam = UEGameObjectUtil.NewGameObject("Camera");
                cam.tag = "MainCamera";
                cam.transform.parent = rig.transform;
                Camera = cam.AddComponent<Camera>();
                Object.DontDestroyOnLoad(rig);
                mOwnRig = rig;
            }
            Transform parent = Camera.transform.parent;
            CameraMain = parent != null ? parent.gameObject : Camera.gameObject;
        }

        /// <summary>
        /// The object a camera animation played relative to an entity moves; the camera is then
        /// placed from it.
        /// </summary>
        public GameObject GetEntityRelativeObj()
        {
            if (mRelativeObj == null)
            {
                mRelativeObj = UEGameObjectUtil.NewGameObject("CameraRelative");
                Object.DontDestroyOnLoad(mRelativeObj);
            }
            return mRelativeObj;
        }

        public void CameraShake(uint period, Vector3 oneside, Vector3 weak)
        {
            mShake.Begin(period, oneside, weak);
            if (!mShake.Enable && Camera != null && CameraMain != Camera.gameObject)
            {
                Camera.transform.localPosition = Vector3.zero;
            }
        }

        /// <summary>
        /// Where the camera rig stands.
        /// </summary>
        public Vector3 MainPosition
        {
            get
            {
                return CameraMain == null ? Vector3.zero : CameraMain.transform.position;
            }
        }

        /// <summary>
        /// False only when the whole box lies on the outer side of one edge of the view, or behind
        /// the camera.
        /// </summary>
        public bool IsAABBVisible(AABB aabb)
        {
            if (Camera == null || aabb == null)
            {
                return true;
            }
            int left = 0, right = 0, below = 0, above = 0, behind = 0;
            for (int i = 0; i < 8; i++)
            {
                Vector3 corner = new Vector3((i & 1) == 0 ? aabb.Mins.x : aabb.Maxs.x, (i & 2) == 0 ? aabb.Mins.y : aabb.Maxs.y, (i & 4) == 0 ? aabb.Mins.z : aabb.Maxs.z);
                Vector3 v = Camera.WorldToViewportPoint(corner);
                if (v.z <= 0.0f)
                {
                    behind++;
                    continue;
                }
                left += v.x < 0.0f ? 1 : 0;
                right += v.x > 1.0f ? 1 : 0;
                below += v.y < 0.0f ? 1 : 0;
                above += v.y > 1.0f ? 1 : 0;
            }
            return behind < 8 && left + behind < 8 && right + behind < 8 && below + behind < 8 && above + behind < 8;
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
            if (mRelativeObj != null)
            {
                UEGameObjectUtil.Destroy(mRelativeObj, false);
                mRelativeObj = null;
            }
            if (mOwnRig != null)
            {
                UEGameObjectUtil.Destroy(mOwnRig, false);
                mOwnRig = null;
            }
            Camera = null;
            CameraMain = null;
        }
    }
}
