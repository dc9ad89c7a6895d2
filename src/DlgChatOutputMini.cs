/*
 * Every frame it gathers, across each value of ChatChannel, the messages allowed in the mini view
 * and redraws only when their total count differs from the last. The newest MAX_LINES by time are
 * joined into one label, oldest on top.
 */
using System.Collections.Generic;

/// <summary>
/// The main screen's chat: the latest lines of the channels that show there.
/// </summary>
public class DlgChatOutputMini : DlgChild
{
    public const int MAX_LINES = 3;

    public UILabel _lines;

    /// <summary>
    /// Starts at -1, so the first Tick always draws, even with no messages (0 differs from -1).
    /// </summary>
    private int mCount = -1;

    protected override void Tick()
    {
        base.Tick();
        List<ChatMsg> shown = new List<ChatMsg>();
        foreach (UENetDef.ChatChannel channel in System.Enum.GetValues(typeof(UENetDef.ChatChannel)))
        {
            foreach (ChatMsg chat in UEChatMan.GetChannelMsgs(channel))
            {
                if (chat.CanShowInChatMini())
                {
                    shown.Add(chat);
                }
            }
        }
        if (shown.Count == mCount)
        {
            return;
        }
        mCount = shown.Count;
        shown.Sort(delegate(ChatMsg a, ChatMsg b) { return a.time.CompareTo(b.time); });
        List<string> lines = new List<string>();
        // With 5 messages and MAX_LINES 3 the loop starts at index 2; with 2 messages it starts at
        // 0.
        for (int i = System.Math.Max(0, shown.Count - MAX_LINES); i < shown.Count; i++)
        {
            string name = shown[i].GetShowPlayerName();
            lines.Add(string.IsNullOrEmpty(name) ? shown[i].msg : name + ": " + shown[i].msg);
        }
        _lines.text = string.Join("\n", lines);
    }
}
