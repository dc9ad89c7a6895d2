// Stand-in for the Unity engine's Camera: keeps its settings and does the projection math between world, screen and viewport; renders nothing.
using System;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public float nearClipPlane = 0.3f;
        public float farClipPlane = 1000f;
        public bool orthographic;
        public float orthographicSize = 5f;
        public Color backgroundColor = new Color(0.19f, 0.3f, 0.47f, 0f);
        public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
        public int cullingMask = -1;
        public DepthTextureMode depthTextureMode = DepthTextureMode.None;
        public bool allowHDR;
        public bool allowMSAA;
        public bool useOcclusionCulling = true;
        public RenderTexture targetTexture;
        private float mAspect = -1f;
        private Shader mReplacementShader;
        private string mReplacementTag;

        /// <summary>
        /// Takes the first camera found whose object is tagged MainCamera, without checking that
        /// the camera is enabled, unlike Unity, which gives the first enabled one.
        /// </summary>
        public static Camera main
        {
            get
            {
                foreach (Object o in FindObjectsOfType(typeof(Camera)))
                {
                    Camera cam = (Camera)o;
                    if (cam.gameObject.tag == "MainCamera")
                    {
                        return cam;
                    }
                }
                return null;
            }
        }

        public float aspect
        {
            get { return mAspect > 0f ? mAspect : (float)pixelWidth / pixelHeight; }
            set { mAspect = value; }
        }

        private int pixelWidth
        {
            get { return targetTexture != null ? targetTexture.width : Screen.width; }
        }

        private int pixelHeight
        {
            get { return targetTexture != null ? targetTexture.height : Screen.height; }
        }

        /// <summary>
        /// Draws nothing here, unlike Unity, which renders the camera into its target.
        /// </summary>
        public void Render()
        {
        }

        /// <summary>
        /// The shader and tag are only stored; with nothing rendered, they change no output, unlike
        /// in Unity.
        /// </summary>
        public void SetReplacementShader(Shader shader, string replacementTag)
        {
            mReplacementShader = shader;
            mReplacementTag = replacementTag;
        }

        // Half extents of the view at distance 1 (perspective) or of the box (orthographic).
        private Vector2 HalfExtents(float distance)
        {
            float halfHeight = orthographic ? orthographicSize : distance * (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            return new Vector2(halfHeight * aspect, halfHeight);
        }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float depth = local.z;
            Vector2 half = HalfExtents(orthographic ? 1f : Mathf.Abs(depth) < 1e-6f ? 1e-6f : depth);
            return new Vector3(local.x / half.x * 0.5f + 0.5f, local.y / half.y * 0.5f + 0.5f, depth);
        }

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            float depth = position.z;
            Vector2 half = HalfExtents(depth);
            Vector3 local = new Vector3((position.x - 0.5f) * 2f * half.x, (position.y - 0.5f) * 2f * half.y, depth);
            return transform.position + transform.rotation * local;
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 v = WorldToViewportPoint(position);
            return new Vector3(v.x * pixelWidth, v.y * pixelHeight, v.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return ViewportToWorldPoint(new Vector3(position.x / pixelWidth, position.y / pixelHeight, position.z));
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            Vector3 vp = new Vector3(position.x / pixelWidth, position.y / pixelHeight, 0f);
            if (orthographic)
            {
                vp.z = nearClipPlane;
                return new Ray(ViewportToWorldPoint(vp), transform.forward);
            }
            vp.z = 1f;
            Vector3 far = ViewportToWorldPoint(vp);
            // A perspective ray starts at the camera's position here, unlike Unity, whose ray
            // starts on the near clip plane.
            return new Ray(transform.position, far - transform.position);
        }
    }
}
