/*
 * Turns incoming chat-related server protocols into client chat entries, friend-message state and
 * UI effects. RegisterPrtclChat binds each handler to a numeric protocol id, and every handler
 * first returns 1 when there is no session. Public chat packets flow through HandleChatMsg.
 * HandleSpecialChatSrc consumes sender ids 0 to 15 as typed notices decoded from the message or
 * data octets; other ids are routed by sender kind to NPC display or player chat, with an optional
 * linked item and chat skin from GenerateIvtrInfoFromOctets. Friend-message replies and pushes
 * update the chat and friend managers and rebuild the affected conversation. ReplaceKeyAndParams
 * and the prefix parsers expand configured text keys and NPC directives before display.
 */
using UnityEngine;
using System;
using UEngine;
using LANRAREL;
using LANRAREL.Common;

/// <summary>
/// Holds only static members; the delegate fields keep handler instances alive between
/// registrations.
/// </summary>
public class UEPrtclChat
{
    /// <summary>
    /// Delegate for On_Protocol_ChatMessage, created lazily by RegisterPrtclChat and reused on any
    /// later registration; the other _hd fields follow the same pattern.
    /// </summary>
    private static PrtclHandler On_Protocol_Chatprtc_hd = null;
    private static int On_Protocol_ChatMessage(Protocol protocol)
    {
        // Returns 1 without reading the packet when no session exists; every handler in this class
        // uses the same guard and code.
        UESession sess = UEGlobal.GetSession();
        if (sess == null)
        {
            return 1;
        }

        ChatMessage prtc = protocol as ChatMessage;
        // ChatMessage carries no sender name, so null is passed and HandleChatMsg can only take a
        // player's nickname from the player name cache.
        int ret = HandleChatMsg(prtc.msg, prtc.channel, prtc.src_roleid, prtc.emotion, prtc.data, prtc.src_vip, null);

        return ret;
    }

    private static PrtclHandler On_Protocol_WorldChatprtc_hd = null;
    private static int On_Protocol_WorldChat(Protocol protocol)
    {
        UESession sess = UEGlobal.GetSession();
        if (sess == null)
        {
            return 1;
        }

        WorldChat prtc = protocol as WorldChat;
        // WorldChat supplies the sender's name octets as a fallback, so the message can still show
        // when the name cache has no entry instead of waiting on a brief-info request.
        int ret = HandleChatMsg(prtc.msg, prtc.channel, prtc.roleid, prtc.emotion, prtc.data, prtc.src_vip, prtc.name);

        return ret;
    }

    /// <summary>
    /// Decodes a chat attachment into an optional equipment item and a chat skin id. cmd_id is a
    /// bit set: bit 1 means an equipment record is present and bit 2 means a skin id is present.
    /// For cmd_id 3 both are filled, for 2 the item is null and only the skin id is set, and for 0
    /// both stay empty.
    /// </summary>
    private static UEIvtrItem GenerateIvtrInfoFromOctets(Octets octets, out int chatSkinID)
    {
        OctetsStreamLE dataOct = UEDataUtil.ConvertOctetsToLE(octets);
        // Assigned before the early return, so the out parameter is zero whenever there is no
        // attachment.
        chatSkinID = 0;
        if (dataOct == null || octets.size() <= 0)
        {
            return null;
        }
        ChatEquipItemS2C cs2c = new ChatEquipItemS2C();
        cs2c.Unmarshal(dataOct);

        UEIvtrItem item = null;
        if ((cs2c.cmd_id & 1) != 0)
        {
            // Built with count 1 and no raw data. Its details come from the equipment content set
            // just below, then the bind state; the info hash is refreshed last so it reflects
            // both.
            item = UEIvtrItem.CreateItem((uint)cs2c.theEquip.type, (uint)cs2c.theEquip.expire_date, 1, null);
            if (item != null)
            {
                item.SetItemInfo(cs2c.theEquip.content);
                item.BindState = cs2c.theEquip.state;
                item.UpdateInfoMD5();
            }
        }
        if ((cs2c.cmd_id & 2) != 0)
        {
            chatSkinID = cs2c.theChatSkinID.skin_id;
        }

        return item;
    }

    /// <summary>
    /// Shared by the public chat handlers. Returns 0 when the message is consumed or shown. Returns
    /// 2 when a player sender has no known name; that message is then dropped and a brief-info
    /// request is sent for the role.
    /// </summary>
    private static int HandleChatMsg(Octets msgOct, byte channel, long src_roleid, byte emotion, Octets data,  byte vip, Octets nameOct)
    {
        // Sender ids 0 to 15 are special sources. Every path through HandleSpecialChatSrc past its
        // range check returns true, so those ids return 0 here without further routing.
        if (HandleSpecialChatSrc(msgOct, channel, src_roleid, emotion, data))
		{
            return 0;
		}

		string msg = UEDataUtil.UnmarshalString(msgOct);
        if (src_roleid == 0) // 系统
        {
            msg = ReplaceKeyAndParams(msg);
            UEGlobal.AddChatMessage(msg, (UENetDef.ChatChannel)channel, src_roleid, null, 0, emotion, null, -1, vip);
        }
        else if (UENetDef.IsNPCID(src_roleid))
        {
            // NPC senders skip name lookup and item parsing; ShowNPCChat handles bubble markers
            // and dialog references.
            ShowNPCChat(msg, src_roleid, (UENetDef.ChatChannel)channel);
        }
        else if (UENetDef.IsPlayerID(src_roleid))
        {
            // The cache is consulted first; the packet's name octets are only used when the cache
            // returns nothing.
            string nickname = UEGlobal.GetPlayerName(src_roleid, false);

            if (string.IsNullOrEmpty(nickname) && nameOct != null && nameOct.size() > 0)
            {
                nickname = UEDataUtil.UnmarshalString(nameOct);
            }

            if (string.IsNullOrEmpty(nickname))
            {
                UEGlobal.GetSession().RequestPlayerBriefInfo(src_roleid);
                return 2;
            }

            int chatSkinID;
            // Attachments are decoded only for player messages, after the name is known, so a
            // dropped message never creates an item.
            UEIvtrItem item = GenerateIvtrInfoFromOctets(data, out chatSkinID);

            UEGlobal.AddChatMessage(msg, (UENetDef.ChatChannel)channel, src_roleid, nickname, 0, emotion, item, -1, vip, chatSkinID);
        }
        
        return 0;
    }

