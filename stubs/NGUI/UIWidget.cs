// Stand-in for NGUI's UIWidget (this project's copy, with SetGray): keeps colour, size and depth.
using UnityEngine;

public class UIWidget : UIRect
{
    protected Color mColor = Color.white;
    protected int mWidth = 100;
    protected int mHeight = 100;
    protected int mDepth = 0;

    protected bool mIsGray = false;

    public Color color
    {
        get { return mColor; }
        set { mColor = value; }
    }

    public override float alpha
    {
        get { return mColor.a; }
        set { mColor.a = value; }
    }

    public int width
    {
        get { return mWidth; }
        // There is no minimum here, unlike NGUI, which clamps the width to the widget's minWidth.
        set { mWidth = value; }
    }

    public int height
    {
        get { return mHeight; }
        set { mHeight = value; }
    }

    public int depth
    {
        get { return mDepth; }
        set { mDepth = value; }
    }

    public Vector2 localSize
    {
        get { return new Vector2(mWidth, mHeight); }
    }

    public bool isGray
    {
        get { return mIsGray; }
    }

    // The widget's pivot is its centre: the corners lie half a size from the transform's position.
    public override Vector3[] worldCorners
    {
        get
        {
            float x = mWidth * 0.5f;
            float y = mHeight * 0.5f;
            Transform t = transform;
            return new Vector3[]
            {
                t.TransformPoint(new Vector3(-x, -y, 0f)),
                t.TransformPoint(new Vector3(-x, y, 0f)),
                t.TransformPoint(new Vector3(x, y, 0f)),
                t.TransformPoint(new Vector3(x, -y, 0f)),
            };
        }
    }

    public Vector3 worldCenter
    {
        get { return transform.position; }
    }

    public virtual void SetGray(bool gray)
    {
        mIsGray = gray;
    }

    public void SetDimensions(int w, int h)
    {
        mWidth = w;
        mHeight = h;
    }

    public virtual void SetDirty()
    {
    }

    /// <summary>
    /// This stub does nothing, unlike NGUI, which rounds the local position to whole pixels.
    /// </summary>
    public virtual void MakePixelPerfect()
    {
    }
}
