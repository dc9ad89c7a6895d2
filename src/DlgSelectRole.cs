/*
 * Drives the role-selection screen: the account's roles from UELogin are shown four per page in a
 * grid, and the selected cell decides which of the enter, delete and restore buttons are visible.
 * SelectRole picks the starting role and page, and ResetRoleList rebuilds the grid for the current
 * page. The grid calls OnCreateScrollItem and OnSelectScrollItem, which map a cell to a role
 * through (page - 1) * 4 + index. Enter, delete and restore send their requests through UEC2SDlv,
 * with delete and restore going out only after a confirmation box. The page number is 1-based and
 * stays 0 until SelectRole sets it.
 */
using System;
using UnityEngine;
using BelraVex;
using LANRAREL.Rpcdata;
using System.Collections.Generic;

public class DlgSelectRole : DlgPanel
{
	public GameObject _tip;
	public DlgButton _enterGame;
	public DlgButton _deleteRole;
	public DlgButton BtnRestoreRole;
	public UILabel _roleDesc;
	public UISprite _roleName;
	public DlgGridView _gridView;
	public GameObject PageNode;
	public DlgButton PrePageBtn;
	public DlgButton NextPageBtn;
	public UILabel PageLabel;

	/// <summary>
	/// Role list from UELogin, indexed by absolute role index across pages; it is filled in OnInit.
	/// </summary>
	private List<NetRoleInfo> mCharInfoMap;
	/// <summary>
	/// Set once the select request is sent, so Tick stops showing the enter button again.
	/// </summary>
	private bool sentEnterGame = false;
	
	private int mCurPageNum = 0;
	private int mMaxPageNum = 0;
	
	/// <summary>
	/// Cells per page.
	/// </summary>
	private int mShowRoleNum = 4;
	
	public override void OnInit()
	{
		base.OnInit();

		if (_enterGame != null)
		{
			_enterGame.SetOnClickCallback(EnterGameBtnOnClick);
		}
		
		if (_deleteRole != null)
		{
			_deleteRole.SetOnClickCallback(DeleteRoleBtnOnClick);
		}
		
		if (BtnRestoreRole != null)
		{
			BtnRestoreRole.SetOnClickCallback(RestoreRoleOnClick);
		}
		
		if (PrePageBtn != null)
		{
			PrePageBtn.SetOnClickCallback(PrePageOnClick);
		}
		
		if (NextPageBtn != null)
		{
			NextPageBtn.SetOnClickCallback(NextPageOnClick);
		}

		mCharInfoMap = UELogin.Get().GetRoleInfos();
		if (_tip != null)
		{
			_tip.SetActive(mCharInfoMap.Count == 0);
		}
		
		int roleCount = Mathf.Max(mCharInfoMap.Count, 4);
		// The page count is max(count, 4) / 4 rounded up; 9 roles give 3 pages, and 0 to 4 roles
		// give 1.
		mMaxPageNum = roleCount % mShowRoleNum != 0 ? roleCount / mShowRoleNum + 1 : roleCount / mShowRoleNum;
		
		if (PageNode != null)
		{
			// Page controls appear only when there is more than one page.
			PageNode.SetActive(mMaxPageNum > 1);
		}
	}
	
	private void PrePageOnClick()
	{
		if (mCurPageNum > 1)
		{
			mCurPageNum --;
			ResetRoleList(0);
		}		
	}
	
	private void NextPageOnClick()
	{
		if (mCurPageNum < mMaxPageNum)
		{
			mCurPageNum ++;	
			ResetRoleList(0);		
		}
	}
	
