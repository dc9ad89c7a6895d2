/*
 * Caches each clip by its asset name in one static dictionary shared by every call, so later plays
 * of the same name reuse the clip. The clip is added to the target's Animation component under
 * that same name, which the stop and query methods then use. Destroy gives back what the cache
 * holds and empties it.
 */
using System.Collections.Generic;
using UnityEngine;

namespace BelraVex
{
    /// <summary>
    /// Plays animation clip assets, named by asset name, on objects that have no clips of their
    /// own, such as the camera; the loaded clips are kept until Destroy.
    /// </summary>
    public class UEObjectAnimation
    {
        /// <summary>
        /// Each entry holds the one reference that GetAsset(string) took when the clip was first
        /// loaded.
        /// </summary>
        private static Dictionary<string, AnimationClip> msDicClip = new Dictionary<string, AnimationClip>();

        public static bool PlayAnimByPathName(string pathname, GameObject obj, bool loop)
        {
            if (obj == null || string.IsNullOrEmpty(pathname) || BelraVexRoot.ResMgrImp == null)
            {
                return false;
            }
            AnimationClip clip;
            // Only a cache miss loads, so a clip holds one reference however often it plays.
            if (!msDicClip.TryGetValue(pathname, out clip))
            {
                // Null when the asset is missing, its bundle is not loaded yet, or it is not an
                // AnimationClip; nothing is cached then, so a later call tries again.
                clip = BelraVexRoot.ResMgrImp.GetAsset(pathname) as AnimationClip;
                if (clip == null)
                {
                    UELogMan.LogError("load animation error: " + pathname);
                    return false;
                }
                msDicClip.Add(pathname, clip);
            }
            Animation anim = obj.GetComponent<Animation>();
            if (anim == null)
            {
                anim = obj.AddComponent<Animation>();
            }
            // The state is named after the path, so each object gets the clip once and later plays
            // reuse it.
            if (anim[pathname] == null)
            {
                anim.AddClip(clip, pathname);
            }
            // Set on every call, so the same clip can switch between looping and playing once.
            anim[pathname].wrapMode = loop ? WrapMode.Loop : WrapMode.Once;
            return anim.Play(pathname);
        }

        public static void StopAnimByPathName(string pathname, GameObject obj)
        {
            Animation anim = obj == null ? null : obj.GetComponent<Animation>();
            if (anim != null)
            {
                anim.Stop(pathname);
            }
        }

        public static bool IsAnimationPlay(GameObject obj, string pathname)
        {
            Animation anim = obj == null ? null : obj.GetComponent<Animation>();
            return anim != null && anim.IsPlaying(pathname);
        }

        /// <summary>
        /// Gives back every clip loaded.
        /// </summary>
        public static void Destroy()
        {
            if (BelraVexRoot.ResMgrImp != null)
            {
                foreach (KeyValuePair<string, AnimationClip> pair in msDicClip)
                {
                    // Without removeindic this only drops a reference, and the asset stays in the
                    // resource cache.
                    BelraVexRoot.ResMgrImp.ReleaseAsset(pair.Key);
                }
            }
            msDicClip.Clear();
        }
    }
}
