/// <summary>
/// Routes object-level commands from the game server, such as leaving view, moving, buffs, damage,
/// sneaking and shape changes, to the client object that the command's id names. Most handlers
/// compare the id with the host player id first. They then test it with UENetDef.IsPlayerID,
/// IsNPCID, IsMatterID or IsSubObjID, and the first test that matches picks the manager or object
/// lookup through UEGlobal; an id matching none is ignored with 0. The leave, move, disappear,
/// out-of-sight and seal-change commands return 1 for the host player's own id. The buff, visual,
/// attacked and fight-bubble commands send it to the host player instead. RegistGSCmdObject binds
/// each handler to its command id and caches one delegate per handler in a static field.
/// </summary>
public class UEGSCmdObject
{
	private static UEGSCmdHandler.GSCmdHandler objectLeaveSliceHandler;

	private static UEGSCmdHandler.GSCmdHandler objectLeaveWorldHandler;

	private static UEGSCmdHandler.GSCmdHandler objectMoveHandler;

	private static UEGSCmdHandler.GSCmdHandler objectDisappearHandler;

	private static UEGSCmdHandler.GSCmdHandler objectStartAttackHandler;

	private static UEGSCmdHandler.GSCmdHandler outOfSightListHandler;

	private static UEGSCmdHandler.GSCmdHandler objectStopMoveHandler;

	private static UEGSCmdHandler.GSCmdHandler objectBeAttackedHandler;

	private static UEGSCmdHandler.GSCmdHandler objectSealChangeHandler;

	private static UEGSCmdHandler.GSCmdHandler updateBuffVisualHandler;

	private static UEGSCmdHandler.GSCmdHandler objectBuffNotifyHandler;

	private static UEGSCmdHandler.GSCmdHandler objectBuffTakeEffectHandler;

	private static UEGSCmdHandler.GSCmdHandler objectFightBubbleNotifyHandler;

	private static UEGSCmdHandler.GSCmdHandler objectBeHurtHandler;

	private static UEGSCmdHandler.GSCmdHandler objectSneakHandler;

	private static UEGSCmdHandler.GSCmdHandler objectChangeShapeHandler;

	public UEGSCmdObject()
	{
	}

	public static int On_GSCmd_OBJECT_LEAVE_SLICE(UEGSCmd gsCmd)
	{
		UEGSS2CLeaveSlice uEGSS2CLeaveSlice = gsCmd as UEGSS2CLeaveSlice;
		// The host player's own id is refused with 1 before any manager is fetched.
		if (uEGSS2CLeaveSlice.id == UEGlobal.GetHostPlayerID())
		{
			return 1;
		}
		// The tests are checked in order and only one branch runs: an id matched as a player is
		// never tested as NPC, matter or sub-object.
		if (UENetDef.IsPlayerID(uEGSS2CLeaveSlice.id))
		{
			UEPlayerMan playerMan = UEGlobal.GetPlayerMan();
			if (playerMan != null)
			{
				// Leaving the slice passes false as the second ElsePlayerLeave argument, where
				// leaving the world passes true; the third argument is true in both.
				playerMan.ElsePlayerLeave(uEGSS2CLeaveSlice.id, false, true);
			}
		}
		else if (UENetDef.IsNPCID(uEGSS2CLeaveSlice.id))
		{
			UENPCMan nPCMan = UEGlobal.GetNPCMan();
			if (nPCMan != null)
			{
				// NPCs leaving the slice go through NPCDisappear with false, not through NPCLeave,
				// which the world-leave handler uses.
				nPCMan.NPCDisappear(uEGSS2CLeaveSlice.id, false);
			}
		}
		else if (UENetDef.IsMatterID(uEGSS2CLeaveSlice.id))
		{
			UEMatterMan matterMan = UEGlobal.GetMatterMan();
			if (matterMan != null)
			{
				matterMan.MatterLeave(uEGSS2CLeaveSlice.id);
			}
		}
		else if (UENetDef.IsSubObjID(uEGSS2CLeaveSlice.id))
		{
			UESubObjMan subObjMan = UEGlobal.GetSubObjMan();
			if (subObjMan != null)
			{
				// Sub-objects leaving the slice pass true to SubObjLeave, while the disappear
				// handler passes false for the same kind.
				subObjMan.SubObjLeave(uEGSS2CLeaveSlice.id, true);
			}
		}
		return 0;
	}

