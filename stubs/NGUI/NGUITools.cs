// Stand-in for NGUI's NGUITools: the helpers that src calls.
using UnityEngine;

public static class NGUITools
{
    // The object's path of names from its root, "\"-separated and in quotes, as NGUI gives it.
    public static string GetHierarchy(GameObject obj)
    {
        if (obj == null)
        {
            return string.Empty;
        }

        string path = obj.name;
        Transform t = obj.transform.parent;
        while (t != null)
        {
            path = t.name + "\\" + path;
            t = t.parent;
        }

        return "\"" + path + "\"";
    }
}
