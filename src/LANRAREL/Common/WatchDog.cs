using System;
using System.Collections.Generic;

namespace LANRAREL.Common
{
    /// <summary>
    /// A stopwatch in seconds, and the clock that calls each attached Observer's Update once a
    /// second from the poll loop.
    /// </summary>
    public class WatchDog
    {
        public abstract class Observer
        {
            public virtual void Update()
            {
            }
        }

        private static readonly int NOTIFY_INTERVAL_MS = 1000;
        private static readonly object mLocker = new object();
        private static readonly List<Observer> mObservers = new List<Observer>();
        private static long mLastNotify;

        private long mStart;

        public WatchDog()
        {
            Reset();
        }

        public void Reset()
        {
            mStart = GetTime();
        }

        /// <summary>
        /// Whole seconds since the last Reset.
        /// </summary>
        public long Elapse()
        {
            return (GetTime() - mStart) / 1000;
        }

        /// <summary>
        /// Milliseconds of a monotonic clock.
        /// </summary>
        public static long GetTime()
        {
            return Environment.TickCount64;
        }

        public static void Attach(Observer observer)
        {
            lock (mLocker)
            {
                if (!mObservers.Contains(observer))
                    mObservers.Add(observer);
            }
        }

        /// <summary>
        /// Called on every poll pass; the observers are told at most once a second, and only when
        /// notify is true.
        /// </summary>
        public static void Update(bool notify)
        {
            Observer[] observers;
            lock (mLocker)
            {
                long now = GetTime();
                if (!notify || now - mLastNotify < NOTIFY_INTERVAL_MS)
                    return;
                mLastNotify = now;
                observers = mObservers.ToArray();
            }
            foreach (Observer observer in observers)
            {
                try
                {
                    observer.Update();
                }
                catch (Exception e)
                {
                    BelraVex.UELogMan.LogError(e.ToString(), BelraVex.LoggerFile.LF_DEFAULT);
                }
            }
        }
    }
}
