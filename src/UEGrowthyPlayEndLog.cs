/*
 * Builds the text bodies of several Growthy log records for the host account. Each log class
 * appends its own quoted key/value pairs after the base class output, reading values either from a
 * parameter struct or from global game state at build time. Nested lists are written as bracketed
 * single-object arrays. UEGrowthyUserInfoLog captures currency and friend counts in its
 * constructor and formats user, character and item records on demand, logging the character and
 * item strings as they are built.
 */
using UnityEngine;
using System;
using System.Security.Cryptography;
using System.Text;
using System.Linq;
using BelraVex;


/// <summary>
/// Plain value bag for a play-end record; callers fill the fields and GetGrowthyStr reads them
/// through Param.
/// </summary>
public struct UEPlayEndParam
{
    public string LTG;         //  로그 태그                             
    public string PID;          //  플레이의 유일식별자                    
    public string ULV;          //  캐릭터의 레벨                            
    public string ULVS;        // 캐릭터의 Progressive고려 레벨
    public GROWTHY_PLAYEND_GMOD Mod;      // 게임모드                             
    public string PlayedStage;  // 플레이한 스테지명                      
    public GROWTHY_PLAYEND_PWIN Win;      // 성패                                 
    public GROWTHY_PLAYEND_PWIN_DTL WinDtl;  // 성패상세                        
    public int SCR;            // 점수                                 
    public int KMON;            // 몬스터Kill수                 
    public int CASH;           // P캐쉬보상수량                 
    public int GOLD;           // 골드보상수량                 
    public int EXPR;           // 경험치보상수량                 
    public int PTM;         // 플레이시간 ms
    public string REP;          // 유저 제보
    public string IREP;         // 유저 불만 타입
    public string AUTO;         // 자동 구덩 여부
    public string IID;         // 아이템ID
    public int CNT;         // 아이템 수
    public string PGID;                                  //  계정ID                           
    public string FCID;                                 //  캐릭터 종류                          
    public string FLEV;                                 //  캐릭터의 레벨                        
    public string STR2; // 철혈
    public string STR3; // 캐릭터호칭

    /// <summary>
    /// Values are inserted raw, so IID "A" with CNT 2 gives [{L_IID:A,L_CNT:2}]; GetGrowthyStr
    /// quotes the whole result as one value.
    /// </summary>
    public string GetItemStr()
    {
        return "[{L_IID:" + IID + ",L_CNT:" + CNT + "}]";
    }

    /// <summary>
    /// Same raw format as GetItemStr, for character id and level.
    /// </summary>
    public string GetFCharStr()
    {
        return "[{L_CID:" + FCID + ",L_LEV:" + FLEV + "}]";
    }
}

public class UEGrowthyPlayEndLog : UEGrowthyLog
{
    public UEPlayEndParam Param { get; set; }

    public UEGrowthyPlayEndLog(UEPlayEndParam param)
    {
        Param = param;
        // LTG must be set before construction, since ToString is called on it to give the record
        // tag.
        mLTag = Param.LTG.ToString();
    }