	private void DeleteRoleBtnOnClick()
	{
		// The selection is checked against the whole list count and then turned into an absolute
		// index; page 2, cell 1 gives role 5.
		if (_gridView != null 
			&& _gridView.CurSelectlIndex >= 0
			&& _gridView.CurSelectlIndex < mCharInfoMap.Count)
		{
			int roleIndex = (mCurPageNum - 1) * mShowRoleNum + _gridView.CurSelectlIndex;
		
			NetRoleInfo roleInfo = mCharInfoMap[roleIndex];
			if (roleInfo == null)
				return;

            UELogMan.LogMsg("DelRole status: " + roleInfo.spread_status, LoggerFile.LF_DEFAULT);
			
			string deleteStr = UEGlobal.GetString("ROLE_DELETE_SURE");
			
			UEServerMan serverMan = UEGlobal.GetServerListMan();
			int curStamp = UEGlobal.GetGame().GetCurServStampTime();
			
			// On a return server, a current time before Createrolebegin or after Createroleend
			// (each checked only when above 0) swaps in the RETURN_SERVER_OUT_TIME prompt.
			if(serverMan != null && serverMan.IsReturnServer)
			{
				if( (serverMan.Createrolebegin > 0 && curStamp < serverMan.Createrolebegin) 
				   || (serverMan.Createroleend > 0 && curStamp > serverMan.Createroleend) )
				{
					deleteStr = UEGlobal.GetString("RETURN_SERVER_OUT_TIME");
				}
			}
			
			// The role id and spread status travel to DeleteRoleCallBack as info1 and info2.
			UEGlobal.PopupMsgBox(DlgMsgBox.MB_STYLE.OK_CANCEL, 
			                     deleteStr,
			                     null, DeleteRoleCallBack, roleInfo.id, (int)roleInfo.spread_status);
		}
	}
	
	private void DeleteRoleCallBack(DlgMsgBox.MB_BUTTON whickBtn, System.Object info1, System.Object info2, System.Object info3)
	{
		if (whickBtn == DlgMsgBox.MB_BUTTON.OK)
		{
			long roleid = (long)info1;
			int status = (int)info2;
			
			// A role with the spread master or follower bit needs a second confirmation through
			// DeleteRoleCallBack2; any other role is reported and deleted at once.
			if ((status & (int)RoleInfoSpreadStatus.ROLE_STATUS_SPREAD_MASTER) != 0)
			{
				UEGlobal.PopupMsgBox(DlgMsgBox.MB_STYLE.OK_CANCEL, 
				                     UEGlobal.GetString("ROLE_DELETE_SPREAD_LEADER"), null, DeleteRoleCallBack2, roleid);
			}
			else if ((status & (int)RoleInfoSpreadStatus.ROLE_STATUS_SPREAD_FOLLOWER) != 0)
			{
				UEGlobal.PopupMsgBox(DlgMsgBox.MB_STYLE.OK_CANCEL, 
				                     UEGlobal.GetString("ROLE_DELETE_SPREAD_FOLLOWER"), null, DeleteRoleCallBack2, roleid);
			}
			else
			{
				JapanDeleteRoleBreakPoint(roleid);
				UEC2SDlv.DeleteRole(roleid);
			}
		}
	}
	
	private void DeleteRoleCallBack2(DlgMsgBox.MB_BUTTON whickBtn, System.Object info1, System.Object info2, System.Object info3)
	{
		if (whickBtn == DlgMsgBox.MB_BUTTON.OK)
		{
			JapanDeleteRoleBreakPoint((long)info1);
			UEC2SDlv.DeleteRole((long)info1);
		}
	}
	
	/// <summary>
	/// Reports the deleted role's prof and gender with false, only when
	/// UEDistrictConf.IsJapanBreakPoint holds; if ids repeat, the last match is used.
	/// </summary>
	private void JapanDeleteRoleBreakPoint(long roleid)
	{
		if (UEDistrictConf.IsJapanBreakPoint())
		{
			NetRoleInfo deleteRole = null;
			for (int i = 0; i < mCharInfoMap.Count; i++)
			{
				if (mCharInfoMap[i].id == roleid)
				{
					deleteRole = mCharInfoMap[i];
				}
			}
			if (deleteRole != null)
			{
				UEJapanUtil.ReportRoleEvent(deleteRole.prof, deleteRole.gender, false);
			}
		}
	}
	
