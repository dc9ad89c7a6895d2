/*
 * A single list of atlases, made on first use: AddAtlas adds each atlas once and ignores null, and
 * GetAtlasBySpriteName returns the first atlas, in the order they were added, whose GetSprite
 * finds the name, or null.
 */
using System.Collections.Generic;

/// <summary>
/// The atlases that the loaded dialogs use, and which one holds a sprite.
/// </summary>
public class UIAtlasMan
{
    /// <summary>
    /// Made on first use of Instance and never reset, so every atlas added stays listed.
    /// </summary>
    private static UIAtlasMan msInstance = null;

    private List<UIAtlas> mAtlases = new List<UIAtlas>();

    public static UIAtlasMan Instance
    {
        get
        {
            if (msInstance == null)
            {
                msInstance = new UIAtlasMan();
            }
            return msInstance;
        }
    }

    public void AddAtlas(UIAtlas atlas)
    {
        if (atlas != null && !mAtlases.Contains(atlas))
        {
            mAtlases.Add(atlas);
        }
    }

    public UIAtlas GetAtlasBySpriteName(string spriteName)
    {
        for (int i = 0; i < mAtlases.Count; i++)
        {
            if (mAtlases[i] != null && mAtlases[i].GetSprite(spriteName) != null)
            {
                return mAtlases[i];
            }
        }
        return null;
    }
}
