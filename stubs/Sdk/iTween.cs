// Stand-in for the iTween tweening library: the members that src calls; every tween jumps to its end.
using System.Collections;
using UnityEngine;

public class iTween
{
    public enum EaseType
    {
        linear,
        easeInOutCubic,
    }

    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            table[args[i]] = args[i + 1];
        }
        return table;
    }

    /// <summary>
    /// Moves the object to the end of its "path", or to its "position".
    /// </summary>
    public static void MoveTo(GameObject target, Hashtable args)
    {
        if (target == null || args == null)
            return;

        Vector3[] path = args["path"] as Vector3[];
        if (path != null && path.Length > 0)
            target.transform.position = path[path.Length - 1];
        else if (args["position"] is Vector3)
            target.transform.position = (Vector3)args["position"];
    }

    /// <summary>
    /// Turns the object by amount whole turns about each axis.
    /// </summary>
    public static void RotateBy(GameObject target, Vector3 amount, float time)
    {
        if (target == null)
            return;

        target.transform.Rotate(amount * 360f);
    }
}
