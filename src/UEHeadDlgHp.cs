using UnityEngine;

/// <summary>
/// The hp bar over a head; it shows marked while its object is the host's target.
/// </summary>
public class UEHeadDlgHp : MonoBehaviour
{
    public bool Selected { get; private set; }

    public void SetSelect(bool select)
    {
        Selected = select;
    }
}