    /// <summary>
    /// Consumes chat packets whose sender id is a small type code rather than a role. Each case
    /// decodes its own payload from either the message octets or the data octets, reading fields in
    /// a fixed order. It then formats a localized string and posts it, mostly to a fixed channel.
    /// Returns false only for ids outside 0 to 15. An empty or missing payload still returns true,
    /// so the packet is consumed silently.
    /// </summary>
    private static bool HandleSpecialChatSrc(Octets msgOct, byte channel, long src_roleid, byte emotion, Octets data)
    {
        // Example: id 5 is cast to CHAT_SRC_TYPE and dispatched; id 16 or any negative id returns
        // false and falls back to normal chat handling.
        if (src_roleid < 0 || src_roleid >= 16)
        {
            return false;
        }

        CHAT_SRC_TYPE chatSrc = (CHAT_SRC_TYPE)src_roleid;
        switch (chatSrc)
        {
            case CHAT_SRC_TYPE.MSG_RENAME:
            {
                // Rename notice: the payload is in the data octets.
                OctetsStreamLE dataOct = UEDataUtil.ConvertOctetsToLE(data);
                if (dataOct == null || data.size() <= 0)
                {
                    return true;
                }
                long roleid = dataOct.unmarshal_long();
                short oldLen = dataOct.unmarshal_short();
                Octets oldNameOct = new Octets(dataOct.unmarshal_bytes());
                string oldName = UEDataUtil.UnmarshalString(oldNameOct);

                if (UEGlobal.GetPlayerInfoCache() != null)
                {
                    // Stores the decoded name against the role id in the player name cache, so
                    // later lookups by that id return it.
                    UEGlobal.GetPlayerInfoCache().CachePlayerName(roleid, oldName, true);
                }
            }
            break;
            case CHAT_SRC_TYPE.MSG_GM_BROADCAST:
            {
                // GM broadcast: the message octets themselves are the text, and the stream is
                // built only to check that a payload exists.
                OctetsStreamLE dataOct = UEDataUtil.ConvertOctetsToLE(msgOct);
                if (dataOct == null || msgOct.size() <= 0)
                {
                    return true;
                }

                string msg = UEDataUtil.UnmarshalString(msgOct);
                // Posted to the world channel with no sender and no key expansion.
                UEGlobal.AddChatMessage(msg, UENetDef.ChatChannel.WORLD);
            }
            break;
            case CHAT_SRC_TYPE.MSG_LUCKY_DRAW:
            {
                OctetsStreamLE dataOct = UEDataUtil.ConvertOctetsToLE(data);
                if(dataOct == null || data.size() <= 0)
                {
                    return true;
                }

                // Read order is fixed: text id, source type, then result type. Result types other
                // than Item and Servant stop after these three fields and show nothing.
                int strID = dataOct.unmarshal_int();
                uint sourceType = (uint)dataOct.unmarshal_int();
                UELottery.ResultType resultType = (UELottery.ResultType)dataOct.unmarshal_int();

                UEIvtrItem item = null;

                if (resultType == UELottery.ResultType.Item || resultType == UELottery.ResultType.Servant)
                {
                    // The winner name precedes the type-specific fields.
                    string winnerName = dataOct.unmarshal_String("Unicode");
                    // This text is a format pattern that takes the winner as {0} and the reward
                    // name as {1}, matching the Format call below.
                    string textReward = UEGlobal.GetDataMan().GetTextByID((uint)strID);

                    string rewardName = null;

                    if (resultType == UELottery.ResultType.Item)
                    {
                        // Item rewards continue with the item crc and a ushort length, followed by
                        // exactly that many raw item bytes; a length of 12 reads 12 bytes.
                        uint itemCrc = dataOct.unmarshal_uint();
                        ushort itemInfoLen = dataOct.unmarshal_ushort();
                        byte[] data2 = new byte[itemInfoLen];
                        for (int i = 0; i < data2.Length; i++)
                        {
                            data2[i] = dataOct.unmarshal_byte();
                        }

                        item = UEIvtrItem.CreateItem(sourceType, itemCrc, 1, data2);

                        UELinkIvtrItem linkItem = UELinkIvtrItem.CreateLinkItem(item);
                        // The reward name is the link item's text, or empty when no link can be
                        // built.
                        rewardName = linkItem == null ? string.Empty : linkItem.GetText();
                    }
                    else if (resultType == UELottery.ResultType.Servant)
                    {
                        DATA_TYPE enumServantConfigType;
                        DATA_BASE servantConfig = UEGlobal.GetDataMan().GetData(sourceType, ID_SPACE.ID_SPACE_CONFIG, out enumServantConfigType);
                        // Only a servant config id yields a name; otherwise rewardName stays null
                        // and formats as empty.
                        if (enumServantConfigType == DATA_TYPE.DT_SERVANT_CONFIG)
                        {
                            // Prefers the host's own servant entry and falls back to one created
                            // from config.
                            UEHostServant.ServantItem theServantItem = UEGlobal.GetHostServant() == null ? null : UEGlobal.GetHostServant().GetServantItem(sourceType);
                            if (theServantItem == null)
                            {
                                theServantItem = UEHostServant.ServantItem.CreateServantItem(sourceType);
                            }

                            if (theServantItem != null)
                            {
                                rewardName = theServantItem.GetName();
                            }
                        }
                    }

                    bool shouldBroadCast = true;

                    // 是否要滚动显示
                    DlgLottery theLotteryDialog = UEGlobal.GetUIMan().GetDialog<DlgLottery>();
                    // When the lottery dialog is showing and the host is the winner, the result is
                    // queued on the lottery instead of posted to chat. If no lottery object
                    // exists, it is neither posted nor queued.
                    if(theLotteryDialog != null && theLotteryDialog.IsShow())
                    {
                        string roleName = UEGlobal.GetHostPlayerName();
                        if (roleName.Equals(winnerName))
                        {
                            shouldBroadCast = false;
                        }
                    }

                    string showResult = string.Format(textReward, winnerName, rewardName);
                    if(shouldBroadCast)
                    {
                        // Posted with sender id -1, no name and the reward item attached; the item
                        // is null for servant rewards.
                        UEGlobal.AddChatMessage(showResult, UENetDef.ChatChannel.WORLD, -1, null, 0, 0, item);
                    }
                    else if (UEGlobal.GetLottery() != null)
                    {
                        UELottery.LotteryResultChatInfo addInfo = new UELottery.LotteryResultChatInfo();
                        addInfo.Msg = showResult;
                        addInfo.Item = item;

                        UEGlobal.GetLottery().ResultChatInfos.Add(addInfo);
                    }
                }
            }
            break;
            case CHAT_SRC_TYPE.MSG_TASK:
            {
                OctetsStreamLE dataOct = UEDataUtil.ConvertOctetsToLE(data);
                if (dataOct == null || data.size() <= 0)
                {
                    return true;
                }
                // Fields are read in order: role id, name octets, dialog id, service id, channel
                // byte. The role id and dialog id are read only to advance the stream.
                long roleid = dataOct.unmarshal_long();
                Octets nameOct = dataOct.unmarshal_Octets();
                string name = UEDataUtil.UnmarshalString(nameOct);

                uint dialogId = dataOct.unmarshal_uint();
                int serviceId = dataOct.unmarshal_int();
                byte sourceType = dataOct.unmarshal_byte();

                UETaskMan theTaskMan = UEGlobal.GetTaskMan();
                string serviceText = theTaskMan.GetTaskDesStringByID((uint)serviceId, 0);

                // The name is prepended to the task description with no separator.
                string shownStr = name + serviceText;

                // The channel comes from the payload byte rather than a fixed channel.
                UEGlobal.AddChatMessage(shownStr, (UENetDef.ChatChannel)sourceType);
            }
            break;
            case CHAT_SRC_TYPE.MSG_LEAGUE_MEMBER_DEATH:
            {
                // League death notice: the payload is in the message octets.
                OctetsStreamLE dataOct = UEDataUtil.ConvertOctetsToLE(msgOct);
                if (dataOct == null || msgOct.size() <= 0)
                {
                    return true;
                }
                // Order: level, scene id, x, y, z, caste byte, then the role name.
                int rolelvl = dataOct.unmarshal_int();
                int sceneId = dataOct.unmarshal_int();

                Vector3 pos = new Vector3();
                pos.x = dataOct.unmarshal_float();
                pos.y = dataOct.unmarshal_float();
                pos.z = dataOct.unmarshal_float();
                byte caste = dataOct.unmarshal_byte();

                string casteName = UELeagueUtils.GetCasteName(caste);
                string rolename = dataOct.unmarshal_String("Unicode");

                // 默认都用广播方式
                UELinkCoordBase centerLink = UELinkCoordBase.CreateLinkItem(UEEditItemType.AnnounceCoord, pos, sceneId, rolelvl);
                // The format takes the caste name, role name, level and coordinate link text as
                // {0} to {3}.
                string shownStr = string.Format(UEGlobal.GetString("CHAT_LEAGUE_DEATH_MSG"), casteName, rolename, rolelvl, centerLink.GetText());
                UEGlobal.AddChatMessage(shownStr, UENetDef.ChatChannel.LEAGUE);
            }
            break;
            case CHAT_SRC_TYPE.MSG_RECEIVE_FLOWER:
            {
                OctetsStreamLE dataOct = UEDataUtil.ConvertOctetsToLE(data);
                if (dataOct == null || data.size() <= 0)
                {
                    return true;
                }
                // Flower notice: the payload is in the data octets and holds two names followed by
                // the flower index.
                string fromName = dataOct.unmarshal_String("Unicode");
                string toName = dataOct.unmarshal_String("Unicode");
                int flowerIndex = dataOct.unmarshal_int();

                string text = string.Format(UEGlobal.GetString("CHAT_SEND_FLOWER_BROADCAST"), fromName, toName, flowerIndex);
                UEGlobal.AddChatMessage(text, UENetDef.ChatChannel.WORLD);

                // The effect dialog opens only for flower indexes above the third entry of the
                // configured flower list. With send_flowers[2] equal to 3, index 4 plays the
                // effect, while index 3 only posts the broadcast.
                if (flowerIndex > UEDataUtil.GetSpecialIDConfig().send_flowers[2])
                {
                    var dlgFlowerReceive = UEGlobal.GetUIMan().OpenDialog<DlgFlowerReceive>(false);
                    if (dlgFlowerReceive != null)
                    {
                        // The tip is hidden before the effect for this index plays.
                        dlgFlowerReceive.ShowTip(false);
                        dlgFlowerReceive.PlayEffect(flowerIndex);
                    }
                }
            }
            break;
            case CHAT_SRC_TYPE.MSG_INSTANCE_OPEN_REQ:
            {
                // The payload is in the message octets. The decoded error, player, map and expiry
                // are handed to the host player, and nothing is posted to chat.
                OctetsStreamLE dataOct = UEDataUtil.ConvertOctetsToLE(msgOct);
                if (dataOct == null || dataOct.size() <= 0)
                {
                    return true;
                }
                NET_ERROR errorCode = (NET_ERROR)dataOct.unmarshal_int();
                long playerID = dataOct.unmarshal_long();
                int instanceMapID = dataOct.unmarshal_int();
                int instanceExpireTime = dataOct.unmarshal_int();

                if (UEGlobal.GetHostPlayer() != null)
                {
                    UEGlobal.GetHostPlayer().HandleTeamDungeonError(errorCode, playerID, instanceMapID, instanceExpireTime);
                }

            }
            break;
            case CHAT_SRC_TYPE.MSG_TEAM_LOOT:
            {
                OctetsStreamLE dataOct = UEDataUtil.ConvertOctetsToLE(data);
                if (dataOct == null || dataOct.size() <= 0)
                {
                    return true;
                }

                // Order: role id, text id, source type, item crc, item count, then a ushort length
                // with the raw item bytes.
                long roleID = dataOct.unmarshal_long();
                int strID = dataOct.unmarshal_int();
                uint sourceType = dataOct.unmarshal_uint();
                uint itemCrc = dataOct.unmarshal_uint();

                uint itemNum = dataOct.unmarshal_uint();

                ushort itemInfoLen = dataOct.unmarshal_ushort();

                // The raw item bytes follow their ushort length, as in the lottery item path.
                byte[] data2 = new byte[itemInfoLen];
                for(int i = 0; i < data2.Length; i++)
                {
                    data2[i] = dataOct.unmarshal_byte();
                }

                // itemNum is read to keep the stream aligned; the item is created with count 1.
                UEIvtrItem item = UEIvtrItem.CreateItem(sourceType, itemCrc, 1, data2);

                UELinkIvtrItem linkItem = UELinkIvtrItem.CreateLinkItem(item);
                string itemInfo = linkItem == null ? string.Empty : linkItem.GetText();

                string showResult = null;
                // The host's own loot uses a template without a name, while other members get
                // their cached name; strID is a format argument in both.
                if (roleID == UEGlobal.GetHostPlayerID())
                {
                    showResult = string.Format(UEGlobal.GetString("CHAT_SELF_MEMBER_LOOT"), strID, itemInfo);
                }
                else 
                {
                    showResult = string.Format(UEGlobal.GetString("CHAT_TEAM_MEMBER_LOOT"), UEGlobal.GetPlayerName(roleID, true), strID, itemInfo);
                }

                UEGlobal.AddChatMessage(showResult, UENetDef.ChatChannel.TEAM, -1, null, 0, 0, item);
            }
            break;
            case CHAT_SRC_TYPE.MSG_LEAGUE_BOSS_ACTIVITY_START:
            {
                OctetsStreamLE dataOct = UEDataUtil.ConvertOctetsToLE(data);
                if (dataOct == null || dataOct.size() <= 0)
                {
                    return true;
                }

                // Order: promulgator name, league name, caste byte, scene id, place id, x, y, z,
                // monster id.
                string promulgatorName = dataOct.unmarshal_String("Unicode");
                string leagueName = dataOct.unmarshal_String("Unicode");

                byte chiefClassify = dataOct.unmarshal_byte();

                int sceneID = dataOct.unmarshal_int();
                // placeID arrives as uint and is cast to int for the coordinate link.
                int placeID = (int)dataOct.unmarshal_uint();

                Vector3 pos = new Vector3();
                pos.x = dataOct.unmarshal_float();
                pos.y = dataOct.unmarshal_float();
                pos.z = dataOct.unmarshal_float();
                uint monsterID = dataOct.unmarshal_uint();

                string monsterName = string.Empty;
                DATA_TYPE type;
                // A missing or non-monster config leaves the boss name empty.
                MONSTER_CONFIG bossConf = UEGlobal.GetDataMan().GetData(monsterID, ID_SPACE.ID_SPACE_CONFIG, out type) as MONSTER_CONFIG;
                if (bossConf != null)
                {
                    monsterName = bossConf.name;
                }
                string castName = UELeagueUtils.GetCasteName(chiefClassify);
                // This link takes the position followed by placeID then sceneID.
                UELinkCoordBase centerLink = UELinkCoordBase.CreateLinkItem(UEEditItemType.AnnounceCoord, pos, placeID, sceneID);
                string showResult = string.Format(UEGlobal.GetString("CHAT_LEAGUE_BOSS_START"), promulgatorName, castName, leagueName, centerLink.GetText(), monsterName);

                UEGlobal.AddChatMessage(showResult, UENetDef.ChatChannel.WORLD);
            }
            break;
            case CHAT_SRC_TYPE.MSG_LEAGUE_HELP_SACRIFICE:
            {
                OctetsStreamLE dataOct = UEDataUtil.ConvertOctetsToLE(msgOct);
                if (dataOct == null || msgOct.size() <= 0)
                {
                    return true;
                }
                // Order: role id, altar id, sacrifice id, an unread long, requester name, altar
                // token.
                long roleId = dataOct.unmarshal_long();
                int altarId = dataOct.unmarshal_int();
                int sacrificeId = dataOct.unmarshal_int();
                long unused = dataOct.unmarshal_long();
                string name = dataOct.unmarshal_String("Unicode");
                int token = dataOct.unmarshal_int();

                // The edit item receives the request's role, sacrifice, altar and token before its
                // content is built.
                UESacrificeHelp content = UEEditItemBase.CreateItem(UEEditItemType.Sacrifice) as UESacrificeHelp;
                content.RoleId = roleId;
                if (UEGlobal.GetPlayerInfoCache() != null)
                {
                    // The requester's name is cached under their role id before posting.
                    UEGlobal.GetPlayerInfoCache().CachePlayerName(roleId, name, true);
                }
                content.SacrificeId = sacrificeId;
                content.AltarId = altarId;
                content.AltarToken = token;
                if (UEGlobal.GetDataMan() != null)
                {
                    DATA_TYPE dataType;
                    var sacData = UEGlobal.GetDataMan().GetData((uint)sacrificeId, ID_SPACE.ID_SPACE_CONFIG, out dataType) as SACRIFICE_CONFIG;
                    if (sacData != null)
                    {
                        // The item is created only for its display name; the count comes from the
                        // sacrifice config.
                        UEIvtrItem theItem = UEIvtrItem.CreateItem((uint)sacData.info.ItemId, 0, sacData.info.ItemCount, null);
                        if (theItem != null)
                        {
                            content.Name = string.Format(UEGlobal.GetString("SACRIFICE_RELEASE_HELP"), name, sacData.info.ItemCount, theItem.Name);
                            // CreateContent runs after Name is set and before GetText is read.
                            content.CreateContent();
                            UEGlobal.AddChatMessage(content.GetText(), UENetDef.ChatChannel.LEAGUE);
                        }
                    }
                }

                // The host gets a notify toast when they are the requester, whether or not the
                // chat line was posted.
                if (roleId == UEGlobal.GetHostPlayerID())
                {
                    UEGlobal.ShowNotify(UEGlobal.GetString("SACRIFICE_RELEASE_HELP_OK"), DlgTipMan.MessageType.ERROR, false);
                }
            }
            break;
            case CHAT_SRC_TYPE.MSG_LEAGUE_HELP_SACRIFICE_RE:
            {
                OctetsStreamLE dataOct = UEDataUtil.ConvertOctetsToLE(msgOct);
                if (dataOct == null || msgOct.size() <= 0)
                {
                    return true;
                }
                // Same leading fields as the help request, followed by two names: the responding
                // role's name and the requester's name.
                long roleId = dataOct.unmarshal_long();
                int altarId = dataOct.unmarshal_int();
                int sacrificeId = dataOct.unmarshal_int();
                long unused = dataOct.unmarshal_long();
                string rolename = dataOct.unmarshal_String("Unicode");
                string name = dataOct.unmarshal_String("Unicode");

                var sacrificeMan = UEGlobal.GetSacrificeMan();

                DATA_TYPE dataType;
                var sacData = UEGlobal.GetDataMan().GetData((uint)sacrificeId, ID_SPACE.ID_SPACE_CONFIG, out dataType) as SACRIFICE_CONFIG;

                if (sacData != null)
                {
                    string itemName = UEDataUtil.GetItemName((uint)sacData.info.ItemId);
                    int itemNum = sacData.info.ItemCount;
                    // Skipped when the item has no name or the configured count is zero or less.
                    if (!string.IsNullOrEmpty(itemName) && itemNum > 0)
                    {
                        UEGlobal.AddChatMessage(string.Format(UEGlobal.GetString("SACRIFICE_RE_IN_LEAGUE_CHANNEL"), rolename, name, itemName, itemNum), UENetDef.ChatChannel.LEAGUE);
                    }
                }
            }
            break;
            case CHAT_SRC_TYPE.MSG_HOME_NEW_WORLD_OPEN:
			{
                OctetsStreamLE dataOct = UEDataUtil.ConvertOctetsToLE(data);
                if (dataOct == null || data.size() <= 0)
                {
                    return true;
                }
                // The payload is a single instance id.
                int instanceId = dataOct.unmarshal_int();

                string instanceName = null;

                // Posted only when the link item can be built; the instance name may stay null,
                // and it then formats as empty.
                UEHomeNewWorldOpenMsg newWorldMsg = UEHomeNewWorldOpenMsg.CreateLinkItem(UEEditItemType.HomeNewWorld, instanceId);
                if(newWorldMsg != null)
                {
                    UEInstance insanceConf = UEGlobal.GetInsanceConf();
                    if (insanceConf != null)
                    {
                        InstanceInfo instanceInfo = insanceConf.GetInstanceInfo(instanceId);
                        if (instanceInfo != null)
                        {
                            instanceName = instanceInfo.Name;
                        }
                    }

                    UEGlobal.AddChatMessage(string.Format(UEGlobal.GetString("HOME_NEWWOLRD_BROAD"), instanceName, newWorldMsg.GetText()), UENetDef.ChatChannel.WORLD);
                }
			}
			break;
			case CHAT_SRC_TYPE.MSG_HOME_BUY_HOUSE:
			{
                OctetsStreamLE dataOct = UEDataUtil.ConvertOctetsToLE(data);
                if (dataOct == null || data.size() <= 0)
                {
                    return true;
                }
                // Order: player name, home level, instance id, home config id.
                string playerName = dataOct.unmarshal_String("Unicode");
                int homelvl = dataOct.unmarshal_int();
                int instanceId = dataOct.unmarshal_int();
                int configID = dataOct.unmarshal_int();

                string instanceName = null;
                {
                    UEInstance insanceConf = UEGlobal.GetInsanceConf();
                    if (insanceConf != null)
                    {
                        InstanceInfo instanceInfo = insanceConf.GetInstanceInfo(instanceId);
                        if (instanceInfo != null)
                        {
                            instanceName = instanceInfo.Name;
                        }
                    }
                }

                UEHomeHouseBuyMsg buyMsg = UEHomeHouseBuyMsg.CreateLinkItem(UEEditItemType.HomeHouseBuy, instanceId, configID);
                if (buyMsg != null)
                {
                    string homeName = null;

                    DATA_TYPE type;
                    // The house display name comes from the text table through the config's name
                    // text id, and stays null when the config is missing.
                    HOME_CONFIG config = UEGlobal.GetDataMan().GetData((uint)configID, ID_SPACE.ID_SPACE_CONFIG, out type) as HOME_CONFIG;

                    if (config != null)
                    {
                        homeName = UEGlobal.GetDataMan().GetTextByID((uint)config.house_id_name);
                    }

                    UEGlobal.AddChatMessage(string.Format(UEGlobal.GetString("HOME_HOUSEBUY_BROAD"), playerName, homelvl, instanceName, homeName, buyMsg.GetText()), UENetDef.ChatChannel.WORLD);
                }
            }
			break;
			case CHAT_SRC_TYPE.MSG_HOME_INDOOR_UPDATE:
			{
                OctetsStreamLE dataOct = UEDataUtil.ConvertOctetsToLE(data);
                if (dataOct == null || data.size() <= 0)
                {
                    return true;
                }
                // Order: dungeon id, place id, config id, then the player name.
                int dungeonid = dataOct.unmarshal_int();
                int placeid = dataOct.unmarshal_int();
                int configID = dataOct.unmarshal_int();
                string playerName = dataOct.unmarshal_String("Unicode");

                string homeTypeName = null;
                UEIndoorUpdateMsg updateMsg = UEIndoorUpdateMsg.CreateLinkItem(UEEditItemType.IndoorUpdate, dungeonid, placeid, configID);
                if (updateMsg != null)
                {
                    DATA_TYPE type;
                    INDOOR_CONFIG config = UEGlobal.GetDataMan().GetData((uint)configID, ID_SPACE.ID_SPACE_CONFIG, out type) as INDOOR_CONFIG;
                    if (config != null)
                    {
                        // The home type text is looked up by a composed key; home_type 2 gives the
                        // key HOME_TYPE_2.
                        homeTypeName = UEGlobal.GetString("HOME_TYPE_" + config.home_type);
                    }
                    else
                    {
                        // A missing config gives an empty type name.
                        homeTypeName = string.Empty;
                    }
                }

                UEGlobal.AddChatMessage(string.Format(UEGlobal.GetString("HOME_INDOOR_UPDATE_BROAD"), playerName, homeTypeName, updateMsg.GetText()), UENetDef.ChatChannel.WORLD);
			}
			break;
            case CHAT_SRC_TYPE.MSG_SERVANT_EQUIP_UPGRADE:
            {
                OctetsStreamLE dataOct = UEDataUtil.ConvertOctetsToLE(data);
                if (dataOct == null || data.size() <= 0)
                {
                    return true;
                }
                string playerName = dataOct.unmarshal_String("Unicode");
                uint id = dataOct.unmarshal_uint();
                // Everything left in the stream after the player name and item id is the item's
                // raw data.
                byte[] itemdata = new byte[dataOct.remain()];
                for (int i = 0; i < itemdata.Length; i++)
                {
                    itemdata[i] = dataOct.unmarshal_byte();
                }

                UEIvtrServantEquip equip = null;
                string itemname = string.Empty;

                // An id of zero means no item: the name stays empty and the level argument is 0.
                if (id > 0)
                {
                    equip = UEIvtrItem.CreateItem(id, 0, 1, itemdata) as UEIvtrServantEquip;
                    UELinkIvtrItem linkItem = UELinkIvtrItem.CreateLinkItem(equip);
                    itemname = linkItem == null ? string.Empty : linkItem.GetText();
                }

                // Format arguments: player name, item link text, reinforce level.
                string showResult = string.Format(UEGlobal.GetString("CHAT_UPGRADE_SERVANT_EQUIP_BROADCAST"), playerName, itemname, equip == null ? 0 : equip.ReinforceLv);

                UEGlobal.AddChatMessage(showResult, UENetDef.ChatChannel.WORLD, -1, null, 0, 0, equip);
            }
            break;
            default:
            {
                OctetsStreamLE dataOct = UEDataUtil.ConvertOctetsToLE(msgOct);
                if (dataOct == null || msgOct.size() <= 0)
                {
                    return true;
                }

                // Source types without their own case fall back to showing the message octets as
                // world text after key expansion, and they are logged with the type value.
                string msg = UEDataUtil.UnmarshalString(msgOct);

                msg = ReplaceKeyAndParams(msg);
                UEGlobal.AddChatMessage(msg, UENetDef.ChatChannel.WORLD);
                BelraVex.UELogMan.LogError("Unhandle Special Chat Src, type == " + chatSrc, BelraVex.LoggerFile.LF_DEFAULT);
                break;
            }
        }

        // Reached by every case that breaks, so all in-range ids report the packet as consumed.
        return true;
    }

