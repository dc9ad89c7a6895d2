/*
 * Plays the action's sound for an actor entity. Looping sounds go through the music channel and
 * are stopped by path on destroy. Other sounds are played once as action sounds at the entity's
 * position and are not stopped here.
 */
namespace BelraVex
{
    public class UESoundCompAction : UEActionBase
    {
        public UESoundCompAction()
            : base(UEActionType.ActionSound)
        { }

        internal override bool BeginAction()
        {
            if (false == base.BeginAction())
            {
                return false;
            }

            UEActorEntity actor = Entity as UEActorEntity;

            UEActionSoundCompData soundData = GetData<UEActionSoundCompData>();
            // Unlike the effect actions, a non-actor entity or missing data makes BeginAction
            // fail.
            if (actor == null || soundData == null)
            {
                return false;
            }

            UEAudioParam param = null;

            if (soundData.Loop)
            {
                param = BelraVexRoot.SoundMan.PlayMusic(soundData.SoundPath);
            }
            else
            {
                param = BelraVexRoot.SoundMan.PlaySoundByType(soundData.SoundPath, UE_SOUND_TYPE.SOUND_ACTION, Entity.Position);
            }
            if (param != null)
            {
                param.Volume = soundData.Volume;
                param.Pitch = soundData.Pitch;
                // Level3D becomes 1 or 0 from Is3DLevel, and all three settings are skipped when
                // no audio param is returned.
                param.Level3D = soundData.Is3DLevel ? 1 : 0;
            }
            Enable = false;
            return true;
        }
        internal override void OnDestroy()
        {
            base.OnDestroy();
            UEActionSoundCompData soundData = GetData<UEActionSoundCompData>();
            if (soundData != null && soundData.Loop && BelraVexRoot.SoundMan != null)
            {
                BelraVexRoot.SoundMan.StopMusic(soundData.SoundPath);
            }
        }
    }
}
