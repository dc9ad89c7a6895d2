/*
 * Keeps the sound state as UEAudioParam records for other code to read. It holds looping music by
 * path, one background track among them, and the one-shot sounds asked for since the last Update.
 * Update clears the one-shot list, so each sound is visible for a single frame. Mute blocks new
 * music and sounds and drops pending one-shots, but keeps music already registered.
 */
using System.Collections.Generic;
using UnityEngine;

namespace BelraVex
{
    /// <summary>
    /// The sound module: looping music by file, the background music with its cross-fade times,
    /// and one-shot sounds, which last one update. Nothing plays while muted.
    /// </summary>
    public class UEAudioMan
    {
        /// <summary>
        /// One record per path; playing a path again returns the same record.
        /// </summary>
        private Dictionary<string, UEAudioParam> mDicMusic = new Dictionary<string, UEAudioParam>();
        private List<UEAudioParam> mLstSound = new List<UEAudioParam>();

        private bool mMute;
        private UEAudioParam mBackGround;
        /// <summary>
        /// Taken from the latest PlayBackGroundSound call, and stored even when the track does not
        /// change.
        /// </summary>
        private float mFadeInTime;
        private float mFadeOutTime;

        public UEAudioMan()
        {
        }

        public void Mute(bool mute)
        {
            mMute = mute;
            if (mute)
            {
                mLstSound.Clear();
            }
        }

        public UEAudioParam PlayMusic(string path)
        {
            if (mMute || string.IsNullOrEmpty(path))
            {
                return null;
            }
            UEAudioParam param;
            if (!mDicMusic.TryGetValue(path, out param))
            {
                param = new UEAudioParam(path);
                param.Loop = true;
                mDicMusic.Add(path, param);
            }
            return param;
        }

        public void StopMusic(string path)
        {
            if (path != null)
            {
                mDicMusic.Remove(path);
            }
            // Stopping the background track's path also clears the background.
            if (mBackGround != null && mBackGround.Path == path)
            {
                mBackGround = null;
            }
        }

        public UEAudioParam PlaySoundByType(string path, UE_SOUND_TYPE type, Vector3 pos)
        {
            if (mMute || string.IsNullOrEmpty(path))
            {
                return null;
            }
            UEAudioParam param = new UEAudioParam(path);
            param.SoundType = type;
            param.Position = pos;
            mLstSound.Add(param);
            return param;
        }

        /// <summary>
        /// Changes the background music, fading the old one out and the new one in.
        /// </summary>
        public void PlayBackGroundSound(string path, float fadein = 0.0f, float fadeout = 0.0f)
        {
            mFadeInTime = fadein;
            mFadeOutTime = fadeout;
            // Same path again: only the fade times change.
            if (mBackGround != null && mBackGround.Path == path)
            {
                return;
            }
            if (mBackGround != null)
            {
                mDicMusic.Remove(mBackGround.Path);
            }
            // While muted or for an empty path the background becomes null, after the old track
            // was already removed.
            mBackGround = PlayMusic(path);
        }

        public void Update()
        {
            // Called once per frame; one-shot sounds added before this are dropped here.
            mLstSound.Clear();
        }

        public void Destroy()
        {
            mDicMusic.Clear();
            mLstSound.Clear();
            mBackGround = null;
        }
    }
}