	public static int On_GSCmd_OBJECT_LEAVE_WORLD(UEGSCmd gsCmd)
	{
		UEGSS2CObjectLeaveWorld uEGSS2CObjectLeaveWorld = gsCmd as UEGSS2CObjectLeaveWorld;
		if (uEGSS2CObjectLeaveWorld.id == UEGlobal.GetHostPlayerID())
		{
			return 1;
		}
		// Only player and NPC ids are handled here; matter and sub-object ids fall through and
		// return 0 with nothing removed.
		if (UENetDef.IsPlayerID(uEGSS2CObjectLeaveWorld.id))
		{
			UEPlayerMan playerMan = UEGlobal.GetPlayerMan();
			if (playerMan != null)
			{
				playerMan.ElsePlayerLeave(uEGSS2CObjectLeaveWorld.id, true, true);
			}
		}
		else if (UENetDef.IsNPCID(uEGSS2CObjectLeaveWorld.id))
		{
			UENPCMan nPCMan = UEGlobal.GetNPCMan();
			if (nPCMan != null)
			{
				nPCMan.NPCLeave(uEGSS2CObjectLeaveWorld.id, true);
			}
		}
		return 0;
	}

	public static int On_GSCmd_OBJECT_MOVE(UEGSCmd gsCmd)
	{
		// As in every handler here, the as cast is unchecked, so gsCmd must already be the
		// matching message type or the field read throws.
		UEGSS2CObjectMove uEGSS2CObjectMove = gsCmd as UEGSS2CObjectMove;
		if (uEGSS2CObjectMove.id == UEGlobal.GetHostPlayerID())
		{
			return 1;
		}
		// Players, NPCs and sub-objects each get the whole move message through their own
		// On_GSCmd_OBJECT_MOVE; matter ids are not handled, and a target that is not found is
		// skipped.
		if (UENetDef.IsPlayerID(uEGSS2CObjectMove.id))
		{
			if (uEGSS2CObjectMove.id != UEGlobal.GetHostPlayerID())
			{
				UEElsePlayer elsePlayer = UEGlobal.SeekOutElsePlayer(uEGSS2CObjectMove.id);
				if (elsePlayer != null)
				{
					elsePlayer.On_GSCmd_OBJECT_MOVE(uEGSS2CObjectMove);
				}
			}
		}
		else if (UENetDef.IsNPCID(uEGSS2CObjectMove.id))
		{
			UENPC nPC = UEGlobal.SeekOutNPC(uEGSS2CObjectMove.id);
			if (nPC != null)
			{
				nPC.On_GSCmd_OBJECT_MOVE(uEGSS2CObjectMove);
			}
		}
		else if (UENetDef.IsSubObjID(uEGSS2CObjectMove.id))
		{
			UESubObj subObj = UEGlobal.GetSubObj(uEGSS2CObjectMove.id, 0);
			if (subObj != null)
			{
				subObj.On_GSCmd_OBJECT_MOVE(uEGSS2CObjectMove);
			}
		}
		return 0;
	}

