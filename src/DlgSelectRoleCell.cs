using UnityEngine;

/// <summary>
/// One role of the account on the role list: its name and level, or the place of a role still to
/// be created. Its profession's name is shown as a sprite, one for the selected cell and one for
/// the others.
/// </summary>
public class DlgSelectRoleCell : DlgGridCell
{
    public const string PROF_NAME_SPRITE = "ProfName_{0}";
    public const string PROF_NAME_SPRITE_SELECTED = "ProfName_{0}_Select";

    public UILabel _nameLabel;
    public UILabel _levelLabel;
    public GameObject _emptyNode;

    public LANRAREL.Rpcdata.NetRoleInfo RoleInfo;

    public void Init(LANRAREL.Rpcdata.NetRoleInfo info)
    {
        RoleInfo = info;

        if (_nameLabel != null)
        {
            _nameLabel.text = info != null ? info.name.getString("UNICODE") : string.Empty;
        }

        if (_levelLabel != null)
        {
            _levelLabel.text = info != null ? UIUtility.GetLevelText(info.level) : string.Empty;
        }

        if (_emptyNode != null)
        {
            _emptyNode.SetActive(info == null);
        }
    }

    // An empty cell leads to the creation of a role.
    protected override void OnClick()
    {
        if (RoleInfo == null && IsEnable())
        {
            UELogin.Get().SetLoginState(UELogin.LOGIN_STATE.LS_CREATE);
            return;
        }

        base.OnClick();
    }

    public string GetProfNameSprite(bool selected)
    {
        if (RoleInfo == null)
        {
            return string.Empty;
        }
        return string.Format(selected ? PROF_NAME_SPRITE_SELECTED : PROF_NAME_SPRITE, RoleInfo.prof);
    }
}
