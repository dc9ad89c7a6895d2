/*
 * Requests every name in TextureArray from the resource manager and, as each callback arrives,
 * puts the texture on the child renderer at the same index. A counter of callbacks decides
 * completion; when it reaches the array length, IsLoaded runs once and is cleared. OnDestroy drops
 * IsLoaded and releases each name together with its callback.
 */
using System;
using UnityEngine;

namespace BelraVex
{
    /// <summary>
    /// Sits on a model prefab whose textures load apart from it: loads the textures named in
    /// TextureArray into the renderers' main texture, in order, and tells IsLoaded when all are in.
    /// </summary>
    public class UETextureConfig : MonoBehaviour
    {
        public string[] TextureArray;

        private int mLoadedCount;

        public Action IsLoaded;

        public bool IsAllLoaded()
        {
            return TextureArray == null || mLoadedCount >= TextureArray.Length;
        }

        public void StartLoad(LOAD_ASYNC async)
        {
            mLoadedCount = 0;
            // With nothing to load, IsLoaded runs at once.
            if (TextureArray == null || TextureArray.Length == 0)
            {
                OnAllLoaded();
                return;
            }
            for (int i = 0; i < TextureArray.Length; i++)
            {
                BelraVexRoot.ResMgrImp.GetAsset(TextureArray[i], OnLoadTexture, LOADPRIORITY.NORMAL, ASSET_STAY_TYPE.USE_LIFE, async);
            }
        }

        private void OnLoadTexture(string name, object obj)
        {
            Texture tex = obj as Texture;
            // IndexOf finds the first match, so with names a,b,a every callback for a targets
            // renderer 0 and renderer 2 gets none. Inactive children count in the renderer order.
            int index = Array.IndexOf(TextureArray, name);
            Renderer[] renderers = GetComponentsInChildren<Renderer>(true);
            if (tex != null && index >= 0 && index < renderers.Length && renderers[index].sharedMaterial != null)
            {
                renderers[index].sharedMaterial.mainTexture = tex;
            }
            // The count rises even when the texture was not applied, so a failed load still lets
            // completion fire.
            mLoadedCount++;
            if (IsAllLoaded())
            {
                OnAllLoaded();
            }
        }

        private void OnAllLoaded()
        {
            if (IsLoaded != null)
            {
                // IsLoaded is cleared before the call, so it never runs twice for one load.
                Action callback = IsLoaded;
                IsLoaded = null;
                callback();
            }
        }

        public void OnDestroy()
        {
            IsLoaded = null;
            if (TextureArray == null || BelraVexRoot.ResMgrImp == null)
            {
                return;
            }
            for (int i = 0; i < TextureArray.Length; i++)
            {
                BelraVexRoot.ResMgrImp.ReleaseAssetCallback(TextureArray[i], OnLoadTexture);
                BelraVexRoot.ResMgrImp.ReleaseAsset(TextureArray[i]);
            }
        }
    }
}
