/*
 * Static handlers for server replies to equipment operations (reinforce, upgrade, recast, merge,
 * training and advance), plus RegistGSCmdItem, which binds six of them to their GS_SID values on a
 * UEGSCmdHandler. Each handler downcasts the UEGSCmd to its reply type and forwards the result to
 * the matching equipment dialog, which shows the outcome. The handlers keep no state of their own
 * and return 0.
 */
using UnityEngine;
using LANRAREL;

public class UEGSCmdItem {
	#region GS Cmd On

	/// <summary>
	/// An op_result of 0 is reported as success and any other value as failure. The reply is
	/// dropped when the dialog is absent or hidden.
	/// </summary>
	public static int On_GSCmd_PLAYER_REINFORCE_RESULT(UEGSCmd gsCmd) {
		UEGSS2CPlayerReinforceResult info = gsCmd as UEGSS2CPlayerReinforceResult;
		DlgEquipReinforce dialog = UEGlobal.GetUIMan().GetDialog<DlgEquipReinforce>();
		if( info.op_result == 0 ) {
			if( dialog != null && dialog.IsShow() ) {
				dialog.ReinforceSucess(info.item_index);
			}
		} else {
			if( dialog != null && dialog.IsShow() ) {
				dialog.ReinforceFail(info.item_index);
			}
		}
		return 0;
	}
	public static int On_GSCmd_ITEM_TO_MONEY(UEGSCmd gsCmd) {
		UEGSS2CItemToMoney info = gsCmd as UEGSS2CItemToMoney;
		return 0;
	}

	public static int On_GSCmd_UPGRADE_EQUIP_RE(UEGSCmd gsCmd) {
		UEGSS2CUpgradeEquipRe info = gsCmd as UEGSS2CUpgradeEquipRe;

		BelraVex.UELogMan.LogError("On_GSCmd_UPGRADE_EQUIP_RE", BelraVex.LoggerFile.LF_DEFAULT);

		DlgEquipUpgrade dialog = UEGlobal.GetUIMan().GetDialog<DlgEquipUpgrade>();
		if(dialog != null) {
			// Unlike the reinforce reply, this only needs the dialog to exist, not to be shown.
			dialog.UpgradeBack((IVTR_TYPE)info.inventoryIndex, info.slot, info.level);
		}
		
		return 0;
	}

	public static int On_GSCmd_CASTRING_EQUIP_RE(UEGSCmd gsCmd) {
		UEGSS2CCastingEquipRe info = gsCmd as UEGSS2CCastingEquipRe;
		
		
		// When recastRe is true, the handler opens the confirm dialog for the recast item and
		// refreshes the recast dialog's materials. When it is false, it closes the confirm dialog
		// and passes the slot to RecastBack on the recast dialog.
		if( info.recastRe ) {
			DlgEquipRecastConfirm conDialog = UEGlobal.GetUIMan().OpenDialog<DlgEquipRecastConfirm>(false);
			if( conDialog != null ) {
				conDialog.SetRecastItem((IVTR_TYPE)info.inventoryIndex, info.slot);
			}

			DlgEquipRecast dialog = UEGlobal.GetUIMan().OpenDialog<DlgEquipRecast>(false);
			if(dialog != null) {
				dialog.UpdateMaterialInfo();
			}
		} else {
			UEGlobal.GetUIMan().CloseDialog<DlgEquipRecastConfirm>();
			DlgEquipRecast dialog = UEGlobal.GetUIMan().GetDialog<DlgEquipRecast>();
			if(dialog != null) {
				dialog.RecastBack((IVTR_TYPE)info.inventoryIndex, info.slot);
			}
		}
		
		return 0;
	}

	public static int On_GSCmd_MERGE_EQUIPMENT_RESULT(UEGSCmd gsCmd) {
		UEGSS2CMegreEquipmentResutl info = gsCmd as UEGSS2CMegreEquipmentResutl;
		// Results 0 and 1 go to the inherit dialog, with success meaning result 0, so result 1
		// yields InheritBack(false, ...). A mode of 1 sets the second flag. Any other result is
		// shown as a GS_ERROR code in an OK message box.
		if(info.result == 0 || info.result == 1 ){
			DlgEquipInherit dlgInherit = UEGlobal.GetUIMan().GetDialog<DlgEquipInherit> ();
			if (dlgInherit != null){
				dlgInherit.InheritBack((info.result == 0), (info.mode == 1), info.main_equip_index, info.assist_equip_index);
			}
		} else {
			UEGlobal.NotifyGSError((LANRAREL.GS_ERROR)info.result, null, false, DlgMsgBox.MB_STYLE.OK, null, null, null, null);
		}		

		return 0;
	}

	public static int On_GSCmd_EQUIP_TRAIN_RE(UEGSCmd gsCmd){
		UEGSS2CEquipTrainRe info = gsCmd as UEGSS2CEquipTrainRe;

		// Both the training and advance replies pass the whole message to DlgEquipAdvance, and
		// only when that dialog exists.
		if(info != null){
			DlgEquipAdvance dlgAdvance = UEGlobal.GetUIMan().GetDialog<DlgEquipAdvance> ();
			if(dlgAdvance != null){
				dlgAdvance.OnCmdTrainStar(info);
			}
		}

		return 0;
	}

	public static int On_GSCmd_EQUIP_ADVANCE_RE(UEGSCmd gsCmd){
		UEGSS2CEquipAdvanceRe info = gsCmd as UEGSS2CEquipAdvanceRe;

		if(info != null){
			DlgEquipAdvance dlgAdvance = UEGlobal.GetUIMan().GetDialog<DlgEquipAdvance> ();
			if(dlgAdvance != null){
				dlgAdvance.OnCmdAdvance(info);
			}
		}

		return 0;
	}

	#endregion

	/// <summary>
	/// Registers six reply handlers; a null handler registers nothing.
	/// </summary>
	public static void RegistGSCmdItem (UEGSCmdHandler handler) {
		if( null == handler ) { return; }
		
		handler.RegisterCmdHandler(LANRAREL.GS_SID.PLAYER_REINFORCE_RESULT, On_GSCmd_PLAYER_REINFORCE_RESULT);
		handler.RegisterCmdHandler(LANRAREL.GS_SID.UPGRADE_EQUIP_RE, On_GSCmd_UPGRADE_EQUIP_RE);
		handler.RegisterCmdHandler(LANRAREL.GS_SID.CASTRING_EQUIP_RE, On_GSCmd_CASTRING_EQUIP_RE);
		handler.RegisterCmdHandler(LANRAREL.GS_SID.MERGE_EQUIPMENT_RESULT, On_GSCmd_MERGE_EQUIPMENT_RESULT);
		handler.RegisterCmdHandler(LANRAREL.GS_SID.EQUIP_TRAIN_RE, On_GSCmd_EQUIP_TRAIN_RE);
		handler.RegisterCmdHandler(LANRAREL.GS_SID.EQUIP_ADVANCE_RE, On_GSCmd_EQUIP_ADVANCE_RE);
	}
}