	public static int On_GSCmd_OBJECT_DISAPPEAR(UEGSCmd gsCmd)
	{
		UEGSS2CObjectDisappear uEGSS2CObjectDisappear = gsCmd as UEGSS2CObjectDisappear;
		if (uEGSS2CObjectDisappear.idObj == UEGlobal.GetHostPlayerID())
		{
			return 1;
		}
		// Each kind has its own removal call here: ElsePlayerDisappear, NPCDisappear with true,
		// MatterDisappear, and SubObjLeave with false. These flags differ from the slice-leave
		// handler.
		if (UENetDef.IsPlayerID(uEGSS2CObjectDisappear.idObj))
		{
			UEPlayerMan playerMan = UEGlobal.GetPlayerMan();
			if (playerMan != null)
			{
				playerMan.ElsePlayerDisappear(uEGSS2CObjectDisappear.idObj);
			}
		}
		else if (UENetDef.IsNPCID(uEGSS2CObjectDisappear.idObj))
		{
			UENPCMan nPCMan = UEGlobal.GetNPCMan();
			if (nPCMan != null)
			{
				nPCMan.NPCDisappear(uEGSS2CObjectDisappear.idObj, true);
			}
		}
		else if (UENetDef.IsMatterID(uEGSS2CObjectDisappear.idObj))
		{
			UEMatterMan matterMan = UEGlobal.GetMatterMan();
			if (matterMan != null)
			{
				matterMan.MatterDisappear(uEGSS2CObjectDisappear.idObj);
			}
		}
		else if (UENetDef.IsSubObjID(uEGSS2CObjectDisappear.idObj))
		{
			UESubObjMan subObjMan = UEGlobal.GetSubObjMan();
			if (subObjMan != null)
			{
				subObjMan.SubObjLeave(uEGSS2CObjectDisappear.idObj, false);
			}
		}
		return 0;
	}

	public static int On_GSCmd_OBJECT_START_ATTACK(UEGSCmd gsCmd)
	{
		return 0;
	}

	public static int On_GSCmd_OUTOF_SIGHT_LIST(UEGSCmd gsCmd)
	{
		UEGSS2COutofSightList uEGSS2COutofSightList = gsCmd as UEGSS2COutofSightList;
		// The host-id check sits inside the loop and returns 1 at once, so ids after the host in
		// the list are not processed, while those before it already were. For a list holding an
		// NPC id, then the host id, then a player id, the NPC disappears, 1 is returned and the
		// player stays.
		for (int i = 0; i < uEGSS2COutofSightList.idList.Length; i++)
		{
			long item = uEGSS2COutofSightList.idList[i];
			if (item == UEGlobal.GetHostPlayerID())
			{
				return 1;
			}
			// Per id this matches slice leave except for matter, which uses MatterDisappear here
			// instead of MatterLeave; each manager is fetched again on every pass.
			if (UENetDef.IsPlayerID(item))
			{
				UEPlayerMan playerMan = UEGlobal.GetPlayerMan();
				if (playerMan != null)
				{
					playerMan.ElsePlayerLeave(item, false, true);
				}
			}
			else if (UENetDef.IsNPCID(item))
			{
				UENPCMan nPCMan = UEGlobal.GetNPCMan();
				if (nPCMan != null)
				{
					nPCMan.NPCDisappear(item, false);
				}
			}
			else if (UENetDef.IsMatterID(item))
			{
				UEMatterMan matterMan = UEGlobal.GetMatterMan();
				if (matterMan != null)
				{
					matterMan.MatterDisappear(item);
				}
			}
			else if (UENetDef.IsSubObjID(item))
			{
				UESubObjMan subObjMan = UEGlobal.GetSubObjMan();
				if (subObjMan != null)
				{
					subObjMan.SubObjLeave(item, true);
				}
			}
		}
		return 0;
	}

	public static int On_GSCmd_OBJECT_STOP_MOVE(UEGSCmd gsCmd)
	{
		return 0;
	}

	public static int On_GSCmd_OBJECT_BE_ATTACKED(UEGSCmd gsCmd)
	{
		UEGSS2CObjBeAttacked uEGSS2CObjBeAttacked = gsCmd as UEGSS2CObjBeAttacked;
		// The victim id alone picks the target. The host case calls the host player directly
		// without a lookup by id, while other players and NPCs that are not found are skipped.
		long victim = uEGSS2CObjBeAttacked.victim;
		if (victim == UEGlobal.GetHostPlayerID())
		{
			UEGlobal.GetHostPlayer().OnCmd_ObjectBeAttacked(uEGSS2CObjBeAttacked);
		}
		else if (UENetDef.IsPlayerID(victim))
		{
			UEElsePlayer elsePlayer = UEGlobal.GetElsePlayer(victim, 0, false);
			if (elsePlayer != null)
			{
				elsePlayer.OnCmd_ObjectBeAttacked(uEGSS2CObjBeAttacked);
			}
		}
		else if (UENetDef.IsNPCID(victim))
		{
			UENPC nPC = UEGlobal.GetNPC(victim, 0, false);
			if (nPC != null)
			{
				nPC.OnCmd_ObjectBeAttacked(uEGSS2CObjBeAttacked);
			}
		}
		return 0;
	}

