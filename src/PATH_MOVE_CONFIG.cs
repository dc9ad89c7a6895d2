/// <summary>
/// Config data for path moves: a list of check points, each with a move environment, model, map and
/// path id.
/// </summary>
public class PATH_MOVE_CONFIG : DATA_BASE
{
    public CHECK_POINT[] check_points;

    public class CHECK_POINT
    {
        public int move_env;
        public uint path_move_model;
        public int model_use_type;
        public int mapid;
        public uint path_id;
    }
}
