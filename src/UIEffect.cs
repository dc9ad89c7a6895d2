using UnityEngine;

/// <summary>
/// An effect shown on the UI: the prefab at Name, made under Parent once it has loaded, drawn at
/// Depth (-1: as the prefab has it). The callback hears of it once loaded, or at once when it is
/// never loaded.
/// </summary>
public class UIEffect
{
    public string Name { get; private set; }
    public Transform Parent { get; private set; }
    public object Param { get; private set; }
    public int Depth { get; private set; }
    public GameObject EffectObject { get; private set; }

    private DelegateAddEffect mCallback;
    private bool mReleased = false;

    public UIEffect(string name, Transform parent, DelegateAddEffect callback, object param, int depth)
    {
        Name = name;
        Parent = parent;
        Param = param;
        Depth = depth;
        mCallback = callback;
    }

    public void Load()
    {
        if (!UEUITools.GetAsset(Name, OnLoaded) && mCallback != null)
        {
            mCallback(this);
        }
    }

    private void OnLoaded(string path, object asset)
    {
        GameObject prefab = asset as GameObject;
        if (!mReleased && prefab != null && Parent != null)
        {
            EffectObject = UEMonoTools.CreateChild(Parent.gameObject, prefab);
            if (Depth >= 0)
            {
                UIWidget[] widgets = EffectObject.GetComponentsInChildren<UIWidget>(true);
                for (int i = 0; i < widgets.Length; i++)
                {
                    widgets[i].depth = Depth;
                }
            }
        }

        if (mCallback != null)
        {
            mCallback(this);
        }
    }

    public void Release()
    {
        mReleased = true;
        if (EffectObject != null)
        {
            UEMonoTools.Destroy(EffectObject);
            EffectObject = null;
        }
        UEUITools.ReleaseAsset(Name, OnLoaded);
    }
}