	public static int On_GSCmd_OBJECT_SEAL_CHANGE(UEGSCmd gsCmd)
	{
		UEGSS2CObjetSealChange uEGSS2CObjetSealChange = gsCmd as UEGSS2CObjetSealChange;
		if (uEGSS2CObjetSealChange.who == UEGlobal.GetHostPlayerID())
		{
			return 1;
		}
		// NPC ids are tested before player ids here, the reverse of the order in the other
		// handlers.
		if (UENetDef.IsNPCID(uEGSS2CObjetSealChange.who))
		{
			UENPC nPC = UEGlobal.SeekOutNPC(uEGSS2CObjetSealChange.who);
			if (nPC != null)
			{
				// States is replaced with the message's objectState before the flag tests below
				// run.
				nPC.States = uEGSS2CObjetSealChange.objectState;
				if (uEGSS2CObjetSealChange.isOn > 0)
				{
					// For NPCs the server position is applied whenever isOn is above 0, even when
					// neither of the two tested state flags is set.
					nPC.SetServerPos(uEGSS2CObjetSealChange.pos);
					// Either flag value starts the controlled handling, and EVENT_CONTROLLED is
					// sent only while GetCurStateAs_Controlled returns null.
					if (nPC.DoHaveState(2147483648UL) || nPC.DoHaveState(268435456UL))
					{
						UENPCStateControlled curStateAsControlled = nPC.FSM.GetCurStateAs_Controlled();
						if (curStateAsControlled == null)
						{
							nPC.FSM.OnEvent(EVENT_ID.EVENT_CONTROLLED);
						}
					}
				}
			}
		}
		else if (UENetDef.IsPlayerID(uEGSS2CObjetSealChange.who))
		{
			UEElsePlayer elsePlayer = UEGlobal.SeekOutElsePlayer(uEGSS2CObjetSealChange.who);
			if (elsePlayer != null)
			{
				elsePlayer.States = uEGSS2CObjetSealChange.objectState;
				// For other players the position update needs isOn above 0 and one of the two
				// flags together, unlike the NPC branch, which sets the position on isOn alone.
				if (uEGSS2CObjetSealChange.isOn > 0 && (elsePlayer.DoHaveState(2147483648UL) || elsePlayer.DoHaveState(268435456UL)))
				{
					elsePlayer.SetServerPos(uEGSS2CObjetSealChange.pos);
					UEElsePlayerStateControlled curStateAsControlled1 = elsePlayer.FSM.GetCurStateAs_Controlled();
					if (curStateAsControlled1 == null)
					{
						elsePlayer.FSM.OnEvent(EVENT_ID.EVENT_CONTROLLED);
					}
				}
			}
		}
		return 0;
	}

	public static int On_GSCmd_UPDATE_BUFF_VISUAL(UEGSCmd gsCmd)
	{
		UEGSS2CUpdateBuffVisualState uEGSS2CUpdateBuffVisualState = gsCmd as UEGSS2CUpdateBuffVisualState;
		// The host player is reached through GetHostPlayer, and other players and NPCs through
		// SeekOut lookups; matter and sub-object ids are ignored.
		if (uEGSS2CUpdateBuffVisualState.who == UEGlobal.GetHostPlayerID())
		{
			UEGlobal.GetHostPlayer().SetNewBuffVisualStates(uEGSS2CUpdateBuffVisualState.buffVisualState);
		}
		else if (UENetDef.IsPlayerID(uEGSS2CUpdateBuffVisualState.who))
		{
			UEElsePlayer elsePlayer = UEGlobal.SeekOutElsePlayer(uEGSS2CUpdateBuffVisualState.who);
			if (elsePlayer != null)
			{
				elsePlayer.SetNewBuffVisualStates(uEGSS2CUpdateBuffVisualState.buffVisualState);
			}
		}
		else if (UENetDef.IsNPCID(uEGSS2CUpdateBuffVisualState.who))
		{
			UENPC nPC = UEGlobal.SeekOutNPC(uEGSS2CUpdateBuffVisualState.who);
			if (nPC != null)
			{
				nPC.SetNewBuffVisualStates(uEGSS2CUpdateBuffVisualState.buffVisualState);
			}
		}
		return 0;
	}

