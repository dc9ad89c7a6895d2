// Stand-in for NGUI's UIPanel: the widgets' container, with its alpha and corners.
using UnityEngine;

public class UIPanel : UIRect
{
    private float mAlpha = 1f;

    public override float alpha
    {
        get { return mAlpha; }
        set { mAlpha = Mathf.Clamp01(value); }
    }

    public override Vector3[] worldCorners
    {
        get
        {
            Vector3 p = transform.position;
            return new Vector3[] { p, p, p, p };
        }
    }
}
