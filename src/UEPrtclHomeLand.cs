/*
 * Routes homeland server replies to whichever dialogs are open. RegisterPrtclHomeLand binds each
 * reply id to a static handler, and each handler converts the protocol with as and forwards it to
 * its matching dialog if that dialog is found. Open-world list replies also update the homeland
 * manager before the auction filter page refreshes. Every handler returns 0, and replies that
 * arrive while their dialog is closed change nothing in that dialog.
 */
using UnityEngine;
using LANRAREL;


//家园协议处理
public class UEPrtclHomeLand
{
    /// <summary>
    /// 家园相关协议
    /// </summary>
    /// <param name="handler"></param>
    public static void RegisterPrtclHomeLand(ProtocolHandler handler)
    {
        // A null handler leaves every homeland reply unregistered.
        if (handler == null)
            return;

        handler.RegisterHandler(1532, new HandlerStub(On_Protocol_Normal_House_List_Get_Re));//可访问房屋
        handler.RegisterHandler(1534, new HandlerStub(On_Protocol_HomeAnnouncementUpdate_Re));//更新留言回复
        handler.RegisterHandler(1536, new HandlerStub(On_Protocol_HomeAnnouncementQuery_Re));//查询留言回复
        handler.RegisterHandler(1540, new HandlerStub(On_Protocol_HomeAccessUpdate_Re));//更新是否可访问回复
        handler.RegisterHandler(1538, new HandlerStub(On_Protocol_HomeMainTainInfo_Re));//维护信息查询
        handler.RegisterHandler(1544, new HandlerStub(On_Protocol_HomeOpenWorldList_Re));//批量获取开放世界
        handler.RegisterHandler(1556, new HandlerStub(On_Protocol_HomeWorldOpenCountDown_Re));//开放世界倒计时
        handler.RegisterHandler(1560, new HandlerStub(On_Protocol_HomeGetVisitorMessage_Re));//获取访客留言

    }

    static int On_Protocol_Normal_House_List_Get_Re(Protocol protocol)
    {
        // as yields null for a protocol of the wrong type, and that null is checked before the
        // visit dialog is looked up.
        NormalHouseListGet_Re rpc = protocol as NormalHouseListGet_Re;
        if (rpc != null)
        {
            DlgHomeVisitmain dlg = UIManager.Instance.GetDialog<DlgHomeVisitmain>();
            if (dlg != null)
            {
                dlg.UpdateData(rpc);
            }
        }
        return 0;
    }

    static int On_Protocol_HomeAnnouncementUpdate_Re(Protocol protocol)
    {

        HomeAnnouncementUpdate_Re rpc = (protocol as HomeAnnouncementUpdate_Re);
        DlgHomeInfo dlg = UIManager.Instance.GetDialog<DlgHomeInfo>();
        if (dlg != null)
        {
            dlg.OnUpdateMsgReceive(rpc);
        }
        return 0;
    }

    static int On_Protocol_HomeAnnouncementQuery_Re(Protocol protocol)
    {

        // The same query reply feeds both the home info dialog and the new-home dialog, each only
        // when it is open, so either one, both or neither may update.
        HomeAnnouncementQuery_Re rpc = (protocol as HomeAnnouncementQuery_Re);
        DlgHomeInfo dlg = UIManager.Instance.GetDialog<DlgHomeInfo>();
        if (dlg != null&&rpc!=null)
        {
            dlg.OnQueryMsgReceive(rpc);
        }

        DlgHomeNew dlgNew = UIManager.Instance.GetDialog<DlgHomeNew>();
        if(dlgNew != null&&rpc!=null)
        {
            dlgNew.OnQueryMsgReceive(rpc);
        }
        return 0;
    }

    static int On_Protocol_HomeAccessUpdate_Re(Protocol protocol)
    {
        HomeAccessUpdate_Re rpc = (protocol as HomeAccessUpdate_Re);
        // Only the home info dialog receives the access setting result, and only when both it and
        // the reply are non-null.
        DlgHomeInfo dlg = UIManager.Instance.GetDialog<DlgHomeInfo>();

        if (dlg != null&&rpc!=null)
        {
            dlg.OnVisitSettingMsgReceive(rpc);
        }
        return 0;
    }

    static int On_Protocol_HomeMainTainInfo_Re(Protocol protocol)
    {
        HomeMaintainQuery_Re rpc = (protocol as HomeMaintainQuery_Re);
        DlgHomeInfo dlg = UIManager.Instance.GetDialog<DlgHomeInfo>();
        if (dlg != null&&rpc!=null)
        {
            dlg.OnMainTainInfoUpdate(rpc);
        
        }
        return 0;
    }

    static int On_Protocol_HomeOpenWorldList_Re(Protocol protocol)
    {
        // The homeland manager's open-world data is refreshed before the auction filter page
        // redraws, so the page reads the new data.
        HomeOpenWorldListGet_Re rpc = (protocol as HomeOpenWorldListGet_Re);

        {
            var homelandMan = UEGlobal.GetHomelandMan();
            if (null != homelandMan)
                homelandMan.RefreshHomeOpenWorld(rpc);
            DlgHomeAuctionFilter dlg = UIManager.Instance.GetDialog<DlgHomeAuctionFilter>();
            if (null != dlg)
                dlg.ReFreshPage();
        }
        return 0;
    }

    static int On_Protocol_HomeWorldOpenCountDown_Re(Protocol protocol)
    {
        HomeWorldOpenCountDown_Re rpc=(protocol as HomeWorldOpenCountDown_Re);
        // The countdown is forwarded only when the reply has the expected type and the auction
        // filter dialog is open.
        if (rpc != null)
        {
            DlgHomeAuctionFilter dlg = UIManager.Instance.GetDialog<DlgHomeAuctionFilter>();
            if (dlg != null)
                dlg.ReFreshWorldOpenCountDown(rpc);
        }
        return 0;
    }

    static int On_Protocol_HomeGetVisitorMessage_Re(Protocol protocol)
    {
        HomeGetVisitorMessage_Re rpc = (protocol as HomeGetVisitorMessage_Re);
        // The dialog is looked up through UEGlobal.GetUIMan() here, while the other homeland
        // handlers use UIManager.Instance.
        DlgHomeBoard dlg = UEGlobal.GetUIMan().GetDialog<DlgHomeBoard>();
        if (dlg != null)
        {
            dlg.Refresh(rpc);
        }
        return 0;
    }
}
