using UnityEngine;

/// <summary>
/// One cell of a grid, scroll or tab view: a button whose click selects it in its view. Its
/// _cellComponents are the objects whose components the view's callbacks fill, by slot. Its child
/// named Selected shows while it is selected.
/// </summary>
public class DlgGridCell : DlgButton
{
    public const string SELECTED_NAME = "Selected";

    public GameObject[] _cellComponents;

    private DlgGridViewBase mOwner;
    private int mCellIndex = -1;

    public int CellIndex
    {
        get { return mCellIndex; }
    }

    public void SetOwner(DlgGridViewBase owner, int index)
    {
        mOwner = owner;
        mCellIndex = index;
    }

    public T GetCellComponent<T>(int slot) where T : Component
    {
        if (_cellComponents == null || slot < 0 || slot >= _cellComponents.Length || _cellComponents[slot] == null)
        {
            return null;
        }

        return _cellComponents[slot].GetComponent<T>();
    }

    public T GetCellComponent<T>(string name) where T : Component
    {
        if (_cellComponents != null)
        {
            for (int i = 0; i < _cellComponents.Length; i++)
            {
                if (_cellComponents[i] != null && _cellComponents[i].name == name)
                {
                    return _cellComponents[i].GetComponent<T>();
                }
            }
        }

        return UEMonoTools.GetComponentInChildrenByName<T>(gameObject, name, true);
    }

    public virtual void OnSelected(bool isSelected)
    {
        Transform mark = transform.Find(SELECTED_NAME);
        if (mark != null)
        {
            mark.gameObject.SetActive(isSelected);
        }
    }

    protected override void OnClick()
    {
        if (!IsEnable())
        {
            return;
        }

        base.OnClick();
        if (mOwner != null)
        {
            mOwner.OnCellClick(this);
        }
    }
}