    /// <summary>
    /// String and enum fields are quoted, integer fields are written bare, and the last pair
    /// carries no trailing comma.
    /// </summary>
    public override string GetGrowthyStr()
    {
        StringBuilder sb = new StringBuilder();
        sb.Append(base.GetGrowthyStr());
        sb.Append(GetQuotationMark("L_ULV_S") + ":" + GetQuotationMark(Param.ULVS) + ",");
        sb.Append(GetQuotationMark("L_PID") + ":" + GetQuotationMark(Param.PID) + ",");
        sb.Append(GetQuotationMark("L_GMOD") + ":" + GetQuotationMark(Param.Mod.ToString()) + ",");
        sb.Append(GetQuotationMark("L_STG") + ":" + GetQuotationMark(Param.PlayedStage) + ",");
        sb.Append(GetQuotationMark("L_PWIN") + ":" + GetQuotationMark(Param.Win.ToString()) + ",");
        sb.Append(GetQuotationMark("L_PWIN_DTL") + ":" + GetQuotationMark(Param.WinDtl.ToString()) + ",");

        sb.Append(GetQuotationMark("L_SCR") + ":" + Param.SCR + ",");
        sb.Append(GetQuotationMark("L_KMON") + ":" + Param.KMON + ",");
        sb.Append(GetQuotationMark("L_CASH_G") + ":" + Param.CASH + ",");
        sb.Append(GetQuotationMark("L_GOLD_G") + ":" + Param.GOLD + ",");
        sb.Append(GetQuotationMark("L_EXPR_G") + ":" + Param.EXPR + ",");
        sb.Append(GetQuotationMark("L_PTM") + ":" + Param.PTM + ",");
        sb.Append(GetQuotationMark("L_REP") + ":" + GetQuotationMark(Param.REP) + ",");
        sb.Append(GetQuotationMark("L_IREP") + ":" + GetQuotationMark(Param.IREP) + ",");
        sb.Append(GetQuotationMark("L_AUTO") + ":" + GetQuotationMark(Param.AUTO) + ",");

        // L_ITEM and L_FCHAR carry their bracketed lists as quoted strings rather than nested
        // arrays.
        sb.Append(GetQuotationMark("L_ITEM") + ":" + GetQuotationMark(Param.GetItemStr()) + ",");
        sb.Append(GetQuotationMark("L_PGID") + ":" + GetQuotationMark(Param.PGID) + ",");
        sb.Append(GetQuotationMark("L_FCHAR") + ":" + GetQuotationMark(Param.GetFCharStr()) + ",");
        sb.Append(GetQuotationMark("L_STR2") + ":" + GetQuotationMark(Param.STR2)+ ",");
        sb.Append(GetQuotationMark("L_STR3") + ":" + GetQuotationMark(Param.STR3));
        return sb.ToString();
    }
}

///////////////////////SOCIAL Log////////////////////////////////////////
public class UEGrowthySocialLog : UEGrowthyLog
{
    /// <summary>
    /// Written as the enum name under L_RSN.
    /// </summary>
    public GROWTHY_SOCIAL_RSN SocialType { get; set; }
    public string FRN_MID { get; set; }
    public UEGrowthySocialLog()
        : base()
    {
        // Fixed tag for every social record; SocialType and FRN_MID are set by the caller
        // afterwards.
        mLTag = "SOCIAL";
    }

    public override string GetGrowthyStr()
    {
        StringBuilder sb = new StringBuilder();
        sb.Append(base.GetGrowthyStr());
        sb.Append(GetQuotationMark("L_RSN") + ":" + GetQuotationMark(SocialType.ToString()) + ",");
        sb.Append(GetQuotationMark("L_FRN_MID") + ":" + GetQuotationMark(FRN_MID));
        return sb.ToString();
    }
}

///////////////////////USERINFO Log////////////////////////////////////////
public class UEGrowthyUserInfoLog : UEGrowthyLog
{
    /// <summary>
    /// Stored as text but written unquoted by GetGrowthyUserInfoStr, so each must hold a bare
    /// number.
    /// </summary>
    public string PCash;     // P캐쉬 		          
    public string FCash;     // F캐쉬 		          
    public string FRN;       // 친구수            
    public string LFRN;      // 제3자 AccountID가 Provider의 AccountID로 연결되어 있는 친구수        
  
    public UEGrowthyUserInfoLog()
    {
        // The "0" defaults remain when the treasure or friend manager is missing, keeping the
        // numeric fields well formed.
        PCash = "0";
        FCash = "0";
        FRN = "0";
        LFRN = "0";
        if (UEGlobal.GetHostTreasure() != null)
        {
            PCash = UEGlobal.GetHostTreasure().GetTotalCashStr();
            FCash = UEGlobal.GetHostTreasure().GetMoneyStr();
        }
        if (UEGlobal.GetFriendMan()!=null)
        {
            FRN = UEGlobal.GetFriendMan().GetFriendCount().ToString();
            LFRN = UEGlobal.GetFriendMan().GetThirdPartyFriendCount().ToString();
        }
        
    }

