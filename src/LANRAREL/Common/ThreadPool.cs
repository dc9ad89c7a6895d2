/*
 * A static pool. AddThread starts a background worker bound to the current generation, and AddTask
 * queues a task and wakes one waiting worker. Each worker takes tasks from the shared queue under
 * one lock and runs them outside it, logging any exception. ShutDown bumps the generation, so each
 * worker exits once it next checks; later AddThread calls start workers of the new generation.
 */
using System;
using System.Collections.Generic;
using System.Threading;

namespace LANRAREL.Common
{
    /// <summary>
    /// Worker threads that run queued tasks in order. ShutDown stops the workers and drops the
    /// queue; a task that a stopped worker queues afterwards is dropped too.
    /// </summary>
    public static class ThreadPool
    {
        private static readonly object mLocker = new object();
        private static readonly Queue<Runnable> mTasks = new Queue<Runnable>();
        private static int mGeneration = 1;

        // The generation of the worker running on this thread, 0 on other threads.
        [ThreadStatic]
        private static int mWorkerGeneration;

        public static void AddThread()
        {
            lock (mLocker)
            {
                // Captured under the lock, so the worker is bound to the generation current at its
                // start.
                int generation = mGeneration;
                Thread thread = new Thread(delegate() { Work(generation); });
                thread.IsBackground = true;
                thread.Name = "LANRAREL.ThreadPool";
                thread.Start();
            }
        }

        public static void AddTask(Runnable task)
        {
            lock (mLocker)
            {
                // Non-worker threads (generation 0) and current workers may queue; a worker from
                // an older generation may not.
                if (mWorkerGeneration != 0 && mWorkerGeneration != mGeneration)
                    return;
                mTasks.Enqueue(task);
                Monitor.Pulse(mLocker);
            }
        }

        public static void ShutDown()
        {
            lock (mLocker)
            {
                mGeneration++;
                mTasks.Clear();
                Monitor.PulseAll(mLocker);
            }
        }

        private static void Work(int generation)
        {
            mWorkerGeneration = generation;
            while (true)
            {
                Runnable task;
                lock (mLocker)
                {
                    // Rechecks after each wake, since another worker may already have taken the
                    // task.
                    while (generation == mGeneration && mTasks.Count == 0)
                        Monitor.Wait(mLocker);
                    if (generation != mGeneration)
                        return;
                    task = mTasks.Dequeue();
                }
                try
                {
                    // Runs outside the lock so that other workers can dequeue meanwhile; a task
                    // that is running during ShutDown finishes before its worker exits.
                    task.run();
                }
                catch (Exception e)
                {
                    BelraVex.UELogMan.LogError(e.ToString(), BelraVex.LoggerFile.LF_DEFAULT);
                }
            }
        }
    }
}