    private static bool IsChatShowBubble(ref string str)
    {
        bool ret = str.StartsWith("@bubble");
        if(ret)
        {
            str = str.Substring(7);
        }

        return ret;
    }

    private static bool IsChatReferToTextID(string str, ref int id)
    {
        bool ret = str.StartsWith("@");
        if(ret)
        {
            str = str.Substring(1);
            if(!Int32.TryParse(str, out id))
            {
                id = -1;
            }
        }

        return ret;
    }

    /// <summary>
    /// Parses a "$dialog" prefix followed by a dialog id and an optional message after a comma.
    /// "$dialog45,hello" gives id 45 and dialogMsg "hello". "$dialog45" gives id 45 and leaves
    /// dialogMsg as passed in. A non-numeric id gives -1 but still returns true.
    /// </summary>
    public static bool IsChatReferToTalkID(string str, ref int id, ref string dialogMsg)
    {
        bool ret = str.StartsWith("$dialog");

        if (ret)
        {
            str = str.Substring(7);
            // Only the first comma splits, so any further commas stay inside dialogMsg.
            int indexOfPara = str.IndexOfAny(new char[] { ',' }, 0);
            string parseStr = string.Empty;
            if (indexOfPara >= 0)
            {
                parseStr = str.Substring(0, indexOfPara);
                dialogMsg = str.Substring(indexOfPara + 1);
            }
            else
            {
                parseStr = str;
            }

            if (!Int32.TryParse(parseStr, out id))
            {
                id = -1;
            }
        }

        return ret;
    }

