/*
 * Clicks DlgMain's buttons and frames through PlayerLoop against the test's GSServer and checks
 * what each one opens or shows, on the dialogs' own fields and in the loop's dump text. It covers
 * the main menu's windows, the host's property panel, the auto-fight refusal, a new mail reaching
 * the message centre, a mail attachment leading to the skin pages, and the 2D/3D view toggle. Each
 * test runs in Play.InWorld, some with a setup that changes the role before login.
 */
using Xunit;

namespace Game.Tests
{
    // The main screen's jobs, from DlgMain through the player loop against the stand-in.
    [Collection("Network")]
    public class MainScreenJobTests
    {
        [Fact]
        public void MainMenu_ButtonsOpenTheirWindows()
        {
            // The role's exp is set to 40 before login; against level 1's need of 100 the menu's
            // label reads "40/100".
            Play.InWorld((server, role) => role.exp = 40, (loop, server, role) =>
            {
                // The menu's experience reads the level's need.
                DlgMainMenu menu = Play.OpenMainMenu(loop);
                Assert.Equal("40/100", menu._expLabel.text);
                Assert.Contains("40/100", loop.Execute("dump"));
                Play.Click(loop, menu._equipButton);
                Assert.True(Play.RunUntil(loop, Play.IsShown<DlgEquipMain>));
                Play.Click(loop, menu._minionButton);
                Assert.True(Play.RunUntil(loop, Play.IsShown<DlgMinionMain>));
                // The minion window's shape tab is checked through Play.Shows, which needs the
                // dump line for that label to end right after "Shapes".
                Assert.True(Play.Shows(loop, UIManager.Instance.GetDialog<DlgMinionMain>()._gridViewTab.GetCell(DlgMinionMain.SHAPE_TAB).GetComponentInChildren<UILabel>(), "Shapes"));
                Play.Click(loop, menu._welfareButton);
                Assert.True(Play.RunUntil(loop, Play.IsShown<DlgChargeMain>));
                Play.Click(loop, menu.ButtonLeague);
                Assert.True(Play.RunUntil(loop, Play.IsShown<DlgLeagueJoinOrCreate>));
                Play.Click(loop, menu.ButtonTitle);
                Assert.True(Play.RunUntil(loop, Play.IsShown<DlgTitleMain>));
                // The title window is also looked for in the dump under UIRoot, so it is seen to
                // be in the UI tree and not only flagged as shown.
                Assert.Contains("UIRoot/DlgTitleMain", loop.Execute("dump"));
            });
        }

        [Fact]
        public void HostFrame_TapOpensHisProps()
        {
            Play.InWorld((loop, server, role) =>
            {
                // The host's stats arrive after DlgMain shows; waiting for MaxHP above zero keeps
                // the property panel from being opened before they are filled in.
                Assert.True(Play.RunUntil(loop, () => UEGlobal.GetHostPlayer().MaxHP > 0));
                Play.Click(loop, UIManager.Instance.GetDialog<DlgMain>().GetComponentInChildren<DlgHostPlayer>());
                Assert.True(Play.RunUntil(loop, Play.IsShown<DlgPlayerProp>));
                DlgPlayerProp prop = UIManager.Instance.GetDialog<DlgPlayerProp>();
                // Rows are read by index from each cell's Value1 label: row 0 reads "150", row 1
                // the range "15-24" and row 10 "8/s".
                Assert.Equal("150", prop._gridView.GetCellList()[0].transform.Find("Value1").GetComponent<UILabel>().text);
                Assert.Equal("15-24", prop._gridView.GetCellList()[1].transform.Find("Value1").GetComponent<UILabel>().text);
                Assert.Equal("8/s", prop._gridView.GetCellList()[10].transform.Find("Value1").GetComponent<UILabel>().text);
                Assert.Contains("15-24", loop.Execute("dump"));

                // The second tab shows each row's name.
                Play.Click(loop, prop._tabView.GetCell(1));
                Assert.Contains("_gridView/Cell0/Value  label=\"HP\"", loop.Execute("dump"));
            });
        }

        [Fact]
        public void MainScreen_AutoFightBelowItsLevelTellsSoInText()
        {
            Play.InWorld((loop, server, role) =>
            {
                Play.Click(loop, UIManager.Instance.GetDialog<DlgMain>()._robotBtn);
                // The refusal is looked for anywhere in the dump, since no single label is named
                // for it.
                Assert.True(Play.RunUntil(loop, () => loop.Execute("dump").Contains("Your level is too low for auto fight.")));
            });
        }

