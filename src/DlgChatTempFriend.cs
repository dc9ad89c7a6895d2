using System.Collections.Generic;
using LANRAREL.Rpcdata;

/// <summary>
/// The recent contacts: the roles the host talked with who are not his friends, one cell each with
/// the name, level and whether he is online, as the server answers when the window shows.
/// </summary>
public class DlgChatTempFriend : DlgPanel
{
    public DlgScrollView _tempView;

    private List<TempFriendInfo> mTemps = new List<TempFriendInfo>();

    public override void OnShow()
    {
        base.OnShow();
        UEC2SDlv.GetTempFriendList();
        UpdateView();
    }

    public void UpdateView()
    {
        UEFriendMan friendMan = UEGlobal.GetFriendMan();
        mTemps = friendMan != null ? friendMan.GetTempFriendList() : new List<TempFriendInfo>();
        _tempView.Init(mTemps.Count, OnTempCellCreate);
        _tempView.UpdateView();
    }

    private void OnTempCellCreate(DlgGridCell cell, int index)
    {
        cell.GetCellComponent<UILabel>(0).text = UEDataUtil.UnmarshalString(mTemps[index].name);
        cell.GetCellComponent<UILabel>(1).text = mTemps[index].level.ToString();
        cell.GetCellComponent<UISprite>(2).gameObject.SetActive(mTemps[index].blonline != 0);
    }
}