    public static void ShowNPCChat(string msg, long roleId, UENetDef.ChatChannel channel)
    {
        // 转义字符的替换
        msg = ReplaceKeyAndParams(msg);

        // 参数剥离
        bool isShowBubble = IsChatShowBubble(ref msg);

        // 参数解析
        int dialogID = -1;
        int textID   = -1;
        // Placeholder that is replaced on every path that shows it as chat text.
        string processedMsg = "original";
        bool isReferToTalk = false;
        string dialogMsg = string.Empty;

        // Bubble stripping must run first: "@bubble@12" becomes "@12" and resolves text id 12.
        // Unstripped, it would start with "@" and parse to -1.
        if ( IsChatReferToTextID(msg, ref textID) )
        {
            // A referenced talk text may itself be a "$dialog" directive, so it is checked again
            // after lookup.
            processedMsg = UEGlobal.GetDataMan().GetTalkTextByID((uint)textID);
            isReferToTalk = IsChatReferToTalkID(processedMsg, ref dialogID, ref dialogMsg);
        }
        else
        {
            isReferToTalk = IsChatReferToTalkID(msg, ref dialogID, ref dialogMsg);
            if (!isReferToTalk)
            {
                // Plain text goes through UI text parsing; talk directives skip it.
                processedMsg = UIUtility.ParseText(msg);
            }
        }

        // 是否与对话相关
        if (isReferToTalk)
        {
            UEDialogMan dlgMan = UEGlobal.GetDialogMan();
            // Dialog directives open the talk dialog and post nothing to chat or to a bubble.
            dlgMan.ShowTalk((uint)dialogID, UETalkType.NONE, dialogMsg);
        }
        else
        {
            // A bubble shows over the sender's object when that object exists, and the text is
            // posted to chat either way.
            if (isShowBubble)
            {
                var obj = UEGlobal.GetObj(roleId);
                if (obj != null)
                {
                    obj.PopInfo(processedMsg);
                }
            }
            // 显示聊天信息
            UEGlobal.AddChatMessage(processedMsg, channel);
        }
    }

