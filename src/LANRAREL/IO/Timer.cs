/*
 * An empty class with only a parameterless constructor; it holds no state.
 */
namespace LANRAREL.IO
{
    public class Timer
    {
        public Timer()
        {
        }
    }
}
