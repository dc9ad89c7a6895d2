/*
 * Shows one polish property as a tab cell: a null property hides the cell, otherwise the label
 * gets the property's description and one of three state roots is made visible. An index that has
 * already been polished takes priority over the parent view's current selection.
 */
using UnityEngine;

public class DlgEquipPolishCell : DlgTabCell
{
    public int AniGroupId = 3;
    public UILabel label;
    public GameObject normalRoot;
    public GameObject selectRoot;
    public GameObject unselectRoot;
    private DlgSimpleTabView parent;

    public DlgEquipPolishCell()
    {
    }

    public void PlayAni()
    {
        // The tween group is reset before it is played, so each call restarts the animation from
        // its beginning.
        UEUITools.ResetTween(this, this.AniGroupId, true, false);
        UEUITools.PlayTween(this, this.AniGroupId, true, null, false);
    }

    public void Init(DlgEquipPolish.PolishAddonProps addprops, DlgSimpleTabView parent, int HavePolishedIndex)
    {
        if (addprops == null)
        {
            base.Hide();
        }
        else
        {
            base.Show();
            if (this.label != null)
            {
                this.label.text = addprops.addprop.GetDesc();
            }
            // The roots are switched only when the parent view and all three roots are present;
            // otherwise only the label text changes.
            if (((parent != null) && (this.normalRoot != null)) && ((this.selectRoot != null) && (this.unselectRoot != null)))
            {
                // A negative HavePolishedIndex means nothing is polished yet, so the highlight
                // follows the parent view's selection. With HavePolishedIndex 2, the cell whose
                // OriginalIndex is 2 shows selectRoot and every other cell shows unselectRoot,
                // whatever the parent has selected.
                if (HavePolishedIndex >= 0)
                {
                    if (addprops.OriginalIndex == HavePolishedIndex)
                    {
                        this.normalRoot.active = false;
                        this.selectRoot.active = true;
                        this.unselectRoot.active = false;
                    }
                    else
                    {
                        this.normalRoot.active = false;
                        this.selectRoot.active = false;
                        this.unselectRoot.active = true;
                    }
                }
                else if (parent.GetSelectedCell() == this)
                {
                    this.normalRoot.active = false;
                    this.selectRoot.active = true;
                    this.unselectRoot.active = false;
                }
                else
                {
                    this.normalRoot.active = true;
                    this.selectRoot.active = false;
                    this.unselectRoot.active = false;
                }
            }
        }
    }
}