        [Fact]
        public void NewMail_ShowsTheMessageCentresBallWhichOpensTheMail()
        {
            Play.InWorld((loop, server, role) =>
            {
                GSRole other = Play.OtherRole(server);
                using Bot bot = new Bot(UEGlobal.GetServerListMan().SelectInfo.RadomPort(), other);
                // The mail goes from other to the host's role, so the host's client is the one
                // that has to show the message centre.
                SocialJobTests.SendMail(bot, other, role, "Hello");
                Assert.True(Play.RunUntil(loop, Play.IsShown<DlgMessageCenter>));
                DlgMessageCenter center = UIManager.Instance.GetDialog<DlgMessageCenter>();
                Assert.Equal(1, center._messageView.GetCellCount());
                Assert.True(Play.Shows(loop, center._messageView.GetCell(0).GetCellComponent<UILabel>(0), "New mail"));
                Play.Click(loop, center._messageView.GetCell(0));
                DlgChatMail mails = UIManager.Instance.GetDialog<DlgChatMail>();
                // The mail dialog is fetched right after the click, so the wait checks it for null
                // before asking whether it shows its one mail.
                Assert.True(Play.RunUntil(loop, () => mails != null && mails.IsShow() && mails._mailView.GetCellCount() == 1));
                Assert.Contains("label=\"Hello\"", loop.Execute("dump"));
                Assert.False(Play.IsShown<DlgMessageCenter>());
            });
        }

        [Fact]
        public void Skin_GettingItsItemsShowsTheSkinPrompt()
        {
            // The mail's id comes from pre-incrementing next_mail_id, so the counter and the new
            // id agree; its attachment is three of item 5003.
            Play.InWorld((server, role) => role.mails.Add(new GSMail { id = ++role.next_mail_id, sender_name = "System", title = "Robe",
                context = "The robe's shards.", attach_tid = 5003, attach_count = 3 }), (loop, server, role) =>
            {
                Play.Click(loop, UIManager.Instance.GetDialog<DlgMain>().MailBtn);
                DlgChatMail mails = UIManager.Instance.GetDialog<DlgChatMail>();
                Assert.True(Play.RunUntil(loop, () => mails.IsShow() && mails._mailView.GetCellCount() == 1));
                Play.Click(loop, mails._mailView.GetCell(0));
                DlgSystemMail mail = UIManager.Instance.GetDialog<DlgSystemMail>();
                // The attach button turns active only once the system mail has loaded, and
                // DlgQuickAction must not appear before that button is pressed.
                Assert.True(Play.RunUntil(loop, () => mail.GetAttachBtn.gameObject.activeInHierarchy));
                Assert.False(Play.IsShown<DlgQuickAction>());
                Play.Click(loop, mail.GetAttachBtn);
                Assert.True(Play.RunUntil(loop, Play.IsShown<DlgQuickAction>));
                // The shards that unlock the skin, with their count.
                Assert.Contains("DlgQuickAction/_content/_countLabel  label=\"3\"", loop.Execute("dump"));
                // The quick action's item is checked by its template ID as well as by the count
                // shown in the dump.
                Assert.Equal(5003u, UIManager.Instance.GetDialog<DlgQuickAction>()._content.GetComponent<DlgInventoryItem>().IvtrItem.Tid);
                Play.Click(loop, UIManager.Instance.GetDialog<DlgQuickAction>()._okButton);
                // OK on the quick action leads to DlgSkinMain and then to its DlgSkin page, each
                // one waited for in turn.
                Assert.True(Play.RunUntil(loop, Play.IsShown<DlgSkinMain>));
                // The skin page names the host's skin; its tap shows its detail.
                Assert.True(Play.RunUntil(loop, Play.IsShown<DlgSkin>));
                DlgSkin skins = UIManager.Instance.GetDialog<DlgSkin>();
                Assert.True(Play.Shows(loop, skins._skinView.GetCell(0).GetCellComponent<UILabel>(0), "mage robe"));
                Play.Click(loop, skins._skinView.GetCell(0));
                Assert.True(Play.RunUntil(loop, () => loop.Execute("dump").Contains("DlgSkinDetail/_nameLabel  label=\"mage robe\"")));
            });
        }

        [Fact]
        public void ViewButton_TheViewLabelFollowsThe2DView()
        {
            Play.InWorld((loop, server, role) =>
            {
                DlgMain main = UIManager.Instance.GetDialog<DlgMain>();
                Assert.True(Play.Shows(loop, main._curViewLabel, "3D"));
                // Right after the click, with no RunUntil, the game camera is in 2D mode and the
                // label reads "2.5D"; a second click brings "3D" back.
                Play.Click(loop, main._changeViewBtn);
                Assert.True(UEGlobal.GetCamCtrlMan().GetGameCamCtrl().Is2DMode);
                Assert.True(Play.Shows(loop, main._curViewLabel, "2.5D"));
                Play.Click(loop, main._changeViewBtn);
                Assert.True(Play.Shows(loop, main._curViewLabel, "3D"));
            });
        }
    }
}
