// Stand-in for NGUI's UIRect: the base of widgets and panels, with its alpha and world corners.
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
    public abstract float alpha { get; set; }

    public abstract Vector3[] worldCorners { get; }
}