	private void EnterGameBtnOnClick()
	{
		// Checks the cell index against the list count before the absolute index is built.
		if (mCharInfoMap == null 
			|| mCharInfoMap.Count <= _gridView.CurSelectlIndex
			|| _gridView.CurSelectlIndex < 0)
		{
			UEGlobal.ShowNotify(UEGlobal.GetString("ROLE_NONE"), DlgTipMan.MessageType.ERROR, false);
			return;
		}

		int roleIndex = (mCurPageNum - 1) * mShowRoleNum + _gridView.CurSelectlIndex;
		
		UEGameRun UE_Game = UEGlobal.GetGameRun();
		if (UE_Game != null)
		{
			if (_enterGame != null)
			{
				// The enter button is hidden here, and with sentEnterGame set below, Tick does not
				// show it again.
				_enterGame.Hide();
			}
			
			UE_Game.SelRoleInfo = mCharInfoMap[roleIndex];

            if (UEGlobal.IsUseChannelSDK())
            {
                SDKMan.GetInstance().LoginRoleInfo(RoleInfoSendType.LOGIN, UE_Game.SelRoleInfo.id,
                    UEDataUtil.UnmarshalString(UE_Game.SelRoleInfo.name),
                    UE_Game.SelRoleInfo.level, UE_Game.SelRoleInfo.league_id);
            }

			// Stores the chosen id under selectedRoleId in PlayerPrefs before the select request
			// goes out.
			PlayerPrefs.SetString("selectedRoleId", UE_Game.SelRoleInfo.id.ToString());
			UEC2SDlv.SelectRole(UE_Game.SelRoleInfo.id, UEPlatform.Platform.DefaultLine);
			
			if (UEDistrictConf.IsRussiaSelectRole()) //俄罗斯选则角色
			{
                FunctionMan.GetInstance().PushFunctions(Function.FunctionType.FUNCTION_SDK, Function.CallType.SELECT_ROLE_ANALYTICS);
			}
			
			if (UEDistrictConf.IsJapanBreakPoint())
			{
				UEJapanUtil.ReportGameJoin5rocks();
			}

			sentEnterGame = true;
		}
	}
	
	protected override void Tick()
	{
		base.Tick();
		
		//根据角色状态设置按钮可见性
		bool isNormal = false;
		bool isDeleting = false;
		DlgSelectRoleCell selCell = _gridView != null ? _gridView.GetSelectedCell() as DlgSelectRoleCell : null;
		if(selCell != null && selCell.RoleInfo != null)
		{
			isNormal = UELogin.RoleStatus.IsStatusNormal(selCell.RoleInfo.status);
			isDeleting = UELogin.RoleStatus.IsStatusDeleting(selCell.RoleInfo.status);
		}

		if(_enterGame != null && _enterGame.IsShow() != isNormal && !sentEnterGame)
		{
			_enterGame.Show(isNormal);
		}

		if(_deleteRole != null && _deleteRole.IsShow() != isNormal)
		{
			_deleteRole.Show(isNormal);
		}

		if(BtnRestoreRole != null && BtnRestoreRole.IsShow() != isDeleting)
		{
			BtnRestoreRole.Show(isDeleting);
		}

	}
	
	
	public void SelectRole(long roleId)
	{
		int roleIdx = -1;
		// A roleId of 0 or less falls back to the first role's id.
		if (roleId <= 0 && mCharInfoMap != null && mCharInfoMap.Count > 0 && mCharInfoMap[0] != null)
		{
			roleId = mCharInfoMap[0].id;
		}

		if (roleId > 0 && mCharInfoMap != null)
		{
			for (int i = 0; i < mCharInfoMap.Count; i++)
			{
				if (mCharInfoMap[i].id == roleId
					&& UELogin.RoleStatus.IsStatusNormal(mCharInfoMap[i].status))//角色状态正常
				{
					roleIdx = i;
					break;
				}
			}

			// When the requested role is missing or not normal, the first normal role is chosen,
			// then the first deleting one; if there is neither, roleIdx stays -1.
			if(roleIdx < 0)
			{
				//这个角色不是正常状态

				//优先选中正常状态的角色
				for(int i = 0; i < mCharInfoMap.Count; i++)
				{
					if(UELogin.RoleStatus.IsStatusNormal(mCharInfoMap[i].status))
					{
						roleIdx = i;
						break;
					}
				}

				//再选择删除状态的
				if(roleIdx < 0)
				{
					for(int i = 0; i < mCharInfoMap.Count; i++)
					{
						if(UELogin.RoleStatus.IsStatusDeleting(mCharInfoMap[i].status))
						{
							roleIdx = i;
							break;
						}
					}
				}
			}
		}
		
		// Splits the absolute index into page and cell; index 6 gives page 2, cell 2, and -1 stays
		// on page 1 with cell -1.
		int pageSelectIndex = 0;
		if (roleIdx < mShowRoleNum)
		{
			mCurPageNum = 1;
			pageSelectIndex = roleIdx;
		}
		else
		{
			mCurPageNum = roleIdx / mShowRoleNum + 1;
			pageSelectIndex = roleIdx % mShowRoleNum;
		}
		
		ResetRoleList(pageSelectIndex);
	}