	public static int On_GSCmd_OBJECT_BUFF_NOTIFY(UEGSCmd gsCmd)
	{
		UEGSS2CObjectBuffNotify uEGSS2CObjectBuffNotify = gsCmd as UEGSS2CObjectBuffNotify;
		// The routing matches the visual update with an added sub-object branch, and the whole
		// notify message goes to SetBuff rather than a single field.
		if (uEGSS2CObjectBuffNotify.id == UEGlobal.GetHostPlayerID())
		{
			UEHostPlayer hostPlayer = UEGlobal.GetHostPlayer();
			if (hostPlayer != null)
			{
				hostPlayer.SetBuff(uEGSS2CObjectBuffNotify);
			}
		}
		else if (UENetDef.IsPlayerID(uEGSS2CObjectBuffNotify.id))
		{
			UEElsePlayer elsePlayer = UEGlobal.SeekOutElsePlayer(uEGSS2CObjectBuffNotify.id);
			if (elsePlayer != null)
			{
				elsePlayer.SetBuff(uEGSS2CObjectBuffNotify);
			}
		}
		else if (UENetDef.IsNPCID(uEGSS2CObjectBuffNotify.id))
		{
			UENPC nPC = UEGlobal.SeekOutNPC(uEGSS2CObjectBuffNotify.id);
			if (nPC != null)
			{
				nPC.SetBuff(uEGSS2CObjectBuffNotify);
			}
		}
		else if (UENetDef.IsSubObjID(uEGSS2CObjectBuffNotify.id))
		{
			UESubObj subObj = UEGlobal.GetSubObj(uEGSS2CObjectBuffNotify.id, 0);
			if (subObj != null)
			{
				subObj.SetBuff(uEGSS2CObjectBuffNotify);
			}
		}
		return 0;
	}

	public static int On_GSCmd_OBJECT_BUFF_TAKE_EFFECT(UEGSCmd gsCmd)
	{
		UEGSS2CObjectBuffTakeEffect uEGSS2CObjectBuffTakeEffect = gsCmd as UEGSS2CObjectBuffTakeEffect;
		// Only the buff field is passed on, and here the host player is null-checked before use;
		// sub-object and matter ids are ignored.
		if (uEGSS2CObjectBuffTakeEffect.id == UEGlobal.GetHostPlayerID())
		{
			UEHostPlayer hostPlayer = UEGlobal.GetHostPlayer();
			if (hostPlayer != null)
			{
				hostPlayer.OnBuffTakeEffect(uEGSS2CObjectBuffTakeEffect.buff);
			}
		}
		else if (UENetDef.IsPlayerID(uEGSS2CObjectBuffTakeEffect.id))
		{
			UEElsePlayer elsePlayer = UEGlobal.SeekOutElsePlayer(uEGSS2CObjectBuffTakeEffect.id);
			if (elsePlayer != null)
			{
				elsePlayer.OnBuffTakeEffect(uEGSS2CObjectBuffTakeEffect.buff);
			}
		}
		else if (UENetDef.IsNPCID(uEGSS2CObjectBuffTakeEffect.id))
		{
			UENPC nPC = UEGlobal.SeekOutNPC(uEGSS2CObjectBuffTakeEffect.id);
			if (nPC != null)
			{
				nPC.OnBuffTakeEffect(uEGSS2CObjectBuffTakeEffect.buff);
			}
		}
		return 0;
	}

