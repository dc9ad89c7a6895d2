/*
 * Plays queued camera animation clips in the editor and copies the animated transform onto a held
 * camera transform each frame. BeginAction queues AniName. Update starts the next queued clip
 * whenever none is playing, and calls Reset once the queue runs dry. Reset stops the clip,
 * restores the saved camera pose and releases the helper object. With RotWithM set, the clip
 * animates a helper object whose offset and facing are turned by the yaw of the static RelativeP,
 * so the camera moves relative to that object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
namespace BelraVex
{
    public class UECameraAnimationAction : UEActionBase
    {
        /// <summary>
        /// At runtime the action is marked triggered and disabled up front, and Update, OnDestroy
        /// and SetAnimName return early there.
        /// </summary>
        public UECameraAnimationAction() :
            base(UEActionType.CameraCurve)
        {
            if (BelraVexRoot.IsEditor)
            {
                SetMainCam();
            }
            else
            {
                mTriggered = true;
                Enable = false;
            }
        }

        private Vector3 Pos
        {
            get;
            set;
        }
        /// <summary>
        /// Derived from the stored rotation. Assigning to Dir changes nothing; SetDir is what
        /// updates it.
        /// </summary>
        private Vector3 Dir
        {
            get
            {
                return _quaternion * Vector3.forward;
            }
            set { }
        }

        /// <summary>
        /// Invoking this delegate stores the object in the static RelativeP, which every instance
        /// shares and any instance's Reset clears.
        /// </summary>
        public static System.Action<GameObject> HeroObj = OnSetGameobj;
        private string mCurCameraAni;
        private System.Collections.Generic.Queue<string> mQueAnimation = new System.Collections.Generic.Queue<string>();
        private string _AnimName = string.Empty;
        [UEDisplayName("anim名")]
        [UEEditorField(UEEditorFieldTypes.NameOfObject)]
        public string AniName
        {
            get
            {
                return _AnimName;
            }
            set 
            {
                _AnimName = value;
                SetAnimName();
            }
        }
        [UEDisplayName("anim长度")]
        public float AnimLength { get; set; }

        public bool RotWithM { get; set; }
        private GameObject _RelativeObj;
        internal GameObject RelativeObj
        {
            get { return _RelativeObj; }
            set { _RelativeObj = value; }
        }
        private Quaternion _quaternion;
        private Transform _mainCamTrans;
        private Vector3 _oldpos;
        private Quaternion _oldRot;
        public static GameObject RelativeP;
        private float _RelativeRot;

        internal override bool BeginAction()
        {
            base.BeginAction();
            mQueAnimation.Clear();
            mCurCameraAni = null;
            if (AniName != null && !string.IsNullOrEmpty(AniName))
            {
                // RelativeP must already be set through HeroObj here, since the helper is parented
                // to RelativeP's parent.
                if (RotWithM)
                {
                    RelativeObj = UEGameObjectUtil.NewGameObject("rot");
                    RelativeObj.transform.parent = RelativeP.transform.parent;
                }
                PlayCamAnimation(AniName);
            }
            return true;
        }
        static void OnSetGameobj(GameObject obj)
        {
            RelativeP = obj;
        }

        public void SetMainCam()
        {
        }

        /// <summary>
        /// Stops the current clip on the helper or camera object and puts the camera back to its
        /// saved pose. It then drops the camera and helper references and zeroes the length and
        /// angle.
        /// </summary>
        public bool Reset()
        {
            AnimLength = 0;
            mQueAnimation.Clear();
            if (mCurCameraAni != null && null != _mainCamTrans)
            {
                GameObject obj = null != _RelativeObj ? _RelativeObj : _mainCamTrans.gameObject;
                UEObjectAnimation.StopAnimByPathName(mCurCameraAni, obj);
                mCurCameraAni = null;
                _mainCamTrans.position = _oldpos;
                _mainCamTrans.rotation = _oldRot;
            }
            _mainCamTrans = null;
            if (null != _RelativeObj)
            {
                UEGameObjectUtil.Destroy(_RelativeObj);
                _RelativeObj = null;
            }
            RelativeP = null;
            _RelativeRot = 0;
            return true;
        }

        internal override void Update()
        {
            if (!BelraVexRoot.IsEditor)
            {
                return;
            }
            if (null == _mainCamTrans)
            {
                return;
            }
            GameObject mainCam = _mainCamTrans.gameObject;
            if (mainCam == null)
                return;
            GameObject obj = null != _RelativeObj ? _RelativeObj : mainCam;
            // While a clip plays, the camera follows either the helper turned by RelativeP's yaw
            // or the animated object's own transform.
            if (mCurCameraAni != null && UEObjectAnimation.IsAnimationPlay(obj, mCurCameraAni))
            {
                if (null != _RelativeObj)
                {
                    // Only RelativeP's yaw is used. With a yaw of 90 degrees, a local offset of
                    // (0, 0, 5) becomes (5, 0, 0), and the camera sits at RelativeP's position
                    // plus that, looking along the helper's forward turned the same way.
                    Vector3 pos = RelativeP.transform.position;
                    Vector3 offset = _RelativeObj.transform.localPosition;
                    Vector3 pos_modify = Quaternion.identity * offset;
                    Quaternion rot = Quaternion.identity;
                    rot.eulerAngles = new Vector3(0, RelativeP.transform.eulerAngles.y, 0);
                    pos_modify = rot * pos_modify;
                    Vector3 dir = _RelativeObj.transform.forward;
                    dir = rot * dir;
                    dir.Normalize();
                    Vector3 pos2 = pos + pos_modify;
                    SetPos(pos2);
                    Quaternion dirQ = Quaternion.LookRotation(dir);
                    SetDir(dirQ);
                }
                else
                {
                    SetPos(obj.transform.position);
                    SetDir(obj.transform.rotation);
                }
                ApplyCamTrans(Pos, Dir);
            }
            else
            {
                // Clips play one after another in queue order, and RelativeP's angle is sampled
                // each time a clip starts.
                if (mQueAnimation.Count > 0)
                {
                    mCurCameraAni = mQueAnimation.Dequeue();
                    if (!string.IsNullOrEmpty(mCurCameraAni))
                    {
                        UEObjectAnimation.PlayAnimByPathName(mCurCameraAni, obj, false);
                        _RelativeRot = GetAngle();
                    }
                }
                else
                {
                    // Nothing playing and nothing queued ends the sequence. The camera is restored
                    // only if a clip had been started, and the shared RelativeP is cleared.
                    Reset();
                }
            }
        }
        internal override void OnDestroy()
        {
            base.OnDestroy();
            if (!BelraVexRoot.IsEditor)
            {
                return;
            }
            Reset();
        }
        /// <summary>
        /// Sets AnimLength to the clip's length in seconds when the named resource is an
        /// AnimationClip; otherwise the length is left as it was.
        /// </summary>
        protected void SetAnimName()
        {
            if (!BelraVexRoot.IsEditor)
            {
                return;
            }
            if (string.IsNullOrEmpty(_AnimName) || _AnimName == "null")
            {
                return;
            }
            AnimationClip ac = BelraVexRoot.ResMgr.GetObjectInResources(_AnimName) as AnimationClip;
            if (null != ac)
            {
                AnimLength = ac.length;
            }
        }
        /// <summary>
        /// True when no clip is current, that is before the first clip starts or after Reset.
        /// </summary>
        public bool CheckEndCamAni()
        {
            if (!string.IsNullOrEmpty(mCurCameraAni))
                return false;
            return true;
        }
        /// <summary>
        /// A null or empty list is ignored; otherwise the names are appended after anything already
        /// queued.
        /// </summary>
        public void PlayCamAnimation(List<string> lstAni)
        {
            if (lstAni == null || lstAni.Count <= 0)
                return;
            for (int i = 0; i < lstAni.Count; ++i)
            {
                mQueAnimation.Enqueue(lstAni[i]);
            }
        }
        public void PlayCamAnimation(string ani)
        {
            mQueAnimation.Enqueue(ani);
        }
        public virtual void SetDir(Quaternion rotation)
        {
            _quaternion = rotation;
        }
        public virtual void SetPos(Vector3 pos)
        {
            Pos = pos;
        }
        void ApplyCamTrans(Vector3 pos, Vector3 dir)
        {
            if (_mainCamTrans != null)
            {
                _mainCamTrans.position = pos;
                _mainCamTrans.forward = dir;
            }
        }
        /// <summary>
        /// Returns the unsigned angle in degrees, from 0 to 180, between RelativeP's forward and
        /// world forward. For example, facing along world x gives a dot of 0, and acos gives pi/2,
        /// which times 57.29578 is 90. Returns 0 without RelativeP.
        /// </summary>
        private float GetAngle()
        {
            float rot = 0;
            Quaternion o = Quaternion.identity;
            if (null != RelativeP)
            {
                float s = Vector3.Dot(RelativeP.transform.forward, Vector3.forward);
                rot = 57.29578F * (Mathf.Acos(s));
            }
            return rot;
        }
    }
}
