// Stand-in for NGUI's UIInput: keeps the text typed into it.
using UnityEngine;

public class UIInput : MonoBehaviour
{
    private string mValue = string.Empty;

    public string value
    {
        get { return mValue; }
        set { mValue = value ?? string.Empty; }
    }
}