	public static int On_GSCmd_OBJECT_FIGHT_BUBBLE_NOTIFY(UEGSCmd gsCmd)
	{
		UEGSS2CObjectFightBubbleNotify uEGSS2CObjectFightBubbleNotify = gsCmd as UEGSS2CObjectFightBubbleNotify;
		// Only the flags field reaches OnFightBubbleNotify; the id serves just to pick the target,
		// and sub-object and matter ids are ignored.
		if (uEGSS2CObjectFightBubbleNotify.id == UEGlobal.GetHostPlayerID())
		{
			UEHostPlayer hostPlayer = UEGlobal.GetHostPlayer();
			if (hostPlayer != null)
			{
				hostPlayer.OnFightBubbleNotify(uEGSS2CObjectFightBubbleNotify.flags);
			}
		}
		else if (UENetDef.IsPlayerID(uEGSS2CObjectFightBubbleNotify.id))
		{
			UEElsePlayer elsePlayer = UEGlobal.SeekOutElsePlayer(uEGSS2CObjectFightBubbleNotify.id);
			if (elsePlayer != null)
			{
				elsePlayer.OnFightBubbleNotify(uEGSS2CObjectFightBubbleNotify.flags);
			}
		}
		else if (UENetDef.IsNPCID(uEGSS2CObjectFightBubbleNotify.id))
		{
			UENPC nPC = UEGlobal.SeekOutNPC(uEGSS2CObjectFightBubbleNotify.id);
			if (nPC != null)
			{
				nPC.OnFightBubbleNotify(uEGSS2CObjectFightBubbleNotify.flags);
			}
		}
		return 0;
	}

	public static int On_GSCmd_OBJECT_BE_HURT(UEGSCmd gsCmd)
	{
		UEGSS2CObjectBeHurt uEGSS2CObjectBeHurt = gsCmd as UEGSS2CObjectBeHurt;
		// Both branches below always set num and num1, so the starting 0 values never reach
		// ShowDamageInfo.
		long num = 0;
		long num1 = 0;
		// Both branches put the side that the flag marks as attacker in num and the other side in
		// num1. With self_is_attacker set, num is the host and attackerId fills num1; otherwise
		// attackerId is num and the host is num1.
		if (uEGSS2CObjectBeHurt.self_is_attacker)
		{
			num = UEGlobal.GetHostPlayerID();
			num1 = uEGSS2CObjectBeHurt.attackerId;
		}
		else
		{
			num = uEGSS2CObjectBeHurt.attackerId;
			num1 = UEGlobal.GetHostPlayerID();
			UEHostPlayer hostPlayer = UEGlobal.GetHostPlayer();
			if (hostPlayer != null)
			{
				// A sub-object attacker is recorded as its owner when the sub-object is found and
				// ownerID is above 0; otherwise no latest attacker is recorded. Any other attacker
				// id is recorded as it is.
				if (UENetDef.IsSubObjID(uEGSS2CObjectBeHurt.attackerId))
				{
					UESubObj subObj = UEGlobal.GetSubObj(uEGSS2CObjectBeHurt.attackerId, 0);
					if (subObj != null && subObj.ObjInfo.ownerID > 0)
					{
						hostPlayer.SetLatestAttacker(subObj.ObjInfo.ownerID);
					}
				}
				else
				{
					hostPlayer.SetLatestAttacker(uEGSS2CObjectBeHurt.attackerId);
				}
			}
		}
		// Damage is shown for both directions, even when the host player lookup returned null, and
		// always with the skill damage flag.
		UEObjectUtil.ShowDamageInfo(num, num1, uEGSS2CObjectBeHurt.damage, UENetDef.GP_DAMAGE_FLAG.GP_DAMAGE_SKILL);
		return 0;
	}

