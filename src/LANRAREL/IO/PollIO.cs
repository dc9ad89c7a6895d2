/*
 * Runs a select loop over registered sockets on one pool thread. Objects queued with register are
 * merged into iomap at the start of each Poll. Each object then reports, through its UpdateEvent
 * override, which events it wants, and Socket.Select runs on the resulting read, write and error
 * lists. Every object whose socket was selected receives PollIn, PollOut or PollErr while
 * poll_locker is held. An object reporting POLLCLOSE is removed from iomap if its Close returns
 * true. Init starts the loop with a Task that runs one Poll and then re-adds itself to the thread
 * pool.
 */
using System;
using System.Collections.Generic;
using System.Timers;
using System.Net.Sockets;
using LANRAREL.Common;

namespace LANRAREL.IO
{
    public class PollIO
    {

        protected Socket channel;

        private Object ilock = new Object();

        /// <summary>
        /// Every socket handed to the poller is switched to nonblocking, so PollIn and PollOut
        /// never wait on the poll thread.
        /// </summary>
        internal PollIO(Socket sc)
        {
            channel = sc;
            // nonblocking all the time
            channel.Blocking = false;
        }
        /// <summary>
        /// Stops Init from adding a second polling task; CloseIO clears it again.
        /// </summary>
        public static bool isInitOver = false;

        /// <summary>
        /// The base class asks for no events, so a plain PollIO never reaches Select.
        /// </summary>
        protected virtual uint UpdateEvent()
        {
            return 0;
        }
        internal virtual void PollIn()
        {

        }
        internal virtual void PollOut()
        {

        }
        internal virtual void PollErr()
        {

        }
        /// <summary>
        /// Returning true lets the poller remove the object from iomap after POLLCLOSE.
        /// </summary>
        internal virtual bool Close()
        {
            return true;
        }

        /// <summary>
        /// These three lists are rebuilt on every Poll, and Select trims them down to the ready
        /// sockets.
        /// </summary>
        private static List<Socket> rlist = new List<Socket>();
        private static List<Socket> wlist = new List<Socket>();
        private static List<Socket> elist = new List<Socket>();
        private static Dictionary<Socket, PollIO> iomap = new Dictionary<Socket, PollIO>();
        /// <summary>
        /// Filled by register under ionew_locker, possibly from other threads; Poll merges it into
        /// iomap at the start of each cycle.
        /// </summary>
        private static Dictionary<Socket, PollIO> ionew = new Dictionary<Socket, PollIO>();
        private static HashSet<PollIO> eventset = new HashSet<PollIO>();
        private static HashSet<PollIO> eventsetcopy = new HashSet<PollIO>();

        private static readonly Runnable task = new Task();
        private static Object ionew_locker = new Object();
        private static Object poll_locker = new Object();
        /// <summary>
        /// Holds each channel that asked for an event this cycle, once; it is walked after Select
        /// to dispatch events.
        /// </summary>
        private static HashSet<Socket> channelset = new HashSet<Socket>();

        /// <summary>
        /// Bit flags that are ORed into the mask UpdateEvent returns, e.g. POLLIN with POLLOUT
        /// gives 0x03.
        /// </summary>
        protected class PollEvent
        {
            public const uint POLLIN = (0x01);
            public const uint POLLOUT = (0x02);
            public const uint POLLCLOSE = (0x04);
            public const uint POLLERR = (0x08);
            public PollEvent()
            {

            }
            public static bool CheckEvent(uint mask, uint evt)
            {
                return (mask & evt) != 0;
            }
            public static void AddEvent(ref uint mask, uint evt)
            {
                mask |= evt;
            }
            public static void DelEvent(ref uint mask, uint evt)
            {
                mask &= (~evt);
            }
        }

