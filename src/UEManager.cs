/// <summary>
/// Base of the world's object managers. The world keeps one manager per MAN_TYPE slot, ticks it
/// and routes ray and brush traces to it.
/// </summary>
public class UEManager
{
    public static class MAN_TYPE
    {
        public const int PLAYER_MAN = 0;
        public const int NPC_MAN = 1;
        public const int SUBOBJ_MAN = 2;
        public const int MATTER_MAN = 3;
        public const int WEDDING_CAR_MAN = 4;
        public const int HOMELANDOBJ_MAN = 5;
        public const int FURNITURE_MAN = 6;
        public const int MAID_MAN = 7;
        public const int COUNT = 8;

        public static uint GetTypeMask(int type)
        {
            return 1u << type;
        }
    }

    protected UEWorld mWorld;
    protected UEDefines.GAME_MANAGER idManger;
    protected UnityEngine.GameObject ManObj;

    public UEManager(UEWorld world)
    {
        mWorld = world;
    }

    public UEWorld masterWorld
    {
        get { return mWorld; }
    }

    public virtual bool OnEnterWorld(UEWorld world)
    {
        mWorld = world;
        return true;
    }

    public virtual bool OnLeaveWorld()
    {
        return true;
    }

    public virtual void Tick(uint deltime)
    {
    }

    public virtual bool RayTrace(BelraVex.UERayTrace traceInfo)
    {
        return false;
    }

    public virtual bool BrushTrace(BelraVex.BrushTraceInfo traceInfo)
    {
        return false;
    }
}
