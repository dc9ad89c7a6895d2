/*
 * Carries one bundle load request: its name, priority, async mode and the callbacks to run when it
 * ends. CallBack fires the combined delegate once with the bundle name, then drops it so a repeat
 * call on the same value does not fire again, and marks the loading for deletion.
 */
using System;

namespace BelraVex
{
    public struct UEBundleLoadParam
    {
        public string Name;
        public LOADPRIORITY Priority;
        public bool SaveBundle;
        public System.Action<string, UEBundleLoading> CallAction;
        public bool FromStreamingAssets;
        public LOAD_ASYNC AsyncType;
        public float LoadTime;

        public void AddCallBack(Action<string, UEBundleLoading> callback)
        {
            if (callback == null)
            {
                return;
            }
            CallAction += callback;
        }

        public void CallBack(UEBundleLoading loading)
        {
            if (CallAction != null)
            {
                CallAction(Name, loading);
                CallAction = null;
            }
            // loading is dereferenced here, so it must not be null.
            loading.State = LoadState.Delete;
        }

        public void LoadTimeLog()
        {
            UELogMan.LogMsg("load www " + Name + " use time: " + LoadTime);
        }
    }
}
