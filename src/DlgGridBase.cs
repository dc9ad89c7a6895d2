using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Lays the children of its object out one cell apart: in a column when sorted vertically, else in
/// a row. Inactive children take no place when hideInactive is set.
/// </summary>
public class DlgGridBase : MonoBehaviour
{
    public enum Sorting
    {
        None,
        Horizontal,
        Vertical,
    }

    public Sorting sorting = Sorting.None;
    public bool hideInactive = false;
    public float cellWidth = 200f;
    public float cellHeight = 200f;

    public void Reposition()
    {
        List<Transform> list = new List<Transform>();
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform t = transform.GetChild(i);
            if (!hideInactive || t.gameObject.activeSelf)
            {
                list.Add(t);
            }
        }

        for (int i = 0; i < list.Count; i++)
        {
            Vector3 pos = list[i].localPosition;
            if (sorting == Sorting.Vertical)
            {
                list[i].localPosition = new Vector3(0f, -cellHeight * i, pos.z);
            }
            else
            {
                list[i].localPosition = new Vector3(cellWidth * i, 0f, pos.z);
            }
        }
    }
}
