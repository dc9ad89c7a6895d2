using System.Collections.Generic;
using LANRAREL.Rpcdata;

/// <summary>
/// The host's black list: one cell each with the role's name and level; the one chosen is taken
/// off it. It follows the list the friend manager keeps.
/// </summary>
public class DlgChatBlack : DlgPanel
{
    public DlgScrollView _blackView;
    public DlgButton RemoveBtn;

    private List<BlackInfo> mBlacks = new List<BlackInfo>();
    private long mChosen;

    public override void OnInit()
    {
        base.OnInit();
        RemoveBtn.SetOnClickCallback(delegate() { UEC2SDlv.DelFromBlackList(mChosen); });
    }

    public override void OnShow()
    {
        base.OnShow();
        UpdateView();
    }

    protected override void Tick()
    {
        base.Tick();
        UEFriendMan friendMan = UEGlobal.GetFriendMan();
        if (friendMan != null && friendMan.GetBlackList().Count != mBlacks.Count)
        {
            UpdateView();
        }
    }

    public void UpdateView()
    {
        UEFriendMan friendMan = UEGlobal.GetFriendMan();
        mBlacks = friendMan != null ? friendMan.GetBlackList() : new List<BlackInfo>();
        _blackView.Init(mBlacks.Count, OnBlackCellCreate, delegate(DlgGridCell cell, int index) { mChosen = mBlacks[index].roleid; });
        _blackView.UpdateView();
    }

    private void OnBlackCellCreate(DlgGridCell cell, int index)
    {
        cell.GetCellComponent<UILabel>(0).text = UEDataUtil.UnmarshalString(mBlacks[index].name);
        cell.GetCellComponent<UILabel>(1).text = mBlacks[index].level.ToString();
    }
}