	public static int On_GSCmd_OBJECT_SNEAK(UEGSCmd gsCmd)
	{
		UEGSS2CObjectSneak uEGSS2CObjectSneak = gsCmd as UEGSS2CObjectSneak;
		// The lookup uses the id alone with no kind test, so any object found gets SetSneak with
		// the message's sneak value and the fixed 2000.
		UEObject sneakObject = UEGlobal.GetObject(uEGSS2CObjectSneak.idObject, 0, false);
		if (sneakObject != null)
		{
			sneakObject.SetSneak(uEGSS2CObjectSneak.sneak, 2000);
		}
		return 0;
	}

	public static int On_GSCmd_OBJECT_CHANGE_SHAPE(UEGSCmd gsCmd)
	{
		UEGSS2CObjectChangeShape uEGSS2CObjectChangeShape = gsCmd as UEGSS2CObjectChangeShape;
		// No host-id check comes first, and player ids use GetPlayer rather than an else-player
		// lookup; matter and sub-object ids are ignored.
		if (UENetDef.IsPlayerID(uEGSS2CObjectChangeShape.object_id))
		{
			UEPlayer player = UEGlobal.GetPlayer(uEGSS2CObjectChangeShape.object_id, 0, false);
			if (player != null)
			{
				player.ChangeShape(uEGSS2CObjectChangeShape.shape_tid);
			}
		}
		else if (UENetDef.IsNPCID(uEGSS2CObjectChangeShape.object_id))
		{
			UENPC nPC = UEGlobal.SeekOutNPC(uEGSS2CObjectChangeShape.object_id);
			if (nPC != null)
			{
				nPC.ChangeShape(uEGSS2CObjectChangeShape.shape_tid);
			}
		}
		return 0;
	}

