/*
 * Tracks which region events have already fired and runs the effect of a region event.
 * UEWorldEventRecord maps event IDs to their trigger type, and ExcuteRegionEvent checks and
 * updates it through the static EventRecord so that a WORLD_ONCE or LIFE_ONCE event is blocked
 * after its first run. Only LIFE_ONCE entries are written by Marshal and read back by UnMarshal,
 * and nothing is recorded or reported until UnMarshal sets DataReady. CheckRegionEventReq lets a
 * caller test player level, buff and task requirements, while ExcuteRegionEvent dispatches on the
 * event type to sky, camera, dynamic-building, music or teleport handling.
 */
using UnityEngine;
using System.Collections.Generic;
using BelraVex;
using LANRAREL.Common;

public class UEWorldEventRecord
{
	/// <summary>
	/// Presence of a key means the event has been spent; the value is the trigger type it fired
	/// under.
	/// </summary>
	Dictionary<uint, BelraVex.REGION_EVENT_TRIGGER_TYPE> mDictEventRec = new Dictionary<uint, BelraVex.REGION_EVENT_TRIGGER_TYPE>();	//already trigger event

	public UEWorldEventRecord()
	{
		// The dictionary is empty at construction, so this call removes nothing here.
		ResetWorldOnceEventRecords();
	}

	public void Init()
	{

	}

	/// <summary>
	/// False until UnMarshal runs. While false, SetEventRecord ignores writes and GetEventRecord
	/// reports NO_LIMIT for every ID, so limited events are never blocked.
	/// </summary>
	public bool DataReady { set; get; }

	void ClearEventRecords()
	{
		mDictEventRec.Clear();
	}

	public void ResetWorldOnceEventRecords()
	{
		// Keys are gathered first because removing from a Dictionary while enumerating it throws
		// InvalidOperationException. LIFE_ONCE entries are kept.
		List<uint> lst = new List<uint>();
		Dictionary<uint, BelraVex.REGION_EVENT_TRIGGER_TYPE>.Enumerator etr = mDictEventRec.GetEnumerator();
		while (etr.MoveNext())
			if (etr.Current.Value == REGION_EVENT_TRIGGER_TYPE.WORLD_ONCE)
				lst.Add(etr.Current.Key);

		for (int i = 0; i < lst.Count; ++i)
			mDictEventRec.Remove(lst[i]);
	}

	void RemoveEventRecord(uint idevent)
	{
		// ID 0 is never stored, so it is ignored here too.
		if (idevent != 0 && mDictEventRec.ContainsKey(idevent))
			mDictEventRec.Remove(idevent);
	}

	public void SetEventRecord(uint idevent, REGION_EVENT_TRIGGER_TYPE type)
	{
		if (!DataReady)
			return;
		// The first trigger type recorded for an ID wins and later calls are ignored. ID 0 is
		// never stored, so an event with ID 0 is never blocked.
		if (idevent != 0 && !mDictEventRec.ContainsKey(idevent))
			mDictEventRec.Add(idevent, type);
	}

	public REGION_EVENT_TRIGGER_TYPE GetEventRecord(uint idevent)
	{
		// If DataReady is false the lookup is skipped and NO_LIMIT is returned; on a hit the
		// stored type is returned.
		REGION_EVENT_TRIGGER_TYPE recType = REGION_EVENT_TRIGGER_TYPE.NO_LIMIT;
		if (DataReady && mDictEventRec.TryGetValue(idevent, out recType))
			return recType;
		return recType;
	}

	public OctetsStreamLE Marshal(OctetsStreamLE os)
	{
		// Only LIFE_ONCE IDs are saved, as an int count followed by that many uint IDs. For
		// records {5: LIFE_ONCE, 9: WORLD_ONCE, 12: LIFE_ONCE} it writes 2, 5, 12, in dictionary
		// enumeration order.
		List<uint> lst = new List<uint>();
		Dictionary<uint, BelraVex.REGION_EVENT_TRIGGER_TYPE>.Enumerator etr = mDictEventRec.GetEnumerator();
		while (etr.MoveNext())
			if (etr.Current.Value == REGION_EVENT_TRIGGER_TYPE.LIFE_ONCE)
				lst.Add(etr.Current.Key);

		os.marshal(lst.Count);
		for (int i = 0; i < lst.Count; ++i)
			os.marshal(lst[i]);
		return os;
	}

	public bool UnMarshal(OctetsStreamLE os, int confver)	//decode saved file
	{
		// Reads the count-then-IDs layout that Marshal writes. IDs are merged into the existing
		// records rather than replacing them, every restored ID becomes LIFE_ONCE, and a count of
		// zero or less reads nothing.
		int num = os.unmarshal_int();
		for (int i = 0; i < num; ++i)
		{
			uint evt = os.unmarshal_uint();
			if (!mDictEventRec.ContainsKey(evt))
				mDictEventRec.Add(evt, BelraVex.REGION_EVENT_TRIGGER_TYPE.LIFE_ONCE);
		}
		DataReady = true;

		UEWorld world = UEGlobal.GetCurWorld();
		if (world != null)
			world.ResetRegionCheckCnt();
		return true;
	}
}

