// Stand-in for NGUI's UILabel: keeps its text; finds the [url=...] link at a point inside it.
using UnityEngine;

public class UILabel : UIWidget
{
    [SerializeField]
    protected string mText = string.Empty;

    public string text
    {
        get { return mText; }
        set { mText = value ?? string.Empty; }
    }

    public void AssumeNaturalSize()
    {
    }

    // Nothing is laid out, so a point inside the label finds the first link of its text.
    public string GetUrlAtPosition(Vector3 worldPos)
    {
        Vector3[] corners = worldCorners;
        if (worldPos.x < corners[0].x || worldPos.x > corners[2].x || worldPos.y < corners[0].y || worldPos.y > corners[2].y)
        {
            return null;
        }

        int start = mText.IndexOf("[url=");
        if (start < 0)
        {
            return null;
        }

        start += 5;
        int end = mText.IndexOf(']', start);
        return end < 0 ? null : mText.Substring(start, end - start);
    }
}
