using System;
using System.Collections.Generic;

/// <summary>
/// A stage of the UI and the dialogs registered under it. Changing stage closes the dialogs of the
/// stage left; the global dialogs belong to every stage.
/// </summary>
public class UIStage
{
    public enum UIStageType
    {
        Login,
        GlobalDialog,
        Game,
    }

    private List<Type> mDialogTypes = new List<Type>();

    public UIStageType StageType { get; private set; }

    public UIStage(UIStageType type)
    {
        StageType = type;
    }

    public void Add(Type dialogType)
    {
        if (!mDialogTypes.Contains(dialogType))
        {
            mDialogTypes.Add(dialogType);
        }
    }

    public bool Contains(Type dialogType)
    {
        return mDialogTypes.Contains(dialogType);
    }
}
