/*
 * Keeps the state of each line of a head dialog in dictionaries keyed by HeadDlgType: its text,
 * shown flag, colour and an optional child component. A line counts as shown only when its own
 * flag is true and the whole dialog is shown through ShowAll. SetShow applies that rule to the
 * line's component at once, while ShowAll only toggles this GameObject. Line components are
 * created lazily as children of this object, and head sprites are kept in an ordered list.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The dialog over an object's head: one line per HeadDlgType (name, title, league, hp bar,
/// skill bar...), each with its text, colour and shown state, plus sprites and speech bubbles.
/// </summary>
public class UEHeadDlgMan : MonoBehaviour
{
    /// <summary>
    /// Values run from 0 upward in declaration order, so Name is 0 and Buff is 9.
    /// </summary>
    public enum HeadDlgType
    {
        Name = 0,
        ID,
        State,
        Prefix,
        Postfix,
        LeagueName,
        PlayerTitle,
        Hp,
        Skill,
        Buff,
    }

    // Without a time a bubble stays this long.
    public const int DEFAULT_POP_TIME = 3000;

    private Dictionary<HeadDlgType, string> mTexts = new Dictionary<HeadDlgType, string>();
    private Dictionary<HeadDlgType, bool> mShows = new Dictionary<HeadDlgType, bool>();
    private Dictionary<HeadDlgType, Color32> mColors = new Dictionary<HeadDlgType, Color32>();
    /// <summary>
    /// Only types for which Get3DTextInstance created a component have an entry here.
    /// </summary>
    private Dictionary<HeadDlgType, MonoBehaviour> mInstances = new Dictionary<HeadDlgType, MonoBehaviour>();
    private List<UISprite> mSprites = new List<UISprite>();
    private DlgBuffCell mBuffCell;

    public bool ShowingAll { get; private set; }
    public int TitleID { get; private set; }
    public int MilitaryTitleBigLevel { get; private set; }
    public int MilitaryTitleSmallLevel { get; private set; }
    public string PopText { get; private set; }
    public int PopTime { get; private set; }

    public string GetText(HeadDlgType type)
    {
        string text;
        // A type that was never set returns an empty string, never null.
        return mTexts.TryGetValue(type, out text) ? text : string.Empty;
    }

    public bool IsShow(HeadDlgType type)
    {
        bool show;
        // A missing entry counts as hidden, and so does every line while ShowingAll is false.
        return ShowingAll && mShows.TryGetValue(type, out show) && show;
    }

    public void SetText(HeadDlgType type, string text)
    {
        mTexts[type] = text;
    }

    public void SetShow(HeadDlgType type, bool show)
    {
        mShows[type] = show;
        MonoBehaviour inst;
        if (mInstances.TryGetValue(type, out inst) && inst != null)
        {
            // The component is activated only if the dialog as a whole is showing too. ShowAll
            // does not reapply these per-line flags later.
            inst.gameObject.SetActive(show && ShowingAll);
        }
    }

    public void SetColor(HeadDlgType type, Color32 color)
    {
        mColors[type] = color;
    }

    public void ShowAll(bool show)
    {
        ShowingAll = show;
        // Hiding the whole GameObject hides every child line and sprite without touching their
        // stored flags.
        gameObject.SetActive(show);
    }

    /// <summary>
    /// Shows the title id of the player cid; an id of 0 has nothing to show.
    /// </summary>
    public bool SetTitleID(HeadDlgType type, int id, long cid)
    {
        TitleID = id;
        // Negative ids are treated like 0. For example, -3 gives empty text and a result of false.
        SetText(type, id > 0 ? id.ToString() : string.Empty);
        return id > 0;
    }

    public void SetMilitaryTitle(HeadDlgType type, int bigLevel, int smallLevel)
    {
        MilitaryTitleBigLevel = bigLevel;
        MilitaryTitleSmallLevel = smallLevel;
    }

    /// <summary>
    /// The line's own component (name, hp bar or skill bar), made on first asking.
    /// </summary>
    public MonoBehaviour Get3DTextInstance(HeadDlgType type)
    {
        MonoBehaviour inst = TryGet3DTextInstance(type);
        if (inst != null)
            return inst;
        // The new child is named after the enum value, such as "Hp", and is parented under this
        // dialog.
        GameObject go = new GameObject(type.ToString());
        go.transform.parent = transform;
        switch (type)
        {
            case HeadDlgType.Name: inst = go.AddComponent<UEHeadDlgName>(); break;
            case HeadDlgType.Hp: inst = go.AddComponent<UEHeadDlgHp>(); break;
            case HeadDlgType.Skill: inst = go.AddComponent<UEHeadDlgSkill>(); break;
            // Only Name, Hp and Skill have a component. Other types return null and store nothing
            // in mInstances.
            default: return null;
        }
        mInstances[type] = inst;
        return inst;
    }

    /// <summary>
    /// A lookup only: it returns null when no component was made for this type.
    /// </summary>
    public MonoBehaviour TryGet3DTextInstance(HeadDlgType type)
    {
        MonoBehaviour inst;
        mInstances.TryGetValue(type, out inst);
        return inst;
    }

    public DlgBuffCell GetBuffCell()
    {
        return mBuffCell;
    }

    public UISprite AddHeadSprite(string spriteName, bool front)
    {
        GameObject go = new GameObject(spriteName);
        go.transform.parent = transform;
        UISprite sp = go.AddComponent<UISprite>();
        sp.spriteName = spriteName;
        // A front sprite goes to index 0 and so comes before the sprites already in the list.
        // Otherwise the sprite is appended at the end.
        if (front)
            mSprites.Insert(0, sp);
        else
            mSprites.Add(sp);
        return sp;
    }

    public void DeleteHeadSprite(UISprite sp)
    {
        // The GameObject is destroyed only if the sprite was in this dialog's list. Unknown
        // sprites are left alone.
        if (mSprites.Remove(sp))
        {
            Destroy(sp.gameObject);
        }
    }

    public void PopInfo(string text, int time)
    {
        PopText = text;
        // Only a negative time falls back to the default. For example, -1 becomes 3000, while 0
        // stays 0.
        PopTime = time < 0 ? DEFAULT_POP_TIME : time;
    }
}