	/// <summary>
	/// Replaces the key and parameters.
	/// </summary>
	/// <returns>The key and parameters.</returns>
	/// <param name="msg">Message.</param>
	public static string ReplaceKeyAndParams(string msg)
    {
        // Expands the first key marker in a message. Text before the marker is kept, and the rest
        // is split on the parameter mark. The first piece is looked up as a Lua table string, and
        // the remaining pieces fill its {0}, {1} slots. For example, "Hi " + keyMark + "k" +
        // paramMark + "a" + paramMark + "b" gives "Hi " + Format(lookup("k"), "a", "b").
        try
        {
            if (UEGlobal.GetClientSpecialConf() != null)
            {
                string keyParamPrefix = UEGlobal.GetClientSpecialConf().LuaTableKeyMark;
                string paramMark = UEGlobal.GetClientSpecialConf().LuaTableParamMark;

                // With no marker, or no special config, the message is returned unchanged.
                int keyParamStart = msg.IndexOf(keyParamPrefix);
                if (keyParamStart >= 0)
                {
                    string strHead = msg.Substring(0, keyParamStart);
                    string remaining = msg.Substring(keyParamStart + keyParamPrefix.Length);
                    // Empty pieces are dropped, so doubled marks add no empty parameters.
                    // Everything after the marker is consumed, so nothing trails the expanded
                    // result.
                    string[] content2 = remaining.Split(new string[] { paramMark }, System.StringSplitOptions.RemoveEmptyEntries);
                    if (content2 != null && content2.Length > 0)
                    {
                        string keyName = content2[0];
                        string finalResult = UEGlobal.GetLuaTableString(keyName);
                        bool includeParam = content2.Length > 1;
                        if (includeParam)
                        {
                            object[] args = new object[content2.Length - 1];
                            for (int i = 0; i < args.Length; i++)
                            {
                                args[i] = content2[i + 1];
                            }

                            // A pattern with more slots than supplied parameters makes
                            // string.Format throw a FormatException, which the catch below
                            // handles.
                            finalResult = string.Format(finalResult, args);
                        }


                        return strHead + finalResult;
                    }
                }
            }
        }
        catch (Exception exp)
        {
            // Any exception is logged together with the message, and the input is returned as it
            // was.
            BelraVex.UELogMan.LogError(msg + " ReplaceKeyAndParams Error !\n" + exp.ToString(), BelraVex.LoggerFile.LF_DEFAULT);
        }

        
        return msg;
    }

