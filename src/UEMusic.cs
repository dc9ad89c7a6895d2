/*
 * Plays a configured background track over the current instance's default music. It reverts to the
 * default once the track's EndTime has passed in real time or StopMusic is called. PlayMusic and
 * Tick share PlayingMusic, mBeginTime and mLastTime, and Clear resets them.
 */
using UnityEngine;

public class UEMusic
{
    protected float mBeginTime;
    protected float mLastTime;

    public UEBackGroundMusicConf PlayingMusic
    {
        get; set; 
    }

    public void Clear()
    {
        mLastTime = 0;
        PlayingMusic = null;
    }

    public bool PlayMusic(MUSIC_DEF def)
    {
        UEBackGroundMusic backMusicConf = UEXmlConfigMan.GetInstance().GetConfig<UEBackGroundMusic>(UEXmlConfigMan.ConfigType.BackGroundMusic);
        if (backMusicConf == null)
            return false;

        UEBackGroundMusicConf music = backMusicConf.GetInstanceInfo((int)def);
        // Asking for the track already playing returns false and does not restart it.
        if (music == null || music == PlayingMusic)
            return false;

        UEWorld world = UEGlobal.GetCurWorld();
        if (world == null)
            return false;
        PlayingMusic = music;
        mBeginTime = Time.realtimeSinceStartup;
        // An EndTime of 0 or less disables the automatic revert in Tick; for example, EndTime 30
        // started at 100 s reverts on the first Tick at 130 s or later.
        mLastTime = PlayingMusic.EndTime;
        world.PlayBackMusic(PlayingMusic.Path, PlayingMusic.TransSecond);
        return true;
    }

    public void StopMusic(MUSIC_DEF def = MUSIC_DEF.NONE)
    {
        if (PlayingMusic == null) return;
        if (def != MUSIC_DEF.NONE && PlayingMusic.InstID != (int)def)
            return;
        // PlayDefaultMusic must run before Clear, because it uses PlayingMusic.TransSecond for the
        // transition; after Clear it would use 0.
        PlayDefaultMusic();
        Clear();
    }

    public void PlayDefaultMusic()
    {
        UEWorld world = UEGlobal.GetCurWorld();
        if (world == null)
            return;

        UEInstance instConf = UEGlobal.GetInsanceConf();
        InstanceInfo ins = instConf.GetInstanceInfo(world.InstanceID);
        if (ins != null)
        {
            float transsecond = PlayingMusic == null ? 0 : PlayingMusic.TransSecond;
            world.PlayBackMusic(ins.BackMusic, transsecond);
        }

    }

    public void Tick(uint deltime)
    {
        if (PlayingMusic == null || mLastTime <= 0)
            return;
        float tim = Time.realtimeSinceStartup - mBeginTime;
        if (tim >= mLastTime)
        {
            PlayDefaultMusic();
            Clear();
        }
    }
}
