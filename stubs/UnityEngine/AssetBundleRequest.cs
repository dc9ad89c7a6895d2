// Stand-in for the Unity engine's AssetBundleRequest: the asset is loaded when the request is made.
namespace UnityEngine
{
    public class AssetBundleRequest : AsyncOperation
    {
        internal AssetBundleRequest(Object asset)
        {
            this.asset = asset;
        }

        public Object asset { get; private set; }
    }
}