	public static void RegistGSCmdObject(UEGSCmdHandler handler)
	{
		// A null handler registers nothing and leaves the cached delegates as they were.
		if (handler == null)
		{
			return;
		}
		// As in the NPC registration, each delegate is created on the first call and reused
		// afterwards, so every registration hands over the same instance per command id.
		if (UEGSCmdObject.objectLeaveSliceHandler == null)
		{
			UEGSCmdObject.objectLeaveSliceHandler = new UEGSCmdHandler.GSCmdHandler(UEGSCmdObject.On_GSCmd_OBJECT_LEAVE_SLICE);
		}
		handler.RegisterCmdHandler(8, UEGSCmdObject.objectLeaveSliceHandler);
		if (UEGSCmdObject.objectLeaveWorldHandler == null)
		{
			UEGSCmdObject.objectLeaveWorldHandler = new UEGSCmdHandler.GSCmdHandler(UEGSCmdObject.On_GSCmd_OBJECT_LEAVE_WORLD);
		}
		handler.RegisterCmdHandler(14, UEGSCmdObject.objectLeaveWorldHandler);
		if (UEGSCmdObject.objectMoveHandler == null)
		{
			UEGSCmdObject.objectMoveHandler = new UEGSCmdHandler.GSCmdHandler(UEGSCmdObject.On_GSCmd_OBJECT_MOVE);
		}
		handler.RegisterCmdHandler(10, UEGSCmdObject.objectMoveHandler);
		if (UEGSCmdObject.objectDisappearHandler == null)
		{
			UEGSCmdObject.objectDisappearHandler = new UEGSCmdHandler.GSCmdHandler(UEGSCmdObject.On_GSCmd_OBJECT_DISAPPEAR);
		}
		handler.RegisterCmdHandler(16, UEGSCmdObject.objectDisappearHandler);
		if (UEGSCmdObject.objectStartAttackHandler == null)
		{
			UEGSCmdObject.objectStartAttackHandler = new UEGSCmdHandler.GSCmdHandler(UEGSCmdObject.On_GSCmd_OBJECT_START_ATTACK);
		}
		handler.RegisterCmdHandler(17, UEGSCmdObject.objectStartAttackHandler);
		if (UEGSCmdObject.outOfSightListHandler == null)
		{
			UEGSCmdObject.outOfSightListHandler = new UEGSCmdHandler.GSCmdHandler(UEGSCmdObject.On_GSCmd_OUTOF_SIGHT_LIST);
		}
		handler.RegisterCmdHandler(29, UEGSCmdObject.outOfSightListHandler);
		if (UEGSCmdObject.objectStopMoveHandler == null)
		{
			UEGSCmdObject.objectStopMoveHandler = new UEGSCmdHandler.GSCmdHandler(UEGSCmdObject.On_GSCmd_OBJECT_STOP_MOVE);
		}
		handler.RegisterCmdHandler(30, UEGSCmdObject.objectStopMoveHandler);
		if (UEGSCmdObject.objectBeAttackedHandler == null)
		{
			UEGSCmdObject.objectBeAttackedHandler = new UEGSCmdHandler.GSCmdHandler(UEGSCmdObject.On_GSCmd_OBJECT_BE_ATTACKED);
		}
		handler.RegisterCmdHandler(45, UEGSCmdObject.objectBeAttackedHandler);
		if (UEGSCmdObject.objectSealChangeHandler == null)
		{
			UEGSCmdObject.objectSealChangeHandler = new UEGSCmdHandler.GSCmdHandler(UEGSCmdObject.On_GSCmd_OBJECT_SEAL_CHANGE);
		}
		handler.RegisterCmdHandler(60, UEGSCmdObject.objectSealChangeHandler);
		if (UEGSCmdObject.updateBuffVisualHandler == null)
		{
			UEGSCmdObject.updateBuffVisualHandler = new UEGSCmdHandler.GSCmdHandler(UEGSCmdObject.On_GSCmd_UPDATE_BUFF_VISUAL);
		}
		handler.RegisterCmdHandler(61, UEGSCmdObject.updateBuffVisualHandler);
		if (UEGSCmdObject.objectBuffNotifyHandler == null)
		{
			UEGSCmdObject.objectBuffNotifyHandler = new UEGSCmdHandler.GSCmdHandler(UEGSCmdObject.On_GSCmd_OBJECT_BUFF_NOTIFY);
		}
		handler.RegisterCmdHandler(50, UEGSCmdObject.objectBuffNotifyHandler);
		if (UEGSCmdObject.objectBuffTakeEffectHandler == null)
		{
			UEGSCmdObject.objectBuffTakeEffectHandler = new UEGSCmdHandler.GSCmdHandler(UEGSCmdObject.On_GSCmd_OBJECT_BUFF_TAKE_EFFECT);
		}
		handler.RegisterCmdHandler(51, UEGSCmdObject.objectBuffTakeEffectHandler);
		if (UEGSCmdObject.objectFightBubbleNotifyHandler == null)
		{
			UEGSCmdObject.objectFightBubbleNotifyHandler = new UEGSCmdHandler.GSCmdHandler(UEGSCmdObject.On_GSCmd_OBJECT_FIGHT_BUBBLE_NOTIFY);
		}
		handler.RegisterCmdHandler(202, UEGSCmdObject.objectFightBubbleNotifyHandler);
		if (UEGSCmdObject.objectBeHurtHandler == null)
		{
			UEGSCmdObject.objectBeHurtHandler = new UEGSCmdHandler.GSCmdHandler(UEGSCmdObject.On_GSCmd_OBJECT_BE_HURT);
		}
		handler.RegisterCmdHandler(46, UEGSCmdObject.objectBeHurtHandler);
		if (UEGSCmdObject.objectSneakHandler == null)
		{
			UEGSCmdObject.objectSneakHandler = new UEGSCmdHandler.GSCmdHandler(UEGSCmdObject.On_GSCmd_OBJECT_SNEAK);
		}
		handler.RegisterCmdHandler(26, UEGSCmdObject.objectSneakHandler);
		if (UEGSCmdObject.objectChangeShapeHandler == null)
		{
			UEGSCmdObject.objectChangeShapeHandler = new UEGSCmdHandler.GSCmdHandler(UEGSCmdObject.On_GSCmd_OBJECT_CHANGE_SHAPE);
		}
		handler.RegisterCmdHandler(38, UEGSCmdObject.objectChangeShapeHandler);
	}
}
