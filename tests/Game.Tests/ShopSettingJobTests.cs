using System.Collections.Generic;
using LANRAREL;
using Player;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // The shops', welfare's and settings' jobs, each driven from the start through the player loop.
    [Collection("Network")]
    public class ShopSettingJobTests
    {
        [Fact]
        public void ExchangeShop_ExchangesForGold_AndRefusesWhatTheRoleCannotPay()
        {
            // The setup runs before login, so the role enters the world with 500 gold.
            Play.InWorld((server, role) => role.money = 500, (loop, server, role) =>
            {
                // Waits until the client holds the 500 from the server, so the exchange is not
                // judged against an earlier sum.
                Assert.True(Play.RunUntil(loop, () => UEGlobal.GetHostTreasure().Money == 500));
                Play.Click(loop, Play.OpenMainMenu(loop)._exchangeButton);
                Assert.True(Play.IsShown<DlgExchange>());
                DlgExchangeItem[] goods = UIManager.Instance.GetDialog<DlgExchange>().GetComponentsInChildren<DlgExchangeItem>();
                // The window lists exactly two goods: the first is bought with gold, the second
                // needs stones.
                Assert.Equal(2, goods.Length);

                Play.Click(loop, goods[0].ExchangeBtn);
                // The remaining count in the dump changes only once the server has answered, so
                // waiting on it orders the checks that follow.
                Assert.True(Play.RunUntil(loop, () => loop.Execute("dump").Contains("Left today: 9")));
                Assert.Equal(400, role.money);
                Assert.Contains(role.pack, i => i.tid == 5001 && i.count == 1);
                // The second good's need now reads 1 of 5, counting the stone just gained.
                Assert.Contains("label=\"1/5\"", loop.Execute("dump"));

                // Five stones are needed for the second; the button tells why not.
                Assert.False(goods[1].ExchangeBtn.IsShow());
                // With the exchange button hidden, the unexchange button shows the reason instead.
                Play.Click(loop, goods[1].UnExchangeBtn);
                Assert.Contains("Not enough items to exchange.", loop.Execute("dump"));
                loop.RunFrames(10);
                Assert.DoesNotContain(role.pack, i => i.tid == 5002);
            });
        }

        [Fact]
        public void Settings_QualityAndLanguageChange_AndAreKeptAcrossARestart()
        {
            Play.WithStandIn((server, role) =>
            {
                // Enters the world directly rather than through InWorld, because the test quits
                // and starts the player a second time.
                PlayerLoop loop = Play.EnterWorld(server);
                try
                {
                    Play.Click(loop, Play.OpenMainMenu(loop)._settingButton);
                    DlgGameSetting setting = UIManager.Instance.GetDialog<DlgGameSetting>();
                    // The level is stored in PlayerPrefs on the click, with no server round trip,
                    // so it is checked at once.
                    Play.Click(loop, setting._levelView.GetCell(0));
                    Assert.Equal(0, PlayerPrefs.GetInt("GeneralLevel"));
                    Assert.Equal(2, setting._languageView.GetCellCount());
                    // Picks the second of the two languages; the notice says the change takes
                    // effect only at the next start.
                    Play.Click(loop, setting._languageView.GetCell(1));
                    Assert.True(Play.RunUntil(loop, () => loop.Execute("dump").Contains("The language changes at the next start.")));

                    Play.Click(loop, UIManager.Instance.GetDialog<DlgGameSettingMain>()._gridViewTab.GetCell(1));
                    Assert.Contains("label=\"Players shown: 10\"", loop.Execute("dump"));
                    loop.Execute("quit");
                    server.Stop();

                    // The next start reads the chosen language's tables and the kept quality.
                    loop = Play.EnterWorld(server);
                    // The second start must have read the language saved under LanguageSelect.
                    Assert.Equal("zhcn", PlayerPrefs.GetString("LanguageSelect"));
                    Assert.Equal(LANGUAGE.zhcn, UELanguage.Get().GetCurLanguage());
                    // GeneralLevel 0 in the config shows the kept PlayerPrefs value was read on
                    // the second start.
                    Assert.Equal(0, UEGlobal.GetConfig().SysSet.GeneralLevel);
                }
                finally
                {
                    loop.Execute("quit");
                    // PlayerPrefs and the language outlive the player, so both are reset for later
                    // tests whether or not the asserts passed.
                    UELanguage.Get().SetCurLanguage(LANGUAGE.def);
                    PlayerPrefs.DeleteKey("GeneralLevel");
                    PlayerPrefs.Save();
                }
            });
        }

        [Fact]
        public void DebugConsole_ShowsTheFpsAndEntityStatProfilerPanels_InTheDump()
        {
            // Turns the debug set on so the console can be reached, and off again in finally,
            // because the setting is static and would reach later tests.
            UEPlatform.Platform.UseDebugSet = true;
            try
            {
                Play.InWorld((loop, server, role) =>
                {
                    Play.Click(loop, Play.OpenMainMenu(loop)._settingButton);
                    Play.Click(loop, UIManager.Instance.GetDialog<DlgGameSetting>()._consoleButton);
                    Assert.True(Play.RunUntil(loop, Play.IsShown<DlgConsole>));
                    // The profiler buttons are indexed by ProfilerType, so the FPS button is
                    // picked by its enum value.
                    Play.Click(loop, UIManager.Instance.GetDialog<DlgConsole>()._profilerButtons[(int)ProfilerType.FPS]);
                    Assert.Contains("GUI  label=\"FPS:", loop.Execute("dump"));

                    // With ENTITY_STAT on, a second player coming in is a pending add at a collection;
                    // he is neither a pending deletion nor precached.
                    Play.Click(loop, UIManager.Instance.GetDialog<DlgConsole>()._profilerButtons[(int)ProfilerType.ENTITY_STAT]);
                    // Each frame outlasts the panel's collection interval.
                    loop.FrameTime = 0.6f;
                    using Bot bot = new Bot(UEGlobal.GetServerListMan().SelectInfo.RadomPort(), Play.OtherRole(server));
                    string dump = null;
                    // Keeps the dump from the frame on which the add shows, so the two checks
                    // below read that same collection.
                    Assert.True(Play.RunUntil(loop, () => (dump = loop.Execute("dump")).Contains("GUI  label=\"AddEntityNum: 1")));
                    // The trailing newline makes 0 the whole value.
                    Assert.Contains("GUI  label=\"DelEntityNum: 0\n", dump);
                    Assert.Contains("GUI  label=\"PreCacheEntityNum: 0\n", dump);
                });
            }
            finally
            {
                UEPlatform.Platform.UseDebugSet = false;
            }
        }

        [Fact]
        public void RedPacket_SentFromTheChat_IsGrabbedFromItsLink_ItsReceiversShow_AndOneAllTakenGivesNothing()
        {
            Play.InWorld((server, role) => role.money = 1000, (loop, server, role) =>
            {
                // Opens chat from the main screen's friend button, then switches to the chat tab.
                Play.Click(loop, UIManager.Instance.GetDialog<DlgMain>().FriendBtn);
                Play.Click(loop, UIManager.Instance.GetDialog<DlgChatMain>()._tabView.GetCell(DlgChatMain.CHAT_TAB));
                DlgChatNormal chat = UIManager.Instance.GetDialog<DlgChatNormal>();
                // The chat keeps earlier logins' lines, so the new line is found by index from
                // this count.
                int lines = chat._msgView.GetCellCount();
                Play.Click(loop, chat._chatInput.RedPacketBtn);
                DlgRedPacketMain main = UIManager.Instance.GetDialog<DlgRedPacketMain>();
                Play.Click(loop, main._gridViewTab.GetCell((int)DlgRedPacketMain.RedPacketTab.SEND));
                // One press of the add button, clicked by path, brings the cost to 200.
                Assert.Equal(string.Empty, loop.Execute("click UIRoot/DlgRedPacketSend/AddAwardSumBtn"));
                Assert.Contains("CostLabel  label=\"200\"", loop.Execute("dump"));
                Assert.Contains("TabRedPacketType/League/Label  label=\"Guild\"", loop.Execute("dump"));
                Assert.Equal(string.Empty, loop.Execute("click UIRoot/DlgRedPacketSend/SendButton"));
                Play.Click(loop, UIManager.Instance.GetDialog<DlgMsgBox>()._okButton);
                Assert.True(Play.RunUntil(loop, Play.IsShown<DlgRedPacketSendSuccess>));
                DlgRedPacketSendSuccess success = UIManager.Instance.GetDialog<DlgRedPacketSendSuccess>();
                Assert.Equal("x200", success.sendAmoutLable.text);
                // The world label is active and the league one is not, so the packet went to the
                // world.
                Assert.True(success.worldPacketLabel.gameObject.activeSelf);
                Assert.False(success.leaguePacketLabel.gameObject.activeSelf);
                // 1000 less the 200 sent.
                Assert.Equal(800, role.money);
                Play.Click(loop, success.sureBtn);
                Play.Click(loop, main.transform.Find(DlgPanel.BACK_BUTTON_NAME));

                // The world hears of it in a new chat line (the chat keeps earlier logins' lines); its
                // link grabs a share, then shows who took it.
                Assert.True(Play.RunUntil(loop, () => chat._msgView.GetCellCount() > lines
                    && loop.Execute("dump").Contains(Play.PathOf(chat._msgView.GetCell(lines)) + "/_cellComponents/Link/Target  label=\"" + role.name + " sent a red packet of 200 gold. [url=")));
                // The line's first link component is the grab link.
                LinkLabelClick link = chat._msgView.GetCell(lines).GetCellComponent<LinkLabelClick>(0);
                Assert.EndsWith("Grab it[/url]", link.Target.GetComponent<UILabel>().text);
                Play.Click(loop, link);
                Assert.True(Play.RunUntil(loop, Play.IsShown<DlgRedPacketGrab>));
                // A grab of 40 raises the role's gold from 800 to 840.
                Assert.Equal("40", UIManager.Instance.GetDialog<DlgRedPacketGrab>()._amountLabel.text);
                Assert.Equal(840, role.money);
                // Clicking the same link again grabs nothing more; it shows the receivers instead:
                // one of five so far, with the role's own name.
                Play.Click(loop, link);
                Assert.True(Play.RunUntil(loop, () => loop.Execute("dump").Contains("_countLabel  label=\"1/5\"")));
                Assert.Contains("Receiver/_cellComponents/Name  label=\"" + role.name + "\"", loop.Execute("dump"));

                // Of a second packet, whose five shares five others take first, he gets nothing.
                lines = chat._msgView.GetCellCount();
                Play.Click(loop, chat._chatInput.RedPacketBtn);
                main = UIManager.Instance.GetDialog<DlgRedPacketMain>();
                Play.Click(loop, main._gridViewTab.GetCell((int)DlgRedPacketMain.RedPacketTab.SEND));
                // Sent without pressing the add button, at the send window's default sum.
                Assert.Equal(string.Empty, loop.Execute("click UIRoot/DlgRedPacketSend/SendButton"));
                Play.Click(loop, UIManager.Instance.GetDialog<DlgMsgBox>()._okButton);
                Assert.True(Play.RunUntil(loop, () => server.Store.red_packets.Count == 2 && chat._msgView.GetCellCount() > lines));
                GSRedPacket second = server.Store.red_packets[1];
                // Five bots, each another role, grab one share each. Every grab waits for its
                // reply, so all five shares are taken before the role tries, and each bot is
                // disposed at the end of its turn.
                for (int taken = 1; taken <= 5; taken++)
                {
                    using Bot bot = new Bot(UEGlobal.GetServerListMan().SelectInfo.RadomPort(), Play.OtherRole(server));
                    UEGSC2SReceiveRedPacket grab = new UEGSC2SReceiveRedPacket();
                    grab.packet_id = second.id;
                    LANRAREL.LineData data = new LANRAREL.LineData();
                    // The receive request is marshalled and sent wrapped in a LineData.
                    data.command_data = grab.Marshal();
                    bot.Send(data);
                    // Waits for a LineData whose command decodes to the receive reply.
                    Assert.NotNull(bot.Wait<LANRAREL.LineData>(l => UEGSCmd.CreateS2CCmd(HomeJobTests.Id(l)) is UEGSS2CReceiveRedPacket_Re));
                }
                // The success dialog from the second send is still open, so it is closed first.
                Play.Click(loop, UIManager.Instance.GetDialog<DlgRedPacketSendSuccess>().sureBtn);
                Play.Click(loop, main.transform.Find(DlgPanel.BACK_BUTTON_NAME));
                Play.Click(loop, chat._msgView.GetCell(lines).GetCellComponent<LinkLabelClick>(0));
                // The role's click comes only after all five shares are gone, so it gets the
                // all-taken notice.
                Assert.True(Play.RunUntil(loop, () => loop.Execute("dump").Contains("DlgRedPacketNothing/Label  label=\"Too late: the red packet is all taken.\"")));
            });
        }

        [Fact]
        public void Auction_SellsFromTheBag_FindsByName_AndBuysAnothersLot()
        {
            // Assigned in the setup so that the body can check the seller's gold.
            GSRole seller = null;
            Play.InWorld((server, role) =>
            {
                role.money = 1000;
                // Profession 0 and item 1001 in equipment slot 0 give the bag a sword to sell.
                role.prof = 0;
                role.equip_pack.Add(new GSItem { slot = 0, tid = 1001, count = 1 });
                seller = Play.OtherRole(server);
                // The other role's lot: three of item 5002 at 300.
                server.Store.NewLot(seller, 5002, 3, 300);
            }, (loop, server, role) =>
            {
                // Sell: the sword's hover in the bag puts it up at the price typed.
                Play.Click(loop, UIManager.Instance.GetDialog<DlgMain>().BagBtn);
                DlgInventory bag = UIManager.Instance.GetDialog<DlgInventory>();
                Play.Click(loop, bag._tabView.transform.Find("EquipTab"));
                // Waits for the client to hold the equipment item before clicking its cell.
                Assert.True(Play.RunUntil(loop, () => UEGlobal.GetPackItem(IVTR_TYPE.IVTR_EQUIP_PACK, 0) != null));
                Play.Click(loop, bag._itemView.GetCell(0));
                Play.Click(loop, UIManager.Instance.GetDialog<DlgEquipHoverOperation>()._auctionBtn);
                DlgAuctionSellSetting setting = UIManager.Instance.GetDialog<DlgAuctionSellSetting>();
                Assert.Equal("Iron Sword", setting._itemLabel.text);
                Play.Type(loop, setting._priceInput, "500");
                Play.Click(loop, setting._confirmButton);
                Assert.True(Play.RunUntil(loop, () => loop.Execute("dump").Contains("State  label=\"On sale\"")));
                Assert.Contains("Price  label=\"500\"", loop.Execute("dump"));
                Assert.Empty(role.equip_pack);
                Play.Click(loop, UIManager.Instance.GetDialog<DlgAuctionSell>().transform.Find(DlgPanel.BACK_BUTTON_NAME));

                // Find and buy: the auction window searches by name, the stone's lot is bought.
                Play.Click(loop, Play.OpenMainMenu(loop)._auctionButton);
                DlgAuctionFilter filter = UIManager.Instance.GetDialog<DlgAuctionFilter>();
                // Both lots, the role's own and the seller's, are listed at first; the name search
                // leaves only the seller's.
                Assert.True(Play.RunUntil(loop, () => filter._auctionView.GetCellCount() == 2));
                Play.Click(loop, filter._searchButton);
                DlgAuctionSearch search = UIManager.Instance.GetDialog<DlgAuctionSearch>();
                Play.Type(loop, search._nameInput, "Stone");
                Play.Click(loop, search._searchButton);
                Assert.True(Play.RunUntil(loop, () => filter._auctionView.GetCellCount() == 1));
                Assert.Contains("Seller  label=\"" + seller.name + "\"", loop.Execute("dump"));
                Play.Click(loop, filter._auctionView.GetCell(0));
                Play.Click(loop, filter._buyButton);
                Assert.True(Play.RunUntil(loop, () => filter._auctionView.GetCellCount() == 0));
                // The role pays 300 of its 1000, leaving 700, and the seller's gold reads 300.
                Assert.Equal(700, role.money);
                Assert.Equal(300, seller.money);
                Assert.Contains(role.pack, i => i.tid == 5002 && i.count == 3);
            });
        }

        [Fact]
        public void Auction_ABidBeyondTheRolesGoldIsRefusedForWantOfGold()
        {
            GSRole buyer = null;
            Play.InWorld((server, role) =>
            {
                // 100 gold cannot pay for the 300 lot.
                role.money = 100;
                server.Store.NewLot(Play.OtherRole(server), 5002, 3, 300);
                // A third role with enough gold to buy the lot before the role can.
                buyer = Play.OtherRole(server);
                buyer.money = 1000;
            }, (loop, server, role) =>
            {
                Play.Click(loop, Play.OpenMainMenu(loop)._auctionButton);
                DlgAuctionFilter filter = UIManager.Instance.GetDialog<DlgAuctionFilter>();
                Assert.True(Play.RunUntil(loop, () => filter._auctionView.GetCellCount() == 1));
                Play.Click(loop, filter._auctionView.GetCell(0));
                Play.Click(loop, filter._buyButton);
                Assert.True(Play.RunUntil(loop, () => loop.Execute("dump").Contains("Not enough gold.")));
                // The refused bid leaves the lot and the role's gold as they were.
                Assert.Single(server.Store.lots);
                Assert.Equal(100, role.money);

                // Bought by another since the list came, the lot chosen again is not there.
                using Bot bot = new Bot(UEGlobal.GetServerListMan().SelectInfo.RadomPort(), buyer);
                AuctionBid bid = new AuctionBid();
                bid.auction_id = server.Store.lots[0].id;
                bot.Send(bid);
                // The bot waits for a zero retcode before the role clicks again.
                Assert.NotNull(bot.Wait<AuctionBid_Re>(r => r.retcode == 0));
                Play.Click(loop, filter._auctionView.GetCell(0));
                Assert.True(Play.RunUntil(loop, () => loop.Execute("dump").Contains("The item is not there.")));
            });
        }

        [Fact]
        public void Auction_TheSellerTakesBackALot_AndIsToldWhenAnotherIsBought()
        {
            GSRole buyer = null;
            GSLot sold = null;
            Play.InWorld((server, role) =>
            {
                // The role sells two lots: three stones at 300, and one stone at 200 that the bot
                // buys later.
                server.Store.NewLot(role, 5002, 3, 300);
                sold = server.Store.NewLot(role, 5002, 1, 200);
                buyer = Play.OtherRole(server);
                buyer.money = 1000;
            }, (loop, server, role) =>
            {
                Play.Click(loop, Play.OpenMainMenu(loop)._auctionButton);
                Play.Click(loop, UIManager.Instance.GetDialog<DlgAuctionMain>()._gridViewTab.GetCell((int)DlgAuctionMain.AuctionTab.SELL));
                DlgAuctionSell stall = UIManager.Instance.GetDialog<DlgAuctionSell>();
                // Both lots must be listed before cell 0 is chosen.
                Assert.True(Play.RunUntil(loop, () => stall._auctionView.GetCellCount() == 2));
                Play.Click(loop, stall._auctionView.GetCell(0));
                Play.Click(loop, stall._closeButton);
                Assert.True(Play.RunUntil(loop, () => loop.Execute("dump").Contains("State  label=\"Taken off\"")));
                // Taking the lot back returns its three stones to the pack.
                Assert.Contains(role.pack, i => i.tid == 5002 && i.count == 3);

                // The other lot bought, the stall shows it sold with the money it brought, and the
                // seller has the money at once.
                using Bot bot = new Bot(UEGlobal.GetServerListMan().SelectInfo.RadomPort(), buyer);
                AuctionBid bid = new AuctionBid();
                bid.auction_id = sold.id;
                bot.Send(bid);
                // Reads cell 0's labels 3 and 2; the state turns to Sold without any click from
                // the role.
                Assert.True(Play.RunUntil(loop, () => Play.Shows(loop, stall._auctionView.GetCell(0).GetCellComponent<UILabel>(3), "Sold")));
                Assert.True(Play.Shows(loop, stall._auctionView.GetCell(0).GetCellComponent<UILabel>(2), "200"));
                // The client's gold reaches 200, the lot's price.
                Assert.True(Play.RunUntil(loop, () => UEGlobal.GetHostTreasure().Money == 200));
            });
        }

        [Fact]
        public void Welfare_TakesTodaysSignInAward_AndDrawsTheFreeLuckyDraw()
        {
            // Two days are already signed in before this login.
            Play.InWorld((server, role) => role.vars["signin.days"] = 2, (loop, server, role) =>
            {
                Play.Click(loop, Play.OpenMainMenu(loop)._welfareButton);
                DlgWelfareSignIn signIn = UIManager.Instance.GetDialog<DlgWelfareSignIn>();
                // Waits until the welfare data has arrived and the sign-in button shows.
                Assert.True(Play.RunUntil(loop, () => signIn._signInButton.IsShow()));
                Assert.Contains("label=\"Signed in 2 days\"", loop.Execute("dump"));
                Play.Click(loop, signIn._signInButton);
                Assert.True(Play.RunUntil(loop, () => loop.Execute("dump").Contains("label=\"Signed in 3 days\"")));
                Assert.False(signIn._signInButton.IsShow());
                // The role ends with 100 gold after the sign-in award.
                Assert.Equal(100, role.money);

                DlgWelfare welfare = UIManager.Instance.GetDialog<DlgWelfare>();
                Play.Click(loop, welfare._gridViewTab.GetCell(DlgWelfare.LOTTERY_TAB));
                DlgLottery lottery = UIManager.Instance.GetDialog<DlgLottery>();
                // One free draw is left for the day; drawing spends it, and the label falls to 0.
                Assert.Equal("1", lottery._moneyFreeLabel.text);
                Play.Click(loop, lottery._drawButton);
                Assert.True(Play.RunUntil(loop, () => lottery._moneyFreeLabel.text == "0"));
                // The draw gave one of the two stones.
                Assert.Contains(role.pack, i => i.tid == 5001 || i.tid == 5002);
            });
        }

        [Fact]
        public void LuckyDraw_ShowsTheItemDrawn_AndADrawWithoutTheGoldSaysWhy()
        {
            // 50 gold is too little for a paid draw, so only the free draw can succeed.
            Play.InWorld((server, role) => role.money = 50, (loop, server, role) =>
            {
                Play.Click(loop, Play.OpenMainMenu(loop)._welfareButton);
                DlgWelfare welfare = UIManager.Instance.GetDialog<DlgWelfare>();
                Play.Click(loop, welfare._gridViewTab.GetCell(DlgWelfare.LOTTERY_TAB));
                DlgLottery lottery = UIManager.Instance.GetDialog<DlgLottery>();
                Play.Click(loop, lottery._drawButton);
                Assert.True(Play.RunUntil(loop, Play.IsShown<DlgLotteryResult>));
                // Finds which stone the draw gave, and names it as the dialog does.
                GSItem drawn = role.pack.Find(i => i.tid == 5001 || i.tid == 5002);
                string name = drawn.tid == 5001 ? "Enhance Stone" : "Recast Stone";
                DlgLotteryResult result = UIManager.Instance.GetDialog<DlgLotteryResult>();
                Assert.True(Play.Shows(loop, result._itemLabel, name + " x1"));
                // The draw is also announced in the dump, with a link to the item written as
                // url=1: followed by its tid.
                Assert.Contains(role.name + " drew [url=1:" + drawn.tid + "][" + name + "][/url] in the lucky draw!", loop.Execute("dump"));
                Play.Click(loop, result.transform.Find(DlgPanel.BACK_BUTTON_NAME));

                // The day's free draw is used; one paid for costs more gold than the role has.
                Play.Click(loop, lottery._drawButton);
                Assert.True(Play.RunUntil(loop, () => loop.Execute("dump").Contains("Not enough gold.")));
                // The refused draw leaves the gold at 50 and the pack holding only the first
                // prize.
                Assert.Equal(50, role.money);
                Assert.Single(role.pack);
            });
        }

        [Fact]
        public void BuyBack_TheMainScreensButtonOpensTheWelfareTabWithTheBuyBackActivityChosen_AndItsDaysShow()
        {
            Play.InWorld((server, role) => role.vars["buyback.days"] = 2, (loop, server, role) =>
            {
                DlgMain main = UIManager.Instance.GetDialog<DlgMain>();
                // The button appears once buy-back data for 2 days has arrived.
                Assert.True(Play.RunUntil(loop, () => main.BuyBackBtn.IsShow()));
                Play.Click(loop, main.BuyBackBtn);
                Assert.True(Play.IsShown<DlgWelfare>());
                // The welfare window opens on the buy-back tab rather than its first, and the
                // sign-in panel stays hidden.
                Assert.Equal(DlgWelfare.BUY_BACK_TAB, UIManager.Instance.GetDialog<DlgWelfare>()._gridViewTab.CurSelectlIndex);
                Assert.True(Play.IsShown<DlgWelfareBuyBack>());
                Assert.False(Play.IsShown<DlgWelfareSignIn>());
                Assert.True(Play.RunUntil(loop, () => Play.Shows(loop, UIManager.Instance.GetDialog<DlgWelfareBuyBack>()._daysLabel, "2 missed days can be bought back")));
            });
        }

        [Fact]
        public void ChargeWindow_VipTab_ShowsTheRolesVipLevelAndGifts()
        {
            Play.InWorld((server, role) =>
            {
                // Role variables that the VIP tab reads after login.
                role.vars["vip.level"] = 3;
                role.vars["vip.gift"] = 1;
            }, (loop, server, role) =>
            {
                Play.Click(loop, Play.OpenMainMenu(loop)._welfareButton);
                DlgChargeMain charge = UIManager.Instance.GetDialog<DlgChargeMain>();
                Play.Click(loop, charge._gridViewTab.GetCell((int)DlgChargeMain.ChargeTab.VIP));
                Assert.True(Play.RunUntil(loop, () => loop.Execute("dump").Contains("_vipLevelLabel  label=\"VIP 3\"")));
                Play.Click(loop, UIManager.Instance.GetDialog<DlgChargeVIP>()._giftButton);
                DlgVIPGift gift = UIManager.Instance.GetDialog<DlgVIPGift>();
                Assert.Equal("3", gift._vipLevelLabel.text);
                // With the vip.level and vip.gift values set in setup, the gift dialog shows level
                // 3 and lists four cells.
                Assert.Equal(4, gift._giftView.GetCellCount());
            });
        }

        [Fact]
        public void Pause_RegistersTheNotificationsThatTheSettingsList_AndResumeTakesThemBack()
        {
            Play.InWorld((loop, server, role) =>
            {
                // The device's scheduled notifications, as its notification center holds them.
                List<UEPlatform.UEPlatformUtil.NotifyInfo> notifies = (List<UEPlatform.UEPlatformUtil.NotifyInfo>)typeof(UEPlatform.UEPlatformUtil)
                    .GetField("mLstNotify", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(UEPlatform.UEPlatformUtil.Get());
                // pause and resume answer with an empty string when they succeed, as Click and
                // Type also expect.
                Assert.Equal(string.Empty, loop.Execute("pause"));
                // Among the registered notifications is a daily repeating one about the world
                // boss.
                Assert.Contains(notifies, n => n.DayRepeat && n.Content.Contains("world boss"));
                Assert.Equal(string.Empty, loop.Execute("resume"));
                // The list read before the pause is the one checked here, so resume must empty
                // that same list rather than replace it.
                Assert.Empty(notifies);
            });
        }
    }
}
