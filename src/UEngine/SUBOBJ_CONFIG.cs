/*
 * Data record extending DATA_BASE for a sub-object: action names, a disappear delay in
 * milliseconds, speeds and distances for its movement, and radii and direction for circling.
 */
namespace UEngine
{
    public class SUBOBJ_CONFIG : DATA_BASE
    {
        public int imitate_type;
        public string initActName;
        public string disappearActName;
        /// <summary>
        /// Unlike back_delay, a float, this delay is an int in milliseconds.
        /// </summary>
        public int disappearTimeInMillisec;
        public int disappear_node;
        public int move_type;
        public int move_perform_type;
        public int behavier_when_stop;
        public float back_delay;
        public float acceleration;
        public float min_speed;
        public float max_speed;
        public float stop_distance;
        public float circle_init_radius;
        public float circle_radius_inc_speed;
        public float circlr_min_radius;
        public float circle_max_radius;
        public bool circle_clockwise;
    }
}