        /// <summary>
        /// If the same socket is registered twice before the next Poll, only the later object is
        /// kept.
        /// </summary>
        public static PollIO register(PollIO io)
        {
            lock (ionew_locker)
            {
                ionew[io.channel] = io;
                return io;
            }
        }
        /// <summary>
        /// A mask containing POLLCLOSE ends the method at once: the socket joins no list even if
        /// other bits are set. The object leaves iomap only when its Close returns true.
        /// </summary>
        private static void UpdateEvent(PollIO io)
        {
            uint event_mask = io.UpdateEvent();
            // 这里要求UpdateEvent不再修改链表内容
            if (PollEvent.CheckEvent(event_mask, PollEvent.POLLCLOSE))
            {
                if (io.Close())
                {
                    lock (poll_locker)
                    {
                        iomap.Remove(io.channel);
                    }
                }
                return;
            }
            if (PollEvent.CheckEvent(event_mask, PollEvent.POLLIN)) rlist.Add(io.channel);
            if (PollEvent.CheckEvent(event_mask, PollEvent.POLLOUT)) wlist.Add(io.channel);
            if (PollEvent.CheckEvent(event_mask, PollEvent.POLLERR)) elist.Add(io.channel);
            // 去掉重复项
            channelset.Add(io.channel);
        }
        /// <summary>
        /// Called for each channel that asked for an event. After Select the lists hold only ready
        /// sockets, so the Contains checks decide which callbacks run. A channel no longer in iomap
        /// is skipped.
        /// </summary>
        private static void TriggerEvent(Socket channel)
        {
            lock (poll_locker)
            {
                if (iomap.ContainsKey(channel))
                {
                    PollIO io = iomap[channel];
                    // 在处理过程中不要修改 iomap
                    if (rlist.Contains(channel)) io.PollIn();
                    if (wlist.Contains(channel)) io.PollOut();
                    if (elist.Contains(channel)) io.PollErr();
                }
            }
        }

        /// <summary>
        /// The lists are cleared on every call, but the polling task is added only on the first
        /// call after startup or after CloseIO.
        /// </summary>
        public static void Init()
        {
            rlist.Clear();
            wlist.Clear();
            elist.Clear();

            if (!isInitOver)
            {
                ThreadPool.AddThread();
                ThreadPool.AddTask(GetTask());
                isInitOver = true;
            }
        }

        public static void ShutDown()
        {
            lock (poll_locker)
            {
                iomap.Clear();
            }
        }
        /// <summary>
        /// The flag is cleared before the pool shuts down so that a later Init starts a new task;
        /// ShutDown then drops every object from iomap.
        /// </summary>
        public static void CloseIO()
        {
            isInitOver = false;
            LANRAREL.Common.ThreadPool.ShutDown();
            // 关闭所有连接
            ShutDown();
        }

        /// <summary>
        /// A negative timeout becomes 1000. Socket.Select takes microseconds, so the default wait
        /// is 1 ms.
        /// </summary>
        internal static void Poll(int timeout)
        {
            if (timeout < 0) timeout = 1000;
            List<PollIO> ios = new List<PollIO>();
            // 先注册新连接
            lock (poll_locker)
            {
                lock (ionew_locker)
                {
                    foreach (var i in ionew)
                    {
                        iomap[i.Key] = i.Value;
                    }
                    ionew.Clear();
                }
                // 在这里拷贝引用 ， 因为各项列表可能会加入新元素 （POLLIN events）
                foreach (var i in iomap)
                {
                    if (i.Value != null)
                        ios.Add(i.Value);
                }
            }
            // 生成事件选择列表
            //socket event set
            channelset.Clear();
            // UpdateEvent runs without poll_locker, except for the iomap removal on close.
            for (int i = 0; i < ios.Count; i++)
            {
                UpdateEvent(ios[i]);
            }
            // 将对poll_lock的使用时间最小化
            ios.Clear();
            ios = null;
            // 进行选择
            if (rlist.Count > 0 || wlist.Count > 0 || elist.Count > 0)
            {
                // After this call each list keeps only its sockets that became ready within the
                // timeout.
                Socket.Select(rlist, wlist, elist, timeout);
                foreach (Socket s in channelset)
                {
                    TriggerEvent(s);
                }
                rlist.Clear();
                wlist.Clear();
                elist.Clear();
            }
        }

        //@main poll线程循环任务
        public static Runnable GetTask()
        {
            return task;
        }

        /// <summary>
        /// Each run does one Poll with a 1000 µs timeout, updates the watchdog and then queues
        /// itself on the thread pool again.
        /// </summary>
        private class Task : Runnable
        {
            public override void run()
            {
                PollIO.Poll(1000);
                WatchDog.Update(true);
                // 反复执行
                ThreadPool.AddTask(this);
            }

        }
    }
}
