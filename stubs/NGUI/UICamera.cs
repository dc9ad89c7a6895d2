// Stand-in for NGUI's UICamera: the event camera; a click delivers OnPress and OnClick to the clicked object.
using UnityEngine;

public class UICamera : MonoBehaviour
{
    public static Camera currentCamera;
    public static Vector3 lastWorldPosition = Vector3.zero;
    public static GameObject hoveredObject;

    public static void Notify(GameObject go, string funcName, object obj)
    {
        if (go != null && go.activeInHierarchy)
        {
            go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
        }
    }

    // What a touch on the object does: press, release, then click.
    public static void Click(GameObject go)
    {
        if (go == null || !go.activeInHierarchy)
        {
            return;
        }

        hoveredObject = go;
        lastWorldPosition = go.transform.position;
        Notify(go, "OnPress", true);
        Notify(go, "OnPress", false);
        Notify(go, "OnClick", null);
    }
}
