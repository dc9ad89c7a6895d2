/*
 * Keeps the registered dialog classes and their UIStage in static state. Init copies them into one
 * UIStage per stage, and the single instance tracks the open dialogs and the UI effects.
 * OpenDialog reuses an open dialog of the exact type, or instantiates its prefab under DlgRoot,
 * lists it, then calls Create and Show. Only OnDialogClosed removes a dialog from the open list.
 * ChangeStage closes the open dialogs of the stage being left. Register calls must come before
 * Init to be put in a stage.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using BelraVex;

/// <summary>
/// Opens, finds and closes the dialogs. A registered dialog's view is the prefab at
/// DIALOG_PATH + its class name; opening one makes it under the UI root, runs its OnCreate,
/// OnInit and OnPostInit once and shows it (OnShow). One of each dialog is open at a time.
/// </summary>
public class UIManager
{
    public enum UIGestureType
    {
        Click,
        Max,
    }

    /// <summary>
    /// A dialog's prefab path is this prefix followed by its class name, so DlgMain gives
    /// "Interface&amp;Dialog&amp;DlgMain".
    /// </summary>
    public const string DIALOG_PATH = "Interface&Dialog&";

    private static UIManager msInstance = null;
    /// <summary>
    /// Static, so registrations survive ReleaseInstance; registering a type again moves it to the
    /// later stage.
    /// </summary>
    private static Dictionary<Type, UIStage.UIStageType> msRegistered = new Dictionary<Type, UIStage.UIStageType>();
    /// <summary>
    /// Static, so it outlives ReleaseInstance; only SetLastHitButton changes it.
    /// </summary>
    private static DlgButton msLastHitButton = null;

    /// <summary>
    /// Starts at Login, so a first ChangeStage(Login) returns at once without closing anything.
    /// </summary>
    private UIStage.UIStageType mCurStage = UIStage.UIStageType.Login;
    private Dictionary<UIStage.UIStageType, UIStage> mStages = new Dictionary<UIStage.UIStageType, UIStage>();
    private List<DlgPanel> mDialogs = new List<DlgPanel>();
    /// <summary>
    /// At most one effect per name; AddEffect releases any earlier one of that name.
    /// </summary>
    private Dictionary<string, UIEffect> mEffects = new Dictionary<string, UIEffect>();

    public static UIManager Instance
    {
        get
        {
            if (msInstance == null)
            {
                msInstance = new UIManager();
            }
            return msInstance;
        }
    }

    /// <summary>
    /// Closes all dialogs and releases all effects before the instance is dropped, so the next
    /// Instance starts empty while the registrations remain.
    /// </summary>
    public static void ReleaseInstance()
    {
        if (msInstance != null)
        {
            msInstance.Release();
            msInstance = null;
        }
    }

    /// <summary>
    /// OpenDialog checks only this map, so a type registered after Init can be opened but belongs
    /// to no stage until Init runs again.
    /// </summary>
    public static void Register<T>(UIStage.UIStageType stage) where T : DlgPanel
    {
        msRegistered[typeof(T)] = stage;
    }

    public static void SetLastHitButton(DlgButton button)
    {
        msLastHitButton = button;
    }

    public void Init()
    {
        // Called before the stages are built from msRegistered, so any registrations it makes are
        // included.
        UIConfig.Register();

        // Rebuilt from scratch, so Init can run again after new registrations.
        mStages.Clear();
        foreach (KeyValuePair<Type, UIStage.UIStageType> pair in msRegistered)
        {
            UIStage stage;
            if (!mStages.TryGetValue(pair.Value, out stage))
            {
                stage = new UIStage(pair.Value);
                mStages.Add(pair.Value, stage);
            }
            stage.Add(pair.Key);
        }
    }

    /// <summary>
    /// Only dialogs whose class is registered under the stage being left are closed; dialogs of
    /// other stages stay open.
    /// </summary>
    public void ChangeStage(UIStage.UIStageType stage)
    {
        if (stage == mCurStage)
        {
            return;
        }

        UIStage old;
        if (mStages.TryGetValue(mCurStage, out old))
        {
            // A copy, because Close may lead to OnDialogClosed removing entries from mDialogs
            // while the loop runs.
            DlgPanel[] dialogs = mDialogs.ToArray();
            for (int i = 0; i < dialogs.Length; i++)
            {
                if (dialogs[i] != null && old.Contains(dialogs[i].GetType()))
                {
                    dialogs[i].Close();
                }
            }
        }

        mCurStage = stage;
    }

    public T OpenDialog<T>(bool fromBundle = false) where T : DlgPanel
    {
        // FindPanel matches the exact type, so an open subclass of T is not reused.
        T dlg = FindPanel(typeof(T)) as T;
        if (dlg != null)
        {
            dlg.Show(true);
            return dlg;
        }

        // Checked after the reuse step, so an open dialog is shown again without this check.
        if (!msRegistered.ContainsKey(typeof(T)))
        {
            UELogMan.LogError("UIManager.OpenDialog: " + typeof(T).Name + " is not registered", LoggerFile.LF_DEFAULT);
            return null;
        }

        string path = DIALOG_PATH + typeof(T).Name;
        GameObject prefab = UEUITools.GetPanelPrefab(path, fromBundle);
        if (prefab == null)
        {
            UELogMan.LogError("UIManager.OpenDialog: no view at " + path, LoggerFile.LF_DEFAULT);
            return null;
        }

        GameObject go = UnityEngine.Object.Instantiate(prefab, DlgRoot.Instance.transform) as GameObject;
        go.name = typeof(T).Name;
        dlg = go.GetComponent<T>();
        // The prefab has no T component: the instance is destroyed so no stray view is left under
        // DlgRoot.
        if (dlg == null)
        {
            UELogMan.LogError("UIManager.OpenDialog: the view at " + path + " has no " + typeof(T).Name, LoggerFile.LF_DEFAULT);
            UnityEngine.Object.Destroy(go);
            return null;
        }

        // From here FindPanel returns this instance, so a second OpenDialog<T> only shows it
        // again.
        mDialogs.Add(dlg);
        dlg.Create();
        dlg.Show(true);
        return dlg;
    }

    // An open dialog of type T, or the first child part of type T in the open dialogs.
    public T GetDialog<T>() where T : DlgChild
    {
        DlgPanel panel = FindPanel(typeof(T));
        if (panel != null)
        {
            return panel as T;
        }

        // Searches each open dialog's hierarchy, inactive objects included, in the order the
        // dialogs were opened.
        for (int i = 0; i < mDialogs.Count; i++)
        {
            if (mDialogs[i] == null)
            {
                continue;
            }

            T child = mDialogs[i].GetComponentInChildren<T>(true);
            if (child != null)
            {
                return child;
            }
        }
        return null;
    }

    /// <summary>
    /// Two passes, both by short class name: first the open dialogs themselves, then DlgPanel
    /// components anywhere in their hierarchies, inactive ones included.
    /// </summary>
    public DlgPanel GetDialog(string className)
    {
        for (int i = 0; i < mDialogs.Count; i++)
        {
            if (mDialogs[i] != null && mDialogs[i].GetType().Name == className)
            {
                return mDialogs[i];
            }
        }

        for (int i = 0; i < mDialogs.Count; i++)
        {
            if (mDialogs[i] == null)
            {
                continue;
            }

            DlgPanel[] children = mDialogs[i].GetComponentsInChildren<DlgPanel>(true);
            for (int j = 0; j < children.Length; j++)
            {
                if (children[j].GetType().Name == className)
                {
                    return children[j];
                }
            }
        }
        return null;
    }

    public void CloseDialog<T>() where T : DlgPanel
    {
        // GetDialog<T> can also return a DlgPanel nested inside another open dialog, which is then
        // the one closed.
        T dlg = GetDialog<T>();
        if (dlg != null)
        {
            dlg.Close();
        }
    }

    public void HideDialog<T>() where T : DlgPanel
    {
        // Hide leaves the dialog in mDialogs, since only OnDialogClosed removes entries.
        T dlg = GetDialog<T>();
        if (dlg != null)
        {
            dlg.Hide();
        }
    }

    // Closes every open dialog whose class is not named in exceptDialogs.
    public void CloseAllDialogBut(List<string> exceptDialogs)
    {
        // Copied for the same reason as in ChangeStage: closing can shrink mDialogs.
        DlgPanel[] dialogs = mDialogs.ToArray();
        for (int i = 0; i < dialogs.Length; i++)
        {
            // A null list closes every open dialog; names are matched against the short class
            // name.
            if (dialogs[i] != null && (exceptDialogs == null || !exceptDialogs.Contains(dialogs[i].GetType().Name)))
            {
                dialogs[i].Close();
            }
        }
    }

    public void OnDialogClosed(DlgPanel dlg)
    {
        // Removes only the first matching entry; OpenDialog keeps at most one dialog per type.
        mDialogs.Remove(dlg);
    }

    public DlgButton GetLastHitButton()
    {
        return msLastHitButton;
    }

    // One effect of a name at a time: adding it again replaces the one shown. An effect that its
    // view names none of shows nothing.
    public void AddEffect(string name, Transform parent, DelegateAddEffect callback = null, object param = null, int depth = -1)
    {
        // Null or empty names are ignored, and no callback is called for them.
        if (string.IsNullOrEmpty(name))
        {
            return;
        }
        // Releasing first destroys the old effect's object and keeps the Add below from throwing
        // on a duplicate key.
        ReleaseEffect(name);

        UIEffect effect = new UIEffect(name, parent, callback, param, depth);
        // Added before Load, so a callback that runs during Load can already find it through
        // ReleaseEffect(name).
        mEffects.Add(name, effect);
        effect.Load();
    }

    public void ReleaseEffect(string name)
    {
        UIEffect effect;
        if (!string.IsNullOrEmpty(name) && mEffects.TryGetValue(name, out effect))
        {
            // Removed from the map before Release so the name is free even while the asset is
            // being released.
            mEffects.Remove(name);
            effect.Release();
        }
    }

    private DlgPanel FindPanel(Type type)
    {
        for (int i = 0; i < mDialogs.Count; i++)
        {
            if (mDialogs[i] != null && mDialogs[i].GetType() == type)
            {
                return mDialogs[i];
            }
        }
        return null;
    }

    private void Release()
    {
        CloseAllDialogBut(null);

        // Names are copied first because ReleaseEffect removes entries from mEffects, which cannot
        // change while its keys are enumerated.
        string[] names = new string[mEffects.Count];
        mEffects.Keys.CopyTo(names, 0);
        for (int i = 0; i < names.Length; i++)
        {
            ReleaseEffect(names[i]);
        }
    }
}
