/*
 * Dispatches each incoming protocol to a handler chosen by its protocol type. RegisterPrtHandler
 * must run first: it has each feature module add its handler stubs through RegisterHandler, which
 * fills the id-to-stub map that Process reads. Process sends type 100 to On_Protocol_GameDataSend,
 * which decodes a game-server command from the payload and passes it to the command handler. Every
 * other type goes to its registered stub, gated by the client state. Protocols that are unhandled,
 * rejected or throw yield 1.
 */
using System;
using System.Collections.Generic;
using LANRAREL;
using BelraVex;

namespace LANRAREL
{
	public class ProtocolHandler
	{
		public const int PROCESS_DELAY = PrtclRet.POSTPONED;
		private static LANRAREL.Common.Octets identity_oct = new Common.Octets("IDENTITY_PLACEHOLDER");
		private static LANRAREL.Common.Octets passwd_oct = new Common.Octets("PASSWORD_PLACEHOLDER");
		private static long roleid = 0;
		private static LANRAREL.Common.Octets m_nonce = new LANRAREL.Common.Octets();
		/// <summary>
		/// Holds the stub found by the latest Process call; it is reset to null before every
		/// lookup, so a stub from an earlier call cannot run.
		/// </summary>
		private HandlerStub mPrtclHandlerStub;
		private readonly Dictionary<int, HandlerStub> mPrtclHandlerMap = new Dictionary<int, HandlerStub>();
		private UEGSCmdHandler mGSCmdHandler = new UEGSCmdHandler();

		public ProtocolHandler()
		{
		}

		/// <summary>
		/// Keys an HMAC-MD5 with password, feeds it nonce, and returns what Final yields for key.
		/// </summary>
		private static LANRAREL.Common.Octets GenerateKey(LANRAREL.Common.Octets password, LANRAREL.Common.Octets nonce, LANRAREL.Common.Octets key)
		{
			LANRAREL.Common.Security.HMAC_MD5Hash hMAC_MD5Hash = new LANRAREL.Common.Security.HMAC_MD5Hash();
			hMAC_MD5Hash.SetParameter(password);
			hMAC_MD5Hash.Update(nonce);
			return hMAC_MD5Hash.Final(key);
		}

		/// <summary>
		/// Each module registers its own ids. Because RegisterHandler ignores ids already taken, a
		/// module earlier in this list keeps any id that a later one also registers.
		/// </summary>
		public void RegisterPrtHandler()
		{
			UEPrtclLogin.RegisterPrtclLogin(this);
			UEPrtclChat.RegisterPrtclChat(this);
			UEPrtclFriend.RegisterPrtclFriend(this);
			UEPrtclLeague.RegisterPrtclLeague(this);
			UEPrtclMail.RegisterPrtclMail(this);
			UEPrtclTeam.RegisterPrtclTeam(this);
			UEPrtclMisc.RegisterPrtclMisc(this);
			UEPrtclTeamPlatform.RegisterPrtclPlatform(this);
			UEPrtclAuction.RegisterPrtclPlatform(this);
			UEPrtclLeagueActivity.RegisterLeagueActivity(this);
			UEPrtclMarry.RegisterPrtclMarry(this);
			UEPrtclCampBattle.RegisterPrtclMarry(this);
			UEPrtclHomeLand.RegisterPrtclHomeLand(this);
			UEPrtclRedPacket.RegisterPrtclRedPacket(this);
			UEPrtclWelfare.RegisterPrtclWelfare(this);
		}

		public void RegisterHandler(int idPrtcl, HandlerStub handler)
		{
			HandlerStub obj = null;
			// An existing non-null stub makes the call return unchanged, so the first registration
			// for an id wins.
			GetHandler(idPrtcl, out obj);
			if (obj != null) {
				return;
			}
			mPrtclHandlerMap.Add(idPrtcl, handler);
		}

