using System;

namespace BelraVex
{
    /// <summary>
    /// One asset load out of a loaded bundle; a class, so a loader that merges a later request
    /// changes the shared request.
    /// </summary>
    public class UEAssetLoadParam
    {
        public string Name;
        public UEBundle Bundle;
        public UEAssetMan AssetMan;
        public Action<string, object> CallAction;
        public LOADPRIORITY Priority = LOADPRIORITY.NORMAL;
        public ASSET_STAY_TYPE StayType = ASSET_STAY_TYPE.USE_LIFE;
        public LOAD_ASYNC AsyncType = LOAD_ASYNC.ASYNC;
    }
}