    /// <summary>
    /// Maps profession codes 1 to 5 to enum names; any other code, or a missing host player, yields
    /// WARRIOR, e.g. 3 gives "WIZARD" and 7 gives "WARRIOR".
    /// </summary>
    public string GetProf(int prof)
    {
        GROWTHY_USERCHAR_PROFESSION cat = GROWTHY_USERCHAR_PROFESSION.WARRIOR;
        if (UEGlobal.GetHostPlayer() != null)
        {
            switch (prof)
            { 
                case 1:
                { 
                    cat = GROWTHY_USERCHAR_PROFESSION.WARRIOR;
                    break;
                }
                case 2:
                { 
                    cat = GROWTHY_USERCHAR_PROFESSION.ROGUE;
                    break;
                }
                 case 3:
                { 
                    cat = GROWTHY_USERCHAR_PROFESSION.WIZARD;
                    break;
                }
                 case 4:
                { 
                    cat = GROWTHY_USERCHAR_PROFESSION.DANCER;
                    break;
                }
                 case 5:
                { 
                    cat = GROWTHY_USERCHAR_PROFESSION.ARCHER;
                    break;
                }
            }            
        }
        return cat.ToString();
    }

    /// <summary>
    /// Produces a one-object array for the host character, or "[]" when the host player or user is
    /// missing; level, HP, damage, defense and fight power are written bare.
    /// </summary>
    public string GetCharacterString(GROWTHY_USERCHAR_STAT state)
    {
        StringBuilder sb = new StringBuilder();
        sb.Append("[");
        UEHostPlayer champ = UEGlobal.GetHostPlayer();
        UEHostUser user = UEGlobal.GetHostUser();
        if (champ != null && user != null)
        {
            sb.Append("{");
            sb.Append(GetQuotationMark("L_SVR") + ":" + GetQuotationMark(mServerID.ToString()) + ",");
            sb.Append(GetQuotationMark("L_CDT") + ":" + GetQuotationMark(GetLocalTimeStr()) + ",");
            sb.Append(GetQuotationMark("L_MID") + ":" + GetQuotationMark(ProviderKey.ToString()) + ",");
            sb.Append(GetQuotationMark("L_CUID") + ":" + GetQuotationMark(string.Empty) + ",");
            sb.Append(GetQuotationMark("L_CID") + ":" + GetQuotationMark(champ.CID.ToString()) + ",");
            sb.Append(GetQuotationMark("L_LEV") + ":" + champ.Level + ",");
            sb.Append(GetQuotationMark("L_HP") + ":" + champ.CurHP + ",");
            sb.Append(GetQuotationMark("L_OFP") + ":" + champ.ExtProp.dmgLow + ",");
            sb.Append(GetQuotationMark("L_DFP") + ":" + champ.ExtProp.def + ",");
            sb.Append(GetQuotationMark("L_NUM1") + ":" + champ.FightPower + ",");
            // L_STR1 is always "Y", while L_STR2 is "Y" only for a nonzero league id.
            sb.Append(GetQuotationMark("L_STR1") + ":" + GetQuotationMark("Y") + ",");
            if (champ.GetLeagueID() != 0)
            {
                sb.Append(GetQuotationMark("L_STR2") + ":" + GetQuotationMark("Y") + ",");
            }
            else
            {
                sb.Append(GetQuotationMark("L_STR2") + ":" + GetQuotationMark("N") + ",");
            }
            sb.Append(GetQuotationMark("L_CAT") + ":" + GetQuotationMark(GetProf(champ.Profession)) + ",");
            sb.Append(GetQuotationMark("L_STAT") + ":" + GetQuotationMark(state.ToString()));
            sb.Append("}");
        }
        sb.Append("]");
        UELogMan.LogError("UserCharInfo----------"+sb.ToString(), LoggerFile.LF_DEFAULT);
        return sb.ToString();

    }

