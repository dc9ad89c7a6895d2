using UnityEngine;

/// <summary>
/// The root of the UI: the object under which UIManager puts the dialogs, with the 2D cameras that
/// draw them and the camera of the 3D view ports. Made the first time it is asked for.
/// </summary>
public class DlgRoot : MonoBehaviour
{
    public const string ROOT_NAME = "UIRoot";

    public Camera Camera2D;
    public Camera Camera2DTop;
    public Camera Camera3DViewport;

    private Vector3 m3DViewCamPos = Vector3.zero;
    private Quaternion m3DViewCamRot = Quaternion.identity;

    private static DlgRoot msInstance = null;

    public static DlgRoot Instance
    {
        get
        {
            if (msInstance == null)
            {
                GameObject go = new GameObject(ROOT_NAME);
                msInstance = go.AddComponent<DlgRoot>();
            }
            return msInstance;
        }
    }

    void Awake()
    {
        msInstance = this;
        // The dialogs outlive a jump to another instance's scene.
        DontDestroyOnLoad(gameObject);
        Camera2D = CreateCamera("Camera2D");
        Camera2DTop = CreateCamera("Camera2DTop");
        // As NGUI's UI cameras: the screen's height spans 2 units.
        Camera2D.orthographic = Camera2DTop.orthographic = true;
        Camera2D.orthographicSize = Camera2DTop.orthographicSize = 1f;
        Camera3DViewport = CreateCamera("Camera3DViewport");
        Camera3DViewport.gameObject.SetActive(false);
        UICamera.currentCamera = Camera2D;
    }

    void OnDestroy()
    {
        if (msInstance == this)
        {
            msInstance = null;
        }
    }

    private Camera CreateCamera(string name)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(transform, false);
        return go.AddComponent<Camera>();
    }

    public Camera GetCameraByLayer(DlgCamLayer layer)
    {
        return layer == DlgCamLayer.UI_2D_Top ? Camera2DTop : Camera2D;
    }

    public void Reset3DViewCam()
    {
        if (Camera3DViewport != null)
        {
            Camera3DViewport.transform.localPosition = m3DViewCamPos;
            Camera3DViewport.transform.localRotation = m3DViewCamRot;
        }
    }
}