    private static PrtclHandler On_Protocol_GetMessage_Re_prtc_hd = null;
    private static int On_Protocol_GetMessage_Re(Protocol protocol)
    {
        UESession sess = UEGlobal.GetSession();
        if (sess == null)
        {
            return 1;
        }

        GetMessage_Re prtc = protocol as GetMessage_Re;

        NET_ERROR errorCode = (NET_ERROR)prtc.retcode;
        // A failed request is reported through the net error notice and still returns OK.
        if(errorCode != NET_ERROR.ERR_SUCCESS)
        {
            UEGlobal.NotifyNetError(errorCode);
            return Errno.OK;
        }

        if (prtc.messages != null && UEGlobal.GetChatMan() != null)
        {

            // The stored conversation with this friend is cleared before the returned history is
            // added, so a repeated fetch replaces it rather than appending to it.
            UEGlobal.GetChatMan().ClearFriendMsg(prtc.opposite_roleid);

            for (int i = 0; i < prtc.messages.Count; i++)
            {
                LANRAREL.Rpcdata.MessageInfo mi = prtc.messages[i] as LANRAREL.Rpcdata.MessageInfo;
                if (mi == null)
                {
                    continue;
                }
                string msg = UEDataUtil.UnmarshalString(mi.msg);
                
                int chatSkinID;
                UEIvtrItem item = GenerateIvtrInfoFromOctets(mi.data, out chatSkinID);

                // History entries are added with the flag set to true, unlike new messages, and
                // keep their server timestamps.
                UEGlobal.AddFriendChatMessage(msg, (MsgOrientation)mi.orientation, mi.roleid, true, mi.emotion, item, mi.timestamp, mi.src_vip, chatSkinID);
            }

            // The view is rebuilt once, after all messages are added.
            UEGlobal.GetChatMan().RebuildFriendChatContent(prtc.opposite_roleid);
        }
        return LANRAREL.Errno.OK;
    }

