namespace BelraVex
{
    /// <summary>
    /// Bundles the game loads ahead of the scenes that need them: the home ("jiayuan") animation
    /// bundles, loaded whole on entering a home and let go on leaving it.
    /// </summary>
    public class UEDLCPretreatment
    {
        public const string JIAYUAN_ANIM_MARK = "jiayuan";

        private UEDLCMan mParent;

        public UEDLCPretreatment(UEDLCMan parent)
        {
            mParent = parent;
        }

        public void PreLoadJiaYuanAnim()
        {
            for (int i = 0; i < mParent.BundleMap.GetCount(); i++)
            {
                UEBundle bundle = mParent.BundleMap.GetBundleByIndex(i);
                if (IsJiaYuanAnim(bundle))
                {
                    mParent.CompressedAssetMan.PreloadBundleAssets(bundle.BundleName);
                }
            }
        }

        public void ReleaseJiaYuanAnim()
        {
            for (int i = 0; i < mParent.BundleMap.GetCount(); i++)
            {
                UEBundle bundle = mParent.BundleMap.GetBundleByIndex(i);
                if (IsJiaYuanAnim(bundle))
                {
                    mParent.CompressedAssetMan.UnloadBundle(bundle.BundleName, false);
                }
            }
        }

        private static bool IsJiaYuanAnim(UEBundle bundle)
        {
            string name = bundle.BundleName.ToLower();
            return name.Contains(JIAYUAN_ANIM_MARK) && name.Contains("anim");
        }
    }
}
