// Stand-in for NGUI's example script SpinWithMouse: the transform that a drag turns.
using UnityEngine;

public class SpinWithMouse : MonoBehaviour
{
    public Transform target;
}
