/*
 * A thread-pool job that processes one decoded protocol for one session. Dispatch records when the
 * job was created. run stores the wait before it started in the protocol's time_wait and calls
 * Process. On a ProtocolException it logs the error and asks the manager to close the session.
 */
using System;

using LANRAREL.Common;

namespace LANRAREL.IO
{
	public sealed class Task : Runnable
	{
        private Manager manager;
        private Session session;
        private Protocol protocol;
        private long time_start;
        private Task(Manager _manager, Session _session, Protocol _protocol)
        {
            manager = _manager;
            session = _session;
            protocol = _protocol;
            time_start = WatchDog.GetTime();
        }
        public override void run()
        {
            try
            {
                // The delay between Dispatch and the start of run, in the units of
                // WatchDog.GetTime.
                this.protocol.time_wait = WatchDog.GetTime() - this.time_start;
                protocol.Process(manager, session);
                if (Session.need_wakeup)
                    Session.need_wakeup = false;
            }
            catch (ProtocolException e)
            {
                BelraVex.UELogMan.LogError("TaskRun Exception!", BelraVex.LoggerFile.LF_DEFAULT);
                BelraVex.UELogMan.LogError(e.StackTrace, BelraVex.LoggerFile.LF_DEFAULT);
                BelraVex.UELogMan.LogError(e.Message, BelraVex.LoggerFile.LF_DEFAULT);
                manager.CloseSession(session);
            }
        }

        internal static void Dispatch(Manager manager, Session session, Protocol protocol)
        {
            Task task = new Task(manager, session, protocol);
            ThreadPool.AddTask(task);
        }
	}
}
