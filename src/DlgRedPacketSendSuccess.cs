/*
 * Shows the sent amount as "x" plus the number and closes itself on the confirm button.
 */
using UnityEngine;

public class DlgRedPacketSendSuccess : DlgPanel
{
    public UILabel sendAmoutLable;
    public DlgButton sureBtn;
    public UILabel worldPacketLabel;
    public UILabel leaguePacketLabel;
    public override void OnInit()
    {
        base.OnInit();
        sureBtn.SetOnClickCallback(Close);
    }
    public void SetSendAmout(int sendAmout, int type)
    {
        sendAmoutLable.text = "x" + sendAmout;
		if (worldPacketLabel != null && leaguePacketLabel != null)
        {
			// Type 32 shows the league label and 16 the world label; any other value leaves both
			// as they were.
			if(type == 32)
			{
        		worldPacketLabel.gameObject.SetActive(false);
        		leaguePacketLabel.gameObject.SetActive(true);
			}
			else if(type == 16)
			{
				worldPacketLabel.gameObject.SetActive(true);
				leaguePacketLabel.gameObject.SetActive(false);
			}
        }
        
    }
}