    private static PrtclHandler On_Protocol_GetNewMessage_Re_prtc_hd = null;
    private static int On_Protocol_GetNewMessage_Re(Protocol protocol)
    {
        UESession sess = UEGlobal.GetSession();
        if (sess == null)
        {
            return 1;
        }

        GetNewMessage_Re prtc = protocol as GetNewMessage_Re;

        NET_ERROR errorCode = (NET_ERROR)prtc.retcode;
        if (errorCode != NET_ERROR.ERR_SUCCESS)
        {
            UEGlobal.NotifyNetError(errorCode);
            return Errno.OK;
        }

        if (prtc.messages != null)
        {
            for (int i = 0; i < prtc.messages.Count; i++)
            {
                LANRAREL.Rpcdata.MessageInfo mi = prtc.messages[i] as LANRAREL.Rpcdata.MessageInfo;
                if(mi == null)
                {
                    continue;
                }

                // New messages go through AddChatMessageData, which passes the flag as false.
                AddChatMessageData(mi.msg, mi.data, mi.roleid, (MsgOrientation)mi.orientation, mi.emotion, mi.timestamp, mi.src_vip);

                UEFriendMan friendMan = UEGlobal.GetFriendMan();
                if (friendMan != null)
                {
                    // A one-entry list holding only the sender's role id and no text resets that
                    // friend's new-message state; this runs once per message.
                    LANRAREL.Rpcdata.MessageInfo newChatNumInfo = new LANRAREL.Rpcdata.MessageInfo();
                    newChatNumInfo.msg = null;
                    newChatNumInfo.roleid = mi.roleid;

                    LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.MessageInfo> msgNumList = new LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.MessageInfo>();

                    msgNumList.Add(newChatNumInfo);

                    friendMan.ResetFriendsNewMsgs(msgNumList);
                }
            }

            // Rebuilt once after the loop for the conversation's other party.
            UEGlobal.GetChatMan().RebuildFriendChatContent(prtc.opposite_roleid);
        }
        return LANRAREL.Errno.OK;
    }

    /// <summary>
    /// Decodes the message text and attachment, then adds a friend chat entry. A time of -1 and vip
    /// 0 are the defaults for callers without those values. Returns the added entry so that callers
    /// can fill in missing fields.
    /// </summary>
    private static ChatMsg AddChatMessageData(Octets msg, Octets data, long friendRoleId, MsgOrientation orientation, byte emotion, long time = -1, int vip = 0)
    {
        string msgText = UEDataUtil.UnmarshalString(msg);

        int chatSkinId;
        UEIvtrItem item = GenerateIvtrInfoFromOctets(data, out chatSkinId);

        return UEGlobal.AddFriendChatMessage(msgText, orientation, friendRoleId, false, emotion, item, time, vip, chatSkinId);
    }

    private static PrtclHandler On_Protocol_NotifyNewMessage_prtc_hd = null;
    private static int On_Protocol_NotifyNewMessage(Protocol protocol)
    {
        UESession sess = UEGlobal.GetSession();
        if (sess == null)
        {
            return 1;
        }

        NotifyNewMessage prtc = protocol as NotifyNewMessage;

        UEChatMan chatMan = UEGlobal.GetChatMan();

        if (chatMan != null)
        {
            // When the conversation with the sender is open, the new messages are fetched at once.
            // Otherwise the sender is only marked as having new messages, and mail and friend data
            // are refreshed if the friend dialog exists.
            if (chatMan.IsChattingWithFriend(prtc.opposite_roleid))
            {
                UEC2SDlv.GetNewMessage(prtc.opposite_roleid);
            }
            else
            {
                chatMan.AddSavedFriendNewMsg(prtc.opposite_roleid);

                DlgChatFriend dlgFriend = UEGlobal.GetUIMan().GetDialog<DlgChatFriend>();
                if(dlgFriend != null)
                {
                    UEC2SDlv.GetMailAndFriendData();
                }
            }
        }

        return LANRAREL.Errno.OK;
    }