public class UEWorldEvent
{
	UEWorld mCurWorld;
	/// <summary>
	/// Static, so every UEWorldEvent instance shares one record; it is created on first access
	/// through EventRecord.
	/// </summary>
	static UEWorldEventRecord mEventRecord;

	public UEWorldEvent(UEWorld world)
	{
		mCurWorld = world;
		// Reading EventRecord here creates the shared record if it does not exist yet.
		EventRecord.Init();
	}

	public static UEWorldEventRecord EventRecord
	{
		get
		{
			if (mEventRecord == null)
				mEventRecord = new UEWorldEventRecord();
			return mEventRecord;
		}
	}

	/// <summary>
	/// Returns true only when every requirement set on region.EventRequire holds; a null region or
	/// a null EventRequire gives false. Zero-valued requirement fields are skipped.
	/// </summary>
	public bool CheckRegionEventReq(UEScnDataRegion region)
	{
		if (region == null)
			return false;

		if (region.EventRequire == null)
			return false;

		// With no host player the level counts as 0, so any positive requirement fails. Example:
		// PlayerLevel 10 against a level-8 player returns false.
		if (region.EventRequire.PlayerLevel > 0 && (UEGlobal.GetHostPlayer() == null ? 0 : UEGlobal.GetHostPlayer().Level) < region.EventRequire.PlayerLevel)
			return false;

		// Checked only when both buff ID and buff level are set; a missing buff or a lower buff
		// level fails.
		if (region.EventRequire.BuffIDReq > 0 && region.EventRequire.BuffLvlReq > 0)
		{
			UEPlayer hostPlayer = UEGlobal.GetHostPlayer();
			BuffInfo buf = (hostPlayer == null ? null : hostPlayer.GetBuffInfo (region.EventRequire.BuffIDReq));
			if (buf == null || buf.level < region.EventRequire.BuffLvlReq)
				return false;
		}

		if (region.EventRequire.TaskIDReq > 0)
		{
			UEHostTask host = UEGlobal.GetHostTaskMan();
			if (host == null)
				return false;
			// FINISHED needs the task complete, UNDERWAY needs it active, OTHER needs it neither
			// complete nor active; any other status value passes.
			switch (region.EventRequire.TaskStatusReq)
			{
			case TASK_STATUS.STATUS_FINISHED:
				{
					if (!host.IsTaskComplete(region.EventRequire.TaskIDReq, 1))
						return false;
				}
				break;
			case TASK_STATUS.STATUS_UNDERWAY:
				{
					if (host.GetActiveTaskByID(region.EventRequire.TaskIDReq) == null)
						return false;
				}
				break;
			case TASK_STATUS.STATUS_OTHER:
				{
					if (host.IsTaskComplete(region.EventRequire.TaskIDReq,1) || host.GetActiveTaskByID(region.EventRequire.TaskIDReq) != null)
						return false;
				}
				break;
			}
		}
		return true;
	}