    /// <summary>
    /// Always a single-object array with L_CNT fixed at 1 and L_IUID empty.
    /// </summary>
    public string GetItemString(GROWTHY_USERITEM_CLASS itemClass,GROWTHY_USERITEM_STATETYPE itemState, string itemID, string itemLevel)
    {
        StringBuilder sb = new StringBuilder();
        sb.Append("[{");
        sb.Append(GetQuotationMark("L_SVR") + ":" + GetQuotationMark(mServerID.ToString()) + ",");
        sb.Append(GetQuotationMark("L_MID") + ":" + GetQuotationMark(ProviderKey.ToString()) + ",");
        sb.Append(GetQuotationMark("L_CDT") + ":" + GetQuotationMark(GetLocalTimeStr()) + ",");
        sb.Append(GetQuotationMark("L_IUID") + ":" + GetQuotationMark(string.Empty) + ",");
        sb.Append(GetQuotationMark("L_IID") + ":" + GetQuotationMark(itemID.ToString()) + ",");
        sb.Append(GetQuotationMark("L_LEV") + ":" + GetQuotationMark(itemLevel.ToString()) + ",");
        sb.Append(GetQuotationMark("L_CAT") + ":" + GetQuotationMark(itemClass.ToString()) + ",");
        sb.Append(GetQuotationMark("L_STAT") + ":" + GetQuotationMark(itemState.ToString()) + ",");
        // Only an equipped item is tied to the host player id; every other state leaves L_CID
        // empty.
        if (itemState == GROWTHY_USERITEM_STATETYPE.EQUIP)
        {
            sb.Append(GetQuotationMark("L_CID") + ":" + GetQuotationMark(UEGlobal.GetHostPlayerID().ToString()) + ",");
        }
        else
        {
            sb.Append(GetQuotationMark("L_CID") + ":" + GetQuotationMark(String.Empty) + ",");
        }
        sb.Append(GetQuotationMark("L_CNT") + ":" + 1);
        sb.Append("}]");
        UELogMan.LogError("UserCharItemInfo----------" + sb.ToString(), LoggerFile.LF_DEFAULT);
        return sb.ToString();
    }
    /// <summary>
    /// Account-level record built from the values captured in the constructor; L_ULV is always
    /// empty.
    /// </summary>
    public string GetGrowthyUserInfoStr()
    {
        StringBuilder sb = new StringBuilder();
        sb.Append("{");
        sb.Append(GetQuotationMark("L_SVR") + ":" + GetQuotationMark(mServerID.ToString()) + ",");
        sb.Append(GetQuotationMark("L_CDT") + ":" + GetQuotationMark(GetLocalTimeStr()) + ",");
        sb.Append(GetQuotationMark("L_NUM1") + ":" + mAccountVipLevel + ",");
        sb.Append(GetQuotationMark("L_MID") + ":" + GetQuotationMark(ProviderKey.ToString()) + ",");
        sb.Append(GetQuotationMark("L_ULV") + ":" + GetQuotationMark(string.Empty) + ",");
        sb.Append(GetQuotationMark("L_PCASH") + ":" + PCash + ",");
        sb.Append(GetQuotationMark("L_FCASH") + ":" + FCash + ",");
        sb.Append(GetQuotationMark("L_FRN") + ":" + FRN + ",");
        sb.Append(GetQuotationMark("L_LFRN") + ":" + LFRN);
        sb.Append("}");
        return sb.ToString();
    }

    /// <summary>
    /// Wraps GetItemString under L_ITEM as a real array, unlike the quoted list in play-end
    /// records.
    /// </summary>
    public string GetGrowthyItemStr(GROWTHY_USERITEM_CLASS itemClass,GROWTHY_USERITEM_STATETYPE itemState, string itemID, string itemLevel)
    { 
        StringBuilder sb = new StringBuilder();
        sb.Append("{");
        sb.Append(GetQuotationMark("L_ITEM") + ":" + GetItemString(itemClass,itemState, itemID, itemLevel));
        sb.Append("}");
        return sb.ToString();
    }

    /// <summary>
    /// Wraps GetCharacterString under L_CHAR the same way, which also logs the character string.
    /// </summary>
    public string GetGrowthyCharStr(GROWTHY_USERCHAR_STAT state)
    { 
        StringBuilder sb = new StringBuilder();
        sb.Append("{");
        sb.Append(GetQuotationMark("L_CHAR") + ":" + GetCharacterString(state));
        sb.Append("}");
        return sb.ToString();
    }
}
