/*
 * Passes sub-object server messages to the sub-object manager. A list, a world entry and a slice
 * entry all go through SubObjEnter, stamped with Time.realtimeSinceStartup, while a take-effect
 * message goes to the single sub-object found by ID. Only the world-entry path passes true as the
 * second SubObjEnter argument. RegistGSCmdMatter binds the four handlers.
 */
using UnityEngine;
using System;

////////////////////////////////////////////////////////////////////////////////////////////////////////
public class UEGSCmdSubObj
{
    ////////////////////////////////////////////////////////////////////////////////////////////////////////
    public static int On_GSCmd_SUBOBJ_INFO_LIST(UEGSCmd gsCmd)
    {
        //////////////////////////////////////////////////////////////////////////

        UEGSS2CSubObjInfoList msg = gsCmd as UEGSS2CSubObjInfoList;

        UESubObjMan subObjMan = UEGlobal.GetSubObjMan();

        float curTime;
        // Read once before the loop, so every entry in the list shares the same timestamp.
        curTime = Time.realtimeSinceStartup;

        if (subObjMan != null)
        {
            // The loop runs msg.count times, reading infoList from index 0; the count field, not
            // the array length, sets the bound, and nothing runs when the manager is missing.
            for (int index = 0; index < (UInt32)msg.count; index++)
            {
                subObjMan.SubObjEnter(msg.infoList[index], false, curTime);
            }
        }

        return 0;
    }

    ////////////////////////////////////////////////////////////////////////////////////////////////////////
    public static int On_GSCmd_SUBOBJ_ENTER_WORLD(UEGSCmd gsCmd)
    {
        //////////////////////////////////////////////////////////////////////////

        UEGSS2CSubObjEnterWorld msg = gsCmd as UEGSS2CSubObjEnterWorld;

        UESubObjMan subObjMan = UEGlobal.GetSubObjMan();

        float curTime;
        curTime = Time.realtimeSinceStartup;

        if (subObjMan != null)
        {
            // Passing true is the only difference from the slice-entry handler below, which passes
            // false for the same kind of info.
            subObjMan.SubObjEnter(msg.info, true, curTime);
        }

        return 0;
    }
  
    ////////////////////////////////////////////////////////////////////////////////////////////////////////
    public static int On_GSCmd_SUBOBJ_ENTER_SLICE(UEGSCmd gsCmd)
    {
        //////////////////////////////////////////////////////////////////////////

        UEGSS2CSubObjEnterSlice msg = gsCmd as UEGSS2CSubObjEnterSlice;

        UESubObjMan subObjMan = UEGlobal.GetSubObjMan();

        float curTime;
        curTime = Time.realtimeSinceStartup;

        if (subObjMan != null)
        {
            subObjMan.SubObjEnter(msg.info, false, curTime);
        }

        return 0;
    }

    ////////////////////////////////////////////////////////////////////////////////////////////////////////
    public static int On_GSCmd_SUBOBJ_TAKE_EFFECT(UEGSCmd gsCmd)
    {
        //////////////////////////////////////////////////////////////////////////

        UEGSS2CSubObjTakeEffect msg = gsCmd as UEGSS2CSubObjTakeEffect;

        // Looked up with a second argument of 0; when no sub-object matches, the effect message is
        // dropped.
        UESubObj obj = UEGlobal.GetSubObj(msg.idSubObj, 0);
        if (obj != null)
        {
            obj.TakeEffect(msg);
        }
        return 0;
    }


    public static void RegistGSCmdMatter(UEGSCmdHandler handler)
    {
        if (handler == null)
        {
            return;
        }

        handler.RegisterCmdHandler(UENetDef.GSCmdType.GSCmd_SUBOBJ_INFO_LIST, On_GSCmd_SUBOBJ_INFO_LIST);
        handler.RegisterCmdHandler(UENetDef.GSCmdType.GSCmd_SUBOBJ_ENTER_WORLD, On_GSCmd_SUBOBJ_ENTER_WORLD);
        handler.RegisterCmdHandler(UENetDef.GSCmdType.GSCmd_SUBOBJ_ENTER_SLICE, On_GSCmd_SUBOBJ_ENTER_SLICE);
        handler.RegisterCmdHandler(UENetDef.GSCmdType.GSCmd_SUBOBJ_TAKE_EFFECT, On_GSCmd_SUBOBJ_TAKE_EFFECT);
    }
}
