using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The name line over a head, with its flag sprites (team leader, team member).
/// </summary>
public class UEHeadDlgName : MonoBehaviour
{
    private List<UISprite> mSprites = new List<UISprite>();

    public UISprite AddHeadSP(string spriteName, bool front = false)
    {
        GameObject go = new GameObject(spriteName);
        go.transform.parent = transform;
        UISprite sp = go.AddComponent<UISprite>();
        sp.spriteName = spriteName;
        if (front)
            mSprites.Insert(0, sp);
        else
            mSprites.Add(sp);
        return sp;
    }

    public void DeleteHeadSp(UISprite sp)
    {
        if (sp != null && mSprites.Remove(sp))
        {
            Destroy(sp.gameObject);
        }
    }
}
