/*
 * Dispatches server commands to handler delegates keyed by integer command id. Construction passes
 * this instance to each group's static registration method, such as RegistGSCmdHomeLand, which
 * binds its ids through RegisterCmdHandler. ProcessCmd later reads the id from a command and
 * invokes the stored delegate.
 */
using System.Collections.Generic;
using BelraVex;

public class UEGSCmdHandler
{
	public delegate int GSCmdHandler(UEGSCmd gsCmd);
	
	private readonly Dictionary<int, GSCmdHandler> _cmdHandlerMap = new Dictionary<int, GSCmdHandler>();

	public UEGSCmdHandler()
	{
		UEGSCmdHost.RegistGSCmdHost(this);
		UEGSCmdInfo.RegistGSCmdInfo(this);
		UEGSCmdItem.RegistGSCmdItem(this);
		UEGSCmdIvtr.RegistGSCmdIvtr(this);
		UEGSCmdMatter.RegistGSCmdMatter(this);
		UEGSCmdSubObj.RegistGSCmdMatter(this);
		UEGSCmdMisc.RegistGSCmdMisc(this);
		UEGSCmdNPC.RegistGSCmdNPC(this);
		UEGSCmdObject.RegistGSCmdObject(this);
		UEGSCmdPlayer.RegistGSCmdPlayer(this);
		UEGSCmdSkill.RegistGSCmdSkill(this);
		UEGSCmdTask.RegistGSCmdTask(this);
		UEGSCmdTeam.RegistGSCmdTeam(this);
		UEGSCmdVIP.RegistGSCmdVIP(this);
		UEGSCmdTrade.RegistGSCmdTrade(this);
		UEGSCmdDungeon.RegistGSCmdDungeon(this);
		UEGSCmdSkillRune.RegistGSCmdSkillRune(this);
        UEGSCmdServant.RegistGSCmdServant(this);
        UEGSCmdLuckyDraw.RegisterPrtclLuckyDraw(this);
		UEGSCmdActivityAward.RegistGSCmdActivityAward(this);
		UEGSCmdLeagueActivity.RegistGSCmdLeagueActivity(this);
		UEGSCmdDuel.RegistGSCmdDuel(this);
		UEGSCmdHomeLand.RegistGSCmdHomeLand(this);
        UEGSCmdHorcrux.RegistGSCmdHost(this);
		UEGSCmdRedPacket.RegistGSCmdRedPacket(this);
		UEGSCmdChatSkin.RegisterCmdChatSkin(this);
	}

	/// <summary>
	/// The first non-null handler stored for an id wins: a later registration for the same id is
	/// dropped without a log, so the order of the Regist calls in the constructor decides which
	/// group owns a shared id.
	/// </summary>
	public void RegisterCmdHandler(int idCmd, GSCmdHandler cmdHandler)
	{
		GSCmdHandler curHandler;
		_cmdHandlerMap.TryGetValue(idCmd, out curHandler);
		if (curHandler != null) {
			return;
		}
		_cmdHandlerMap[idCmd] = cmdHandler;
	}

	/// <summary>
	/// Returns the handler's own result; a command whose id has no handler is logged and answered
	/// with 1.
	/// </summary>
	public int ProcessCmd(UEGSCmd gsCmd)
	{
		GSCmdHandler handler;
		_cmdHandlerMap.TryGetValue((int)gsCmd.idCmd, out handler);
		if (handler != null) {
			return handler(gsCmd);
		}
		UELogMan.LogError("No handler for cmd: " + gsCmd.idCmd);
		return 1;
	}
}