    private static PrtclHandler On_Protocol_PrivateChat_prtc_hd = null;
    private static int On_Protocol_PrivateChat(Protocol protocol)
    {
        UESession sess = UEGlobal.GetSession();
        if (sess == null)
        {
            return 1;
        }

        PrivateChat prtc = (PrivateChat)protocol;

        UEFriendMan friendMan = UEGlobal.GetFriendMan();
        if (friendMan != null)
        {
            // Incoming private messages are added whenever the friend manager exists, even without
            // a chat manager, and carry no timestamp (-1).
            ChatMsg msg = AddChatMessageData(prtc.msg, prtc.data, prtc.src_roleid, MsgOrientation.IN, prtc.emotion, -1, prtc.src_vip);

            // When the entry has no name, the sender id and the name from the packet are filled
            // in.
            if (msg != null && string.IsNullOrEmpty(msg.playerName))
            {
                msg.playerID = prtc.src_roleid;
                msg.playerName = UEDataUtil.UnmarshalString(prtc.src_name);
            }

            UEChatMan chatMan = UEGlobal.GetChatMan();
            if (chatMan != null)
            {
                // When the sender's conversation is open, the sender is added to recent friends
                // and the conversation is redrawn. Otherwise the text is cached as an unread
                // message.
                if (chatMan.IsChattingWithFriend(prtc.src_roleid))
                {
                    friendMan.AddRecentlyChatFriend(prtc.src_roleid);

                    chatMan.RebuildFriendChatContent(prtc.src_roleid);
                }
                else
                {
                    // 保存消息
                    chatMan.AddCachedNewMsg(prtc.src_roleid, UEDataUtil.UnmarshalString(prtc.msg));
                }
            }
        }

        return LANRAREL.Errno.OK;
    }

    private static PrtclHandler On_Protocol_WorldChatReport_Re_prtc_hd = null;
    private static int On_Protocol_WorldChatReport_Re(Protocol protocol)
    {
        UESession sess = UEGlobal.GetSession();
        if (sess == null)
        {
            return 1;
        }

        WorldChatReport_Re prtc = protocol as WorldChatReport_Re;

        NET_ERROR errorCode = (NET_ERROR)prtc.retcode;
        if (errorCode != NET_ERROR.ERR_SUCCESS)
        {
            UEGlobal.NotifyNetError(errorCode);
            return Errno.OK;
        }

        // A successful report refreshes the black list from the server and then shows a
        // confirmation.
        UEC2SDlv.GetBlackList();

        UEGlobal.ShowNotify(UEGlobal.GetString("CHAT_REPORT_SUCCESS"), DlgTipMan.MessageType.ERROR, false);

        return Errno.OK;
    }

    private static PrtclHandler On_Protocol_PublicChat_Re_prtc_hd = null;
    private static int On_Protocol_PublicChat_Re(Protocol protocol)
    {
        UESession sess = UEGlobal.GetSession();
        if (sess == null)
        {
            return 1;
        }

        PublicChat_Re prtc = protocol as PublicChat_Re;

        NET_ERROR errorCode = (NET_ERROR)prtc.retcode;
        // Only a failure produces a visible effect; a success needs nothing further.
        if (errorCode != NET_ERROR.ERR_SUCCESS)
        {
            UEGlobal.NotifyNetError(errorCode);
            return LANRAREL.Errno.OK;
        }

        return LANRAREL.Errno.OK;
    }

    /// <summary>
    /// Binds each handler to its numeric protocol id on the given dispatcher, and a null dispatcher
    /// registers nothing. Delegates are created once and stored in the static fields, so calling
    /// this again reuses the same instances. Every stub is built with the same second argument, 2.
    /// </summary>
    public static void RegisterPrtclChat(ProtocolHandler handler)
    {
        if (handler == null)
        {
            return;
        }

        if (On_Protocol_Chatprtc_hd == null)
        {
            On_Protocol_Chatprtc_hd = new PrtclHandler(On_Protocol_ChatMessage);
        }
        // Each id must deliver the protocol class its handler casts to; with the "as" casts used
        // here, a mismatch leaves the packet variable null.
        handler.RegisterHandler(113, new HandlerStub(On_Protocol_Chatprtc_hd, 2));

        if (On_Protocol_WorldChatprtc_hd == null)
        {
            On_Protocol_WorldChatprtc_hd = new PrtclHandler(On_Protocol_WorldChat);
        }
        handler.RegisterHandler(112, new HandlerStub(On_Protocol_WorldChatprtc_hd, 2));

        if (On_Protocol_GetMessage_Re_prtc_hd == null)
        {
            On_Protocol_GetMessage_Re_prtc_hd = new PrtclHandler(On_Protocol_GetMessage_Re);
        }
        handler.RegisterHandler(436, new HandlerStub(On_Protocol_GetMessage_Re_prtc_hd, 2));

        if (On_Protocol_GetNewMessage_Re_prtc_hd == null)
        {
            On_Protocol_GetNewMessage_Re_prtc_hd = new PrtclHandler(On_Protocol_GetNewMessage_Re);
        }
        handler.RegisterHandler(438, new HandlerStub(On_Protocol_GetNewMessage_Re_prtc_hd, 2));

        if (On_Protocol_NotifyNewMessage_prtc_hd == null)
        {
            On_Protocol_NotifyNewMessage_prtc_hd = new PrtclHandler(On_Protocol_NotifyNewMessage);
        }
        handler.RegisterHandler(439, new HandlerStub(On_Protocol_NotifyNewMessage_prtc_hd, 2));

        if (On_Protocol_PrivateChat_prtc_hd == null)
        {
            On_Protocol_PrivateChat_prtc_hd = new PrtclHandler(On_Protocol_PrivateChat);
        }
        handler.RegisterHandler(111, new HandlerStub(On_Protocol_PrivateChat_prtc_hd, 2));

        if (On_Protocol_WorldChatReport_Re_prtc_hd == null)
        {
            On_Protocol_WorldChatReport_Re_prtc_hd = new PrtclHandler(On_Protocol_WorldChatReport_Re);
        }
        handler.RegisterHandler(119, new HandlerStub(On_Protocol_WorldChatReport_Re_prtc_hd, 2));

        if (On_Protocol_PublicChat_Re_prtc_hd == null)
        {
            On_Protocol_PublicChat_Re_prtc_hd = new PrtclHandler(On_Protocol_PublicChat_Re);
        }
        handler.RegisterHandler(117, new HandlerStub(On_Protocol_PublicChat_Re_prtc_hd, 2));
    }
}