	/// <summary>
	/// Returns false for a null event or a limited event that already has a record. Otherwise it
	/// returns true, even when the cast to the subtype fails or no sky exists and no effect is
	/// applied.
	/// </summary>
	public bool ExcuteRegionEvent(UEScnRegionEvent evt, uint regionID)
	{
		if (evt == null)
			return false;

		// The record is written before the effect runs. While DataReady is false both calls do
		// nothing, so the event runs on every call.
		if (evt.EventTriggerType != REGION_EVENT_TRIGGER_TYPE.NO_LIMIT)
		{
			if (EventRecord.GetEventRecord(evt.EventID) != REGION_EVENT_TRIGGER_TYPE.NO_LIMIT)
				return false;
			EventRecord.SetEventRecord(evt.EventID, evt.EventTriggerType);
		}

		if (evt.EventType == REGION_EVENT_TYPE.EVENT_CHANGE_ENVIRONMENT)
		{
			UESREChangeEnvironment env = evt as UESREChangeEnvironment;

			UESky uesky = BelraVexRoot.Scene.Sky;
			if (uesky != null && env != null)
			{
				if (env.ChangeToDefault)
					uesky.ResumeEnvironment(env.TransSecond, regionID, false);
				else
					uesky.ChangeEnvironment(env.SkyCapTex, env.SkyFrontTex, env.SkyBackTex, env.FogColor,
						env.FogStartDistance, env.FogEndDistance, env.TransSecond, regionID);

				// Rain and snow are set only when a main camera exists, since they are attached to
				// its transform.
				if (UEGlobal.GetCamera() != null && UEGlobal.GetCamera().CameraMain != null)
				{
					uesky.SetRaining(env.isRaining, UEGlobal.GetCamera().CameraMain.transform, env.isThundering);
					uesky.SetSnowing(env.isSnowing, UEGlobal.GetCamera().CameraMain.transform, env.isBigSnow, regionID);
				}

				//change bloom
				if (env.ChangeBloomParam)
				{
					if (UEGlobal.GetCurImageEffect () != null)
					{
						UEGlobal.GetCurImageEffect().bloomBlurIterations = env.BloomIteration;
						UEGlobal.GetCurImageEffect().bloomBlurSpread = env.BloomBlurSpread;
						UEGlobal.GetCurImageEffect().bloomIntensity = env.BloomIntensity;
						UEGlobal.GetCurImageEffect().bloomThreshhold = env.BloomThreshhold;
						UEGlobal.GetCurImageEffect().bloomThreshholdColor = env.BloomColor;
					}
				}
				else
				{
					// When the event does not change bloom, the current instance's bloom settings
					// are reapplied and bloom is switched on.
					UEInstance inst = UEGlobal.GetInsanceConf();
					InstanceInfo info = inst.GetInstanceInfo(UEGlobal.GetCurWorld().InstanceID);
					if (UEGlobal.GetCurImageEffect() != null && info != null && info.bloomParam != null)
					{
						UEGlobal.GetCurImageEffect().bloomBlurIterations = info.bloomParam.bloomBlurIterations;
						UEGlobal.GetCurImageEffect().bloomIntensity = info.bloomParam.bloomIntensity;
						UEGlobal.GetCurImageEffect().bloomThreshhold = info.bloomParam.bloomThreshhold;
						UEGlobal.GetCurImageEffect().bloomThreshholdColor = info.bloomParam.bloomThreshholdColor;
						UEGlobal.GetCurImageEffect().bloomBlurSpread = info.bloomParam.bloomBlurSpread;
						UEGlobal.GetCurImageEffect().SetBloom(true);
					}
				}
			}
		}
		else if (evt.EventType == REGION_EVENT_TYPE.EVENT_CAMERA_LOOKAT)
		{
			UESRECameraLookAt look = evt as UESRECameraLookAt;
			if (look != null)
			{
				mCurWorld.CameraLookAt(look.ObjTidToLook, look.PosToLook, look.DynBuildToLook, look.LookAtSecond);
			}
		}
		else if (evt.EventType == REGION_EVENT_TYPE.EVENT_CAMERA_ANIMATION)
		{
			UESRECameraAnimation anim = evt as UESRECameraAnimation;
			if (anim != null)
			{
                if (anim.LstAnimation.Count > 0)
                {
                    // An empty animation list plays nothing. The related object is resolved by
                    // GetObjectByID.
                    UEGlobal.GetGameRun().CamCtrlMan.PlayCamAnimation(anim.LstAnimation, GetObjectByID(anim.RelateObjID), true, true, anim.HideElsePlayer);
                }
				
			}
		}
		else if (evt.EventType == REGION_EVENT_TYPE.EVENT_DYNBUILDING_ELEMENT)
		{
			UESREDynamicBuildingEvent dynEvt = evt as UESREDynamicBuildingEvent;
			if (dynEvt != null && !string.IsNullOrEmpty(dynEvt.DynBuildingName))
			{
				// Dissolve hides the building; antisolvent leaves Hide unset.
				if (dynEvt.DynEventType == DYNAMIC_BUILDING_EVENT_TYPE.DYN_DISSOLVE)
				{
					DissolveParam param = new DissolveParam(null);
					param.DissolveColor = dynEvt.DissolveColor;
					param.DissolveTexture = dynEvt.DissolveTexPathName;
					param.DissolveType = dynEvt.DissolveType;					
					param.AntiSolvent = false;
					param.Hide = true;
					param.TotalTime = dynEvt.DissolveTime;
					param.isBuilding = true;
					mCurWorld.DissolveDynBuilding(dynEvt.DynBuildingName, param);
				}
				else if (dynEvt.DynEventType == DYNAMIC_BUILDING_EVENT_TYPE.DYN_ANTISOLVENT)
				{
					DissolveParam param = new DissolveParam(null);
					param.DissolveColor = dynEvt.DissolveColor;
					param.DissolveTexture = dynEvt.DissolveTexPathName;
					param.DissolveType = dynEvt.DissolveType;					
					param.AntiSolvent = true;
					param.TotalTime = dynEvt.DissolveTime;
					param.isBuilding = true;
					mCurWorld.DissolveDynBuilding(dynEvt.DynBuildingName, param);
				}
				else if (dynEvt.DynEventType == DYNAMIC_BUILDING_EVENT_TYPE.DYN_FADEIN)
				{
					// Fade-in leaves Hide unset, while the fade-out branch below sets it.
					FadeParam param = new FadeParam(null);					
					param.IsFadeIn = true;
					param.TotalTime = dynEvt.FadeTime;
					mCurWorld.FadeDynBuilding(dynEvt.DynBuildingName, param);
				}
				else if (dynEvt.DynEventType == DYNAMIC_BUILDING_EVENT_TYPE.DYN_FADEOUT)
				{
					FadeParam param = new FadeParam(null);					
					param.IsFadeIn = false;					
					param.TotalTime = dynEvt.FadeTime;
					param.Hide = true;
					mCurWorld.FadeDynBuilding(dynEvt.DynBuildingName, param);
				}				
				else if (dynEvt.DynEventType == DYNAMIC_BUILDING_EVENT_TYPE.DYN_ANIMATION)
				{                    
                        mCurWorld.PlayDynamicBuildAnim(dynEvt.DynBuildingName, dynEvt.AnimationName);
				}
			}
		}
		else if (evt.EventType == REGION_EVENT_TYPE.EVENT_PLAY_BACKMUSIC)
		{
			UESREPlayBackMusic plBgEvt = evt as UESREPlayBackMusic;
			string bgMusic = plBgEvt.BackMusicName;
			// ChangeToDefault takes the instance's BackMusic, keeping the event's own name if the
			// instance has no info.
			if (plBgEvt.ChangeToDefault)
			{
				UEInstance inst = UEGlobal.GetInsanceConf();
				InstanceInfo info = inst.GetInstanceInfo(mCurWorld.InstanceID);
				if (info != null)
					bgMusic = info.BackMusic;
			}
			mCurWorld.PlayBackMusic(bgMusic, plBgEvt.TransSecond);
            // The music manager is cleared after the new background track has been started.
            UEGlobal.GetGame().MusicMan.Clear();
		}
		else if (evt.EventType == REGION_EVENT_TYPE.EVENT_TELEPORT)
		{
			UESRETeleport evt_tel = evt as UESRETeleport;
			TELEPORTTYPE evt_type = evt_tel.TeleportType;
			switch(evt_type)
			{
			case TELEPORTTYPE.TELEPORTTYPE_HOME:
				UEHomeLandMan homeMan = UEGlobal.GetHomelandMan();
				if(null != homeMan)
				{
					UEGSS2CSyncHouseInfo.house_info houseInfo = new UEGSS2CSyncHouseInfo.house_info();
					// A non-negative HomeIndex selects one house, whose dialog opens only if it
					// has an owner and statu equals 2. A negative index opens the share dialog
					// with the region ID.
					if(evt_tel.HomeIndex >= 0)
					{
						houseInfo = homeMan.GetHouseInfo(evt_tel.HomeIndex);
						if(null != houseInfo && 0 != houseInfo.owner_id && 2 == houseInfo.statu)
						{
							DlgHomeObjectMsg dlgMsg = UEGlobal.GetUIMan().OpenDialog<DlgHomeObjectMsg>(false);
							if(null != dlgMsg && null != houseInfo.owner_name)
							{
								string houseOwnerName;
								// For the host's own house a localized self name replaces the
								// owner name.
								if(houseInfo.owner_id == UEGlobal.GetHostPlayerID())
								{
									houseOwnerName = UEGlobal.GetString("HOMELAND_OUTSIDE_SELF_NAME");
								}
								else
								{
									houseOwnerName = houseInfo.owner_name;
								}
								string msgStr = string.Format(UEGlobal.GetString("HOMELAND_OUTSIDE_TELEPORTTYPE"), houseOwnerName);
								// homeMan.GoInHouse is handed to the dialog along with the region
								// and house info.
								dlgMsg.Init(msgStr, homeMan.GoInHouse, false, regionID, houseInfo);
							}
						}
					}
					else
					{
					
						DlgHomeObjectMsgShare dlgMsg = UEGlobal.GetUIMan().OpenDialog<DlgHomeObjectMsgShare>(false);
						if(null != dlgMsg)
						{
							dlgMsg.SetTriggerReginId(regionID);
						}
					}
				}
				break;
			// Normal teleports need no handling here.
			case TELEPORTTYPE.TELEPORTTYPE_NORMAL:
				break;
			}
		}

		return true;
	}

	/// <summary>
	/// -1 maps to the host player, 0 to null, and any other value to a lookup by tid in the current
	/// world.
	/// </summary>
	UEObject GetObjectByID(int id)
	{
		if (id == -1)
			return UEGlobal.GetHostPlayer();
		else if (id == 0)
			return null;

		return mCurWorld.GetUEObjByTid((uint)id);
	}
}
