// Stand-in for NGUI's NGUIMath: the bounds of the widgets under a transform, in another's space.
using UnityEngine;

public static class NGUIMath
{
    public static Bounds CalculateRelativeWidgetBounds(Transform relativeTo, Transform content)
    {
        if (content == null || relativeTo == null)
        {
            return new Bounds(Vector3.zero, Vector3.zero);
        }

        UIWidget[] widgets = content.GetComponentsInChildren<UIWidget>(false);
        bool found = false;
        Vector3 min = Vector3.zero;
        Vector3 max = Vector3.zero;

        for (int i = 0; i < widgets.Length; i++)
        {
            if (!widgets[i].enabled)
            {
                continue;
            }

            Vector3[] corners = widgets[i].worldCorners;
            for (int j = 0; j < corners.Length; j++)
            {
                Vector3 v = relativeTo.InverseTransformPoint(corners[j]);
                if (!found)
                {
                    min = v;
                    max = v;
                    found = true;
                }
                else
                {
                    min = Vector3.Min(min, v);
                    max = Vector3.Max(max, v);
                }
            }
        }

        if (!found)
        {
            return new Bounds(Vector3.zero, Vector3.zero);
        }

        return new Bounds((min + max) * 0.5f, max - min);
    }
}
