namespace LANRAREL.Common
{
    /// <summary>
    /// A task that ThreadPool runs.
    /// </summary>
    public abstract class Runnable
    {
        public abstract void run();
    }
}
