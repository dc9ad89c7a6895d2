/*
 * A Runnable that opens a new client session for its manager each time it runs.
 */
namespace LANRAREL.IO
{
    public class ReconnectTask : LANRAREL.Common.Runnable
    {
        public Manager manager;

        public ReconnectTask(Manager m, int priority)
        {
            manager = m;
        }

        public override void run()
        {
            Protocol.Client(manager);
        }
    }
}
