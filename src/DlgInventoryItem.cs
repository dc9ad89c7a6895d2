
/// <summary>
/// The slot of one item: its icon, its count (shown above one) and its quality frame. A slot of a
/// pack also knows its place and whether it holds an item.
/// </summary>
public class DlgInventoryItem : DlgObject
{
    public enum State
    {
        Empty,
        Occupied,
    }

    public UISprite _iconSprite;
    public UILabel _countLabel;
    public UISprite _qualitySprite;

    public const string QUALITY_SPRITE_PREFIX = "Quality_";

    private UEIvtrItem mItem;
    private State mState = State.Empty;
    private int mSlot = -1;

    public State IvtrSlotState
    {
        get { return mState; }
    }

    public UEIvtrItem IvtrItem
    {
        get { return mItem; }
    }

    public int Slot
    {
        get { return mSlot; }
    }

    public void SetItem(UEIvtrItem item)
    {
        SetItem(item, item != null ? item.Count : 0);
    }

    public void SetItem(uint tid)
    {
        SetItem(tid, -1);
    }

    public void SetItem(uint tid, int count)
    {
        SetItem(UEIvtrItem.CreateItem(tid, 0, 1), count);
    }

    // count: the number shown; -1 shows the item's own count.
    public virtual void SetItem(UEIvtrItem item, int count)
    {
        mItem = item;
        mState = item != null ? State.Occupied : State.Empty;

        if (_iconSprite != null)
        {
            _iconSprite.gameObject.SetActive(item != null);
            if (item != null)
            {
                UEUITools.SetSpriteName(_iconSprite, item.GetIconName());
            }
        }

        if (_countLabel != null)
        {
            int shown = count < 0 && item != null ? item.Count : count;
            _countLabel.text = shown > 1 ? shown.ToString() : string.Empty;
        }

        AddQualityEffect(item != null ? item.Quality : -1);
    }

    public void SetItem(int slot, State state, UEIvtrItem item)
    {
        mSlot = slot;
        SetItem(state == State.Occupied ? item : null, -1);
    }

    // A quality below zero shows no frame.
    public void AddQualityEffect(int quality)
    {
        if (_qualitySprite == null)
        {
            return;
        }

        _qualitySprite.gameObject.SetActive(quality >= 0);
        if (quality >= 0)
        {
            _qualitySprite.spriteName = QUALITY_SPRITE_PREFIX + quality;
        }
    }
}
