/*
 * Handlers for bind-partner replies. One turns the bind result code into a message box. The other
 * rebuilds the welfare manager's bound and bind lists from the reply, then refreshes whichever of
 * the two dialogs showing them is open. RegisterPrtclWelfare binds both handlers to a
 * ProtocolHandler.
 */
using System.Collections.Generic;
using System.Text;
using LANRAREL;

public class UEPrtclWelfare
{
    /// <summary>
    /// 绑定返利（组队）回复。
    /// </summary>
    public static int On_Protocol_PlayerBindPartner_Re(Protocol protocol)
    {
        // A direct cast, so a protocol of another type throws InvalidCastException here rather
        // than giving null.
        PlayerBindPartner_Re p = (PlayerBindPartner_Re)protocol;

        // Success shows the OK box and returns early; every other path also ends by returning 0.
        if (p.retcode == 0)
        {
            UEGlobal.PopupMsgBox(DlgMsgBox.MB_STYLE.OK, UEGlobal.GetString("BIND_OK_DESC"), UEGlobal.GetString("BIND_OK_TITLE"), null);
            return 0;
        }
        else if (p.retcode == 1255)
        {
            UEGlobal.PopupMsgBox(DlgMsgBox.MB_STYLE.OK, UEGlobal.GetString("BIND_TIME_LIMIT_DESC"), UEGlobal.GetString("BIND_TIME_LIMIT_TITLE"), null);
        }
		else if (p.retcode == 1257)
		{
			UEGlobal.PopupMsgBox(DlgMsgBox.MB_STYLE.OK, UEGlobal.GetString("BOUND_TIME_LIMIT_DESC"), UEGlobal.GetString("BIND_TIME_LIMIT_TITLE"), null);
		}
        else if (p.retcode == 1252)
        {
            UEGlobal.PopupMsgBox(DlgMsgBox.MB_STYLE.OK, UEGlobal.GetString("BIND_ERR_SELF"), UEGlobal.GetString("BIND_FAIL_TITLE"), null);
        }
        else
        {
            // Any other code falls back to the generic network error text for that code.
            UEGlobal.PopupMsgBox(DlgMsgBox.MB_STYLE.OK, UEGlobal.GetNetErrorMsg((NET_ERROR)p.retcode), UEGlobal.GetString("BIND_FAIL_TITLE"), null);
        }

        return 0;
    }

    /// <summary>
    /// 绑定与被绑定角色回复。
    /// </summary>
    public static int On_Protocol_GetRoleBindRe(Protocol protocol)
    {
        GetRoleBindInfo_Re p = (GetRoleBindInfo_Re)protocol;

        UEWelfareMan man = UEGlobal.GetWelfareMan();
        if (man != null)
        {
            // An existing list is cleared and refilled in place rather than replaced, so the same
            // list object persists across replies.
            if (man.RoleBoundInfo == null)
            {
                man.RoleBoundInfo = new List<LANRAREL.Rpcdata.RoleBindDetail>();
            }
            else
            {
                man.RoleBoundInfo.Clear();
            }

			// A null list from the reply leaves the manager's list empty.
			if (p.bound_list != null)
            {
				for (int i = 0; i < p.bound_list.Count; i++)
					man.RoleBoundInfo.Add((p.bound_list[i] as LANRAREL.Rpcdata.RoleBindDetail));
            }

            // The bind list follows the same create-or-clear rule as the bound list above.
            if (man.RoleBindInfo == null)
            {
                man.RoleBindInfo = new List<LANRAREL.Rpcdata.RoleBindDetail>();
            }
            else
            {
                man.RoleBindInfo.Clear();
            }

			if (p.bind_list != null)
            {
				for (int i = 0; i < p.bind_list.Count; i++)
					man.RoleBindInfo.Add((p.bind_list[i] as LANRAREL.Rpcdata.RoleBindDetail));
            }

            // Each dialog is refreshed only if it is currently open, after both lists are rebuilt.
            DlgWelfareReturnBind dlgBind = UEGlobal.GetUIMan().GetDialog<DlgWelfareReturnBind>();
            if (dlgBind != null)
                 dlgBind.RefreshBindInfo();

            DlgWelfareReturnBound dlgBound = UEGlobal.GetUIMan().GetDialog<DlgWelfareReturnBound>();
            if (dlgBound != null)
                dlgBound.RefreshBoundInfo();
        }

        return 0;
    }

    /// <summary>
    /// 注册协议。
    /// </summary>
    public static void RegisterPrtclWelfare(LANRAREL.ProtocolHandler handler)
    {
        if (handler == null)
            return;

        handler.RegisterHandler(3056, new LANRAREL.HandlerStub(On_Protocol_PlayerBindPartner_Re, 2));
        handler.RegisterHandler(3068, new LANRAREL.HandlerStub(On_Protocol_GetRoleBindRe, 2));
    }
}
