/*
 * Each frame the window compares the chosen channel's newest message with the one it last drew, by
 * reference, and rebuilds only when they differ. UpdateView takes a copy of the channel's list, so
 * the cells index a snapshot. Choosing a tab maps the tab's index through CHANNELS and redraws.
 * Each message cell fills up to three parts by index: the text with links, the voice item and the
 * report button. A clicked link is handled according to the item type its URL decodes to.
 */
using System.Collections.Generic;

/// <summary>
/// The chat window: the chosen channel's messages, newest last, and the input that sends to it.
/// An item link in a line shows the item's hover; a voice line plays its voice when clicked; another
/// player's world line may be reported.
/// </summary>
public class DlgChatNormal : DlgPanel
{
    public DlgSimpleTabView _channelView;
    public DlgScrollView _msgView;
    public DlgChatInput _chatInput;

    // The channels of the tabs, in their order.
    private static readonly UENetDef.ChatChannel[] CHANNELS = new UENetDef.ChatChannel[]
    {
        UENetDef.ChatChannel.WORLD, UENetDef.ChatChannel.TEAM, UENetDef.ChatChannel.LEAGUE,
    };

    /// <summary>
    /// Starts on WORLD, the entry at index 0 of CHANNELS. Channel exposes it to the input, which
    /// sends and records to it.
    /// </summary>
    private UENetDef.ChatChannel mChannel = UENetDef.ChatChannel.WORLD;
    private List<ChatMsg> mMsgs = new List<ChatMsg>();
    /// <summary>
    /// The newest message drawn, kept by reference so Tick can tell when a line arrives; null when
    /// the channel was empty.
    /// </summary>
    private ChatMsg mLastShown;

    public UENetDef.ChatChannel Channel
    {
        get { return mChannel; }
    }

    public override void OnInit()
    {
        base.OnInit();
        if (_channelView != null)
        {
            _channelView.Init(OnChannelSelect);
            // Index 0 is the WORLD entry of CHANNELS, matching the channel mChannel starts with.
            _channelView.UpdateView(0);
        }
    }

    public override void OnShow()
    {
        base.OnShow();
        UpdateView();
    }

    protected override void Tick()
    {
        base.Tick();
        // Only the newest entry is compared, so the check costs one lookup per frame; the list is
        // rebuilt when that entry changes from one message object to another.
        List<ChatMsg> msgs = UEChatMan.GetChannelMsgs(mChannel);
        if ((msgs.Count > 0 ? msgs[msgs.Count - 1] : null) != mLastShown)
        {
            UpdateView();
        }
    }

    public void UpdateView()
    {
        // A copy, so the indices the cells use stay fixed while the chat manager adds to its own
        // list.
        mMsgs = new List<ChatMsg>(UEChatMan.GetChannelMsgs(mChannel));
        mLastShown = mMsgs.Count > 0 ? mMsgs[mMsgs.Count - 1] : null;
        if (_msgView != null)
        {
            _msgView.Init(mMsgs.Count, OnMsgCellCreate);
            _msgView.UpdateView();
        }
    }

    private void OnChannelSelect(DlgGridCell cell, int index)
    {
        // The tab index must stay within CHANNELS: 1 gives TEAM and 2 gives LEAGUE.
        mChannel = CHANNELS[index];
        UpdateView();
    }

    private void OnMsgCellCreate(DlgGridCell cell, int index)
    {
        ChatMsg chat = mMsgs[index];
        LinkLabelClick link = cell.GetCellComponent<LinkLabelClick>(0);
        if (link != null)
        {
            // A system line has no sender to put first.
            string name = chat.GetShowPlayerName();
            link.Target.GetComponent<UILabel>().text = string.IsNullOrEmpty(name) ? chat.msg : name + ": " + chat.msg;
            link.Init(delegate(string url) { OnLinkClick(chat, url); });
        }
        DlgVoiceItem voice = cell.GetCellComponent<DlgVoiceItem>(1);
        if (voice != null)
        {
            voice.gameObject.SetActive(chat.voiceItem != null);
            // The message keeps the cell showing its voice, or null when it has none.
            chat.uiCell = chat.voiceItem != null ? voice : null;
            voice.Init(chat.voiceItem);
            if (chat.voiceItem != null)
            {
                voice.SetOnClickCallback(chat.voiceItem.HandleClickVoiceItem);
            }
        }
        DlgButton report = cell.GetCellComponent<DlgButton>(2);
        if (report != null)
        {
            // Another player's world line may be reported.
            report.gameObject.SetActive(mChannel == UENetDef.ChatChannel.WORLD && chat.IsPlayerMsg() && !chat.isFromSelf);
            // The callback is set even while the button is hidden; it reports the sender's player
            // id.
            report.SetOnClickCallback(delegate() { UEC2SDlv.WorldChatReport(chat.playerID); });
        }
    }

    private void OnLinkClick(ChatMsg chat, string url)
    {
        // The hover needs both an item URL and an item carried by the message; an item URL without
        // an item does nothing.
        if (UEEditItemBase.UnserializeItemType(url) == UEEditItemType.IvtrItem && chat.item != null)
        {
            UIUtility.ShowIvtrItemHover(chat.item, DlgEquipHover.From.Other, EQUIPMENT_SLOT.INVALID);
        }
        else if (UEEditItemBase.UnserializeItemType(url) == UEEditItemType.RedPacket_world_link || UEEditItemBase.UnserializeItemType(url) == UEEditItemType.RedPacket_league_link)
        {
            // The world and league red packet links go to the same handler, which is given the
            // whole URL.
            UERedPacketWorldLink.OnLinkClick(url);
        }
        else if (UEEditItemBase.UnserializeItemType(url) == UEEditItemType.AnnounceCoord)
        {
            UELinkCoordBase.OnLinkClick(url);
        }
    }
}
