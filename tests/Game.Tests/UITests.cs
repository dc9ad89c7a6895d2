using System;
using Player;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // The UI manager and the game's singletons are static: one test at a time, with the start's tests.
    [Collection("Network")]
    public class UITests
    {
        [Fact]
        public void Login_TypedAccountIsNotKeptWhenNoServerIsChosen()
        {
            PlayerLoop loop = new PlayerLoop();
            loop.Paced = false;
            loop.Start();
            try
            {
                for (int i = 0; i < 300 && UIManager.Instance.GetDialog<DlgLogin>() == null; i++)
                {
                    loop.RunFrames(1);
                }
                DlgLogin dlg = UIManager.Instance.GetDialog<DlgLogin>();
                Assert.NotNull(dlg);

                // With no server remembered, the login dialog opens the server list over itself; back
                // from it, the login shows again.
                GameObject back = loop.Find("UIRoot/DlgServerSelect/BackButton");
                if (back != null)
                {
                    UICamera.Click(back);
                    loop.RunFrames(1);
                }
                Assert.Null(UIManager.Instance.GetDialog<DlgServerSelect>());

                PlayerPrefs.DeleteKey("userName");
                Assert.Equal(string.Empty, loop.Type("UIRoot/DlgLogin/_account", "player1"));
                Assert.Equal(string.Empty, loop.Type("UIRoot/DlgLogin/_password", "secret1"));
                Assert.Equal("player1", dlg._account.value);

                UICamera.Click(loop.Find("UIRoot/DlgLogin/_mainLogin/_loginButton"));
                loop.RunFrames(5);

                // No server is chosen, so the click returns before the account is saved and the session opened.
                Assert.Null(UEGlobal.GetServerListMan().SelectInfo);
                Assert.False(PlayerPrefs.HasKey("userName"));
                Assert.True(UEGlobal.GetSession().IsDisconnect());
                Assert.True(dlg.IsShow());
            }
            finally
            {
                loop.Execute("quit");
            }
        }

        [Fact]
        public void MsgBox_OkCancel_TellsTheDelegateWhichButtonWasClicked()
        {
            UIManager.Instance.Init();
            try
            {
                DlgMsgBox.MB_BUTTON? clicked = null;
                object info = null;
                UEGlobal.PopupMsgBox(DlgMsgBox.MB_STYLE.OK_CANCEL, "text", "title",
                    delegate (DlgMsgBox.MB_BUTTON whichBtn, object info1, object info2, object info3)
                    {
                        clicked = whichBtn;
                        info = info1;
                    }, "info1");

                DlgMsgBox box = UIManager.Instance.GetDialog<DlgMsgBox>();
                Assert.NotNull(box);
                Assert.Equal("text", box._textLabel.text);
                Assert.True(box._cancelButton.IsShow());

                UICamera.Click(box._cancelButton.gameObject);

                Assert.Equal(DlgMsgBox.MB_BUTTON.CANCEL, clicked);
                Assert.Equal("info1", info);
                Assert.Null(UIManager.Instance.GetDialog<DlgMsgBox>());
            }
            finally
            {
                UIManager.ReleaseInstance();
            }
        }

        [Fact]
        public void MsgBox_ASecondBoxWaitsUntilTheFirstIsClosed()
        {
            UIManager.Instance.Init();
            try
            {
                UEGlobal.PopupMsgBox(DlgMsgBox.MB_STYLE.OK, "first", string.Empty);
                UEGlobal.PopupMsgBox(DlgMsgBox.MB_STYLE.OK, "second", string.Empty);

                DlgMsgBox box = UIManager.Instance.GetDialog<DlgMsgBox>();
                Assert.Equal("first", box._textLabel.text);
                Assert.False(box._cancelButton.IsShow());

                UICamera.Click(box._okButton.gameObject);
                Assert.Null(UIManager.Instance.GetDialog<DlgMsgBox>());

                UEMsgBoxMan.Instance.Tick(33);
                Assert.Equal("second", UIManager.Instance.GetDialog<DlgMsgBox>()._textLabel.text);
            }
            finally
            {
                UIManager.ReleaseInstance();
            }
        }
    }
}