		public void GetHandler(int id, out HandlerStub handler)
		{
			handler = null;
			mPrtclHandlerMap.TryGetValue(id, out handler);
		}

		private int On_Protocol_GameDataSend(Protocol protocol)
		{
			LineData lineData = protocol as LineData;
			ushort num = 0;
			try {
				if (lineData.command_data.size() <= 0) {
					LoggerFile logType = LoggerFile.LF_DEFAULT;
					UELogMan.LogError("Fatal Error ! gameData.command_data.size() <= 0 , gameData.getProtocolType() == " + lineData.getProtocolType(), logType);
					return 1;
				}
				// Position 0 makes the first ushort read the command id, whatever earlier reads
				// did.
				lineData.command_data.position(0);
				num = lineData.command_data.unmarshal_ushort();
				UEGameRun gameRun = UEGlobal.GetGameRun();
				if (UEMainFrame.Get().ClientState != UEMainFrame.CLIENT_STATE.GAMEGAME) {
					LoggerFile logType = LoggerFile.LF_DEFAULT;
					UELogMan.LogError("GS cmd(" + num + ") appears in wrong logic state!", logType);
					return 1;
				}
				UEGSCmd uEGSCmd = UEGSCmd.CreateS2CCmd(num);
				if (uEGSCmd == null) {
					// Unknown ids of 1000 or above are dropped without logging; lower ones log a
					// warning. Both return 1.
					if (num < 1000) {
						LoggerFile logType = LoggerFile.LF_DEFAULT;
						UELogMan.LogWarning("GS cmd(" + num + ") is not found!", logType);
					}
					return 1;
				}
				// Rewinds again because UnMarshal reads the whole payload, command id included,
				// from the start.
				lineData.command_data.position(0);
				uEGSCmd.UnMarshal(lineData.command_data);
				return mGSCmdHandler.ProcessCmd(uEGSCmd);
			} catch (Exception exception) {
				LoggerFile logType = LoggerFile.LF_DEFAULT;
				// num is still 0 if the exception came before the id was read.
				UELogMan.LogError(exception.ToString() + "\nGS cmd(" + num + ") process exception!", logType);
			}
			return 1;
		}

		public int Process(Protocol protocol)
		{
			UEGameRun gameRun = UEGlobal.GetGameRun();
			if (gameRun == null) {
				return 1;
			}
			int protocolType = protocol.getProtocolType();
			if (protocolType == 100) {
				return On_Protocol_GameDataSend(protocol);
			}
			mPrtclHandlerStub = null;
			GetHandler(protocolType, out mPrtclHandlerStub);
			if (mPrtclHandlerStub == null || mPrtclHandlerStub.Handler == null) {
				return 1;
			}
			// LogicState is a bit mask: bit value 1 admits a stub in GAMELOGIN and RECONNECT, bit
			// value 2 in GAMEGAME, and other states pass unchecked. For example, LogicState 2
			// gives 2 & 1 = 0 in GAMELOGIN, so the protocol is dropped with 1; in GAMEGAME, 2 & 2
			// = 2 lets it run.
			if ((UEMainFrame.Get().ClientState == UEMainFrame.CLIENT_STATE.GAMELOGIN && (mPrtclHandlerStub.LogicState & 1) == 0) || (UEMainFrame.Get().ClientState == UEMainFrame.CLIENT_STATE.RECONNECT && (mPrtclHandlerStub.LogicState & 1) == 0) || (UEMainFrame.Get().ClientState == UEMainFrame.CLIENT_STATE.GAMEGAME && (mPrtclHandlerStub.LogicState & 2) == 0)) {
				return 1;
			}
			try {
				return mPrtclHandlerStub.Handler(protocol);
			} catch (Exception exception) {
				LoggerFile logType = LoggerFile.LF_DEFAULT;
				UELogMan.LogError(exception.ToString() + "\n Protocol (" + protocol.type + ") process exception!", logType);
			}
			return 1;
		}
	}
}
