/*
 * Owns the bundle index and the two bundle-backed asset managers, and gives each manager and the
 * pretreatment helper a back reference to itself so they can reach one another through it. Start
 * must run before the lookups are useful. It fills the index from the persistent copy, or else
 * from the streaming copy, then asks the compressed asset manager to load the bundles that must be
 * present from the start. The other members forward lookups, the per-frame Update, scene leaving
 * and Release to the index or the managers.
 */
using System.Collections.Generic;
using System.Text;

namespace BelraVex
{
    /// <summary>
    /// The bundle side of the resources: the bundle index, the asset manager that serves assets
    /// out of bundles and the one that loads scene bundles.
    /// </summary>
    public class UEDLCMan
    {
        private UEBundleInfoMap mBundleMap = new UEBundleInfoMap();
        private UECompressedAssetMan mCompressedAssetMan;
        private UECompressedSceneAssetMan mSceneAssetMan;

        public UEDLCMan()
        {
            // LoadAsync is set before the managers are built, so it already reads true if their
            // constructors look at it.
            LoadAsync = true;
            mCompressedAssetMan = new UECompressedAssetMan(this);
            mSceneAssetMan = new UECompressedSceneAssetMan(this);
            // Pretreatment is built last; its constructor only stores this object, so it needs
            // nothing loaded yet.
            Pretreatment = new UEDLCPretreatment(this);
        }

        public UEBundleInfoMap BundleMap { get { return mBundleMap; } }

        public UECompressedAssetMan CompressedAssetMan { get { return mCompressedAssetMan; } }

        public UECompressedSceneAssetMan SceneAssetMan { get { return mSceneAssetMan; } }

        public UEDLCPretreatment Pretreatment { get; private set; }

        public bool LoadAsync { get; set; }

        /// <summary>
        /// Init bundles still loading; the game waits for zero.
        /// </summary>
        public int InitBundleCount { get; set; }

        public uint Version
        {
            get
            {
                return mBundleMap.Version;
            }
        }

        /// <summary>
        /// Reads the downloaded index, else the one shipped with the build, then loads the bundles
        /// kept for the whole game. False when there is no index.
        /// </summary>
        public bool Start()
        {
            // The streaming copy is tried only when the persistent one fails to load. When both
            // fail, InitBundleCount is left as it was.
            if (!mBundleMap.LoadDLCFileFromPersist() && !mBundleMap.LoadDLCFileFromStreaming())
            {
                UELogMan.LogMsg("no bundle index, assets come from resources");
                return false;
            }
            // The count starts from zero, and only bundles that LoadInitBundle reports as started
            // add to it, so it matches the loads actually begun.
            InitBundleCount = 0;
            for (int i = 0; i < mBundleMap.GetCount(); i++)
            {
                UEBundle bundle = mBundleMap.GetBundleByIndex(i);
                // A bundle is loaded here if it lives for the whole game or if its state is
                // anything but NORMAL. A NORMAL bundle with another stay type is skipped and left
                // for later requests.
                if (bundle.StayType == ASSET_STAY_TYPE.GAME_LIFE || bundle.BundleState != BUNDLE_STATE.NORMAL)
                {
                    if (mCompressedAssetMan.LoadInitBundle(bundle.BundleName))
                    {
                        InitBundleCount++;
                    }
                }
            }
            return true;
        }

        public bool HasAsset(string assetname)
        {
            return mBundleMap.HasAsset(assetname);
        }

        public UEBundle GetBundleByAssetName(string assetname)
        {
            return mBundleMap.GetBundleByAssetName(assetname);
        }

        public UEBundle GetBundleByBundleName(string bundlename)
        {
            return mBundleMap.GetBundle(bundlename);
        }

        public int GetLoadedAssetCount()
        {
            // This counts only the compressed asset manager's dictionary, so anything held by
            // SceneAssetMan is not included.
            return mCompressedAssetMan.DicAsset.Count;
        }

        public List<UEAsset> GetRefAssetLst()
        {
            return mCompressedAssetMan.GetRefAssetLst();
        }

        public string GetDebugStayAssetInfo()
        {
            // The result has one stay asset name per line, each ending in '\n'. An empty list
            // gives an empty string.
            StringBuilder sb = new StringBuilder();
            List<UEAsset> lst = mCompressedAssetMan.GetStayAssetLst();
            for (int i = 0; i < lst.Count; i++)
            {
                sb.Append(lst[i].AssetName).Append('\n');
            }
            return sb.ToString();
        }

        public void Update()
        {
            mCompressedAssetMan.Update();
        }

        public void OnLeaveScene(bool skip)
        {
            mCompressedAssetMan.OnLeaveScene(skip);
        }

        public void Release()
        {
            // Both managers are released before the index they were given access to.
            mCompressedAssetMan.Release();
            mSceneAssetMan.Release();
            mBundleMap.Release();
        }
    }
}
