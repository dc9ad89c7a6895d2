using UnityEngine;

/// <summary>
/// On a view's root: the atlases that the view's sprites come from, handed to UIAtlasMan when the
/// view is loaded.
/// </summary>
public class UIResConfig : MonoBehaviour
{
    public UIAtlas[] _atlases;

    public void Load()
    {
        if (_atlases == null)
        {
            return;
        }

        for (int i = 0; i < _atlases.Length; i++)
        {
            UIAtlasMan.Instance.AddAtlas(_atlases[i]);
        }
    }
}