	public void OnCreateScrollItem(DlgGridCell item, int index)
	{
		DlgSelectRoleCell cell = item as DlgSelectRoleCell;
		if (cell != null)
		{
			// Cells past the end of the list get Init(null), which fills out the four slots when
			// there are fewer than four roles.
			int roleIndex = (mCurPageNum - 1) * mShowRoleNum + index;
			if (roleIndex < mCharInfoMap.Count)
				cell.Init(mCharInfoMap[roleIndex]);
			else
				cell.Init(null);
		}
	}
	
	public void OnSelectScrollItem(DlgGridCell item, int index)
	{
		DlgSelectRoleCell cell = item as DlgSelectRoleCell;
		if (cell != null)
		{
			if (_roleName != null)
			{
				UEUITools.SetSpriteName(_roleName, cell.GetProfNameSprite(true), UEUITools.SpriteSetType.None);
			}

			if (cell.RoleInfo != null)
			{
				DemoPlayerInfo info = new DemoPlayerInfo();
				info.pid = cell.RoleInfo.id;
				info.gender = cell.RoleInfo.gender;
				info.profession = cell.RoleInfo.prof;
                info.skinId = cell.RoleInfo.skin_id;
				// A missing weapon becomes id 0.
				uint weaponId =(uint)(cell.RoleInfo.weapon == null ? 0 : cell.RoleInfo.weapon.id);
				
				info.weaponId = weaponId;
				info.effectLvl = cell.RoleInfo.effect_level;
				
				int roleIndex = (mCurPageNum - 1) * mShowRoleNum + index;
				// UELogin receives the absolute role index, not the cell index.
				UELogin.Get().OnSelectDemoPlayer(roleIndex, info);
			}
		}
	}
	
	private void ResetRoleList(int selectIndex)
	{
		if (PageLabel != null)
		{
			PageLabel.text = mCurPageNum + "/" + mMaxPageNum;
		}
		
		// Cell count for the page is the number of roles left from the page's first index, at most
		// 4; 6 roles on page 2 give 2. With fewer than four roles, page 1 still gets four cells.
		int startRoleIndex = (mCurPageNum - 1) * mShowRoleNum;
		int showRoleNum = 0;
		if (mCharInfoMap.Count >= 4)
		{
			showRoleNum = mCharInfoMap.Count - startRoleIndex <= mShowRoleNum ? mCharInfoMap.Count - startRoleIndex : mShowRoleNum;
		}
		else
		{
			showRoleNum = 4 - startRoleIndex <= mShowRoleNum ? 4 - startRoleIndex : mShowRoleNum;
		}
		
		_gridView.NotSelectIfIndexSame = true;
		_gridView.Init(showRoleNum, OnCreateScrollItem, OnSelectScrollItem);
		_gridView.UpdateView(selectIndex);
	}
	
	protected override void BackButtonOnClick()
	{
		base.BackButtonOnClick();
		// Back resets the SDK state and returns to the login flow.
		SDKMan.GetInstance().Reset();
		UEGlobal.BackToLogin();
	}
	
	/// <summary>
	/// Asks for confirmation; on OK, UndoRestoreRoleCallBack sends UndoDeleteRole with the selected
	/// role's id.
	/// </summary>
	public void RestoreRoleOnClick()
	{
		if(_gridView == null)
			return;

		DlgSelectRoleCell c = _gridView.GetSelectedCell() as DlgSelectRoleCell;
		if(c == null || c.RoleInfo == null)return;

        UEGlobal.PopupMsgBox(DlgMsgBox.MB_STYLE.OK_CANCEL,
			UEGlobal.GetString("ROLE_UNDO_DELETE_SURE"),
			null, UndoRestoreRoleCallBack, c.RoleInfo.id);	
	}
	
	private void UndoRestoreRoleCallBack(DlgMsgBox.MB_BUTTON whickBtn, System.Object info1, System.Object info2, System.Object info3)
	{
		if (whickBtn == DlgMsgBox.MB_BUTTON.OK)
		{
			long roleid = (long)info1;
			
			UEC2SDlv.UndoDeleteRole(roleid);
		}
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();
		
		// Drops the list reference when the panel is destroyed.
		mCharInfoMap = null;
	}
}
