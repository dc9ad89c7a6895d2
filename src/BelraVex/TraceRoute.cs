/*
 * Finds the route to a host by sending ICMP echoes with rising TTL and recording each hop as a
 * TracertInfo in one static list shared by all instances. GetTraceRoute does this synchronously,
 * one recursive call per hop. Tracert does it asynchronously: each PingCompleted callback records
 * the hop through ProcessNode and sends the next ping with TTL one higher, until the destination
 * answers or MAX_TRY entries exist. IsDone signals the end, and Release disposes the ping and
 * clears the shared list, so starting any trace wipes earlier results.
 */
using UnityEngine;
using System.Net;
using System.Net.NetworkInformation;
using System.Text;
using System.Collections.Generic;

namespace BelraVex
{
    public class TraceRoute
    {
        public TraceRoute ()
        {
        }

        /// <summary>
        /// Set true by Release, by a Success hop, by a missing reply, or when the entry limit is
        /// hit.
        /// </summary>
        public bool IsDone
        {
            set
            {
                mIsDone = value;
            }
            get
            {
                return mIsDone;
            }
        }

        /// <summary>
        /// Returns the live shared list. Async callbacks add to it under a lock on the list itself.
        /// </summary>
        public static List<TracertInfo> LstTracert
        {
            get
            {
                return mLstInfo;
            }
        }

        #region sync
        /// <summary>
        /// Clears the shared list and starts at TTL 1.
        /// </summary>
        public static List<TracertInfo> GetTraceRoute (string hostNameOrAddress)
        {
            mLstInfo.Clear ();
            return GetTraceRoute (hostNameOrAddress, 1);
        }
        #endregion

        #region private static method

        /// <summary>
        /// Success adds an entry and stops. TtlExpired or TimedOut adds one and recurses with ttl+1
        /// unless MAX_TRY entries already exist. Other statuses stop with no entry. Example: TTL
        /// 1–3 expire, TTL 4 succeeds, giving four entries.
        /// </summary>
        private static List<TracertInfo> GetTraceRoute (string hostNameOrAddress, int ttl)
        {
            Ping pingSender = new Ping ();
            PingOptions pingOptions = new PingOptions (ttl, true);

            byte[] buffer = Encoding.ASCII.GetBytes (Data);
            PingReply reply = null;
            // Blocks the caller for up to MAX_TIMEOUT_TIME ms on each hop.
            reply = pingSender.Send (hostNameOrAddress, MAX_TIMEOUT_TIME, buffer, pingOptions);

            List<IPAddress> lstReply = new List<IPAddress> ();

            if (reply.Status == IPStatus.Success) {				
                TracertInfo tracertInfo = new TracertInfo ();
                tracertInfo.IP = reply.Address;
                tracertInfo.IPState = IPStatus.Success;
                tracertInfo.RoundTripTime = reply.RoundtripTime;
                int step = mLstInfo.Count;
                UELogMan.LogMsg ("tracertnode: 第" + mLstInfo.Count + " 点 ip: " + tracertInfo.IP + " stat: " + tracertInfo.IPState + " roundtriptime: " + reply.RoundtripTime + " 是否到目的地：" + true);
                mLstInfo.Add (tracertInfo); 
            }
            else if (reply.Status == IPStatus.TtlExpired || reply.Status == IPStatus.TimedOut) {
				
                if (mLstInfo.Count >= MAX_TRY) {
                    return mLstInfo;
                }
                TracertInfo tracertInfo = new TracertInfo ();
                tracertInfo.IP = reply.Address;
                tracertInfo.IPState = reply.Status;
                tracertInfo.RoundTripTime = reply.RoundtripTime;

                int step = mLstInfo.Count;
                UELogMan.LogMsg ("tracertnode: 第" + mLstInfo.Count + " 点 ip: " + tracertInfo.IP + " stat: " + tracertInfo.IPState + " roundtriptime: " + reply.RoundtripTime + " 是否到目的地：" + false);
                mLstInfo.Add (tracertInfo);

                GetTraceRoute (hostNameOrAddress, ttl + 1);
            }
            return mLstInfo;
        }

        #endregion
        #region method  
        /// <summary>
        /// Disposes the pending ping and marks the trace finished before clearing results.
        /// </summary>
        public void Release ()
        {
            if (null != mPing) {
                mPing.Dispose ();
                mPing = null;
            }
            mIsDone = true;
            mLstInfo.Clear ();
        }

        /// <summary>
        /// Calls Release first so the previous ping is disposed and old hops are cleared. The
        /// handler is attached before sending. Exceptions from starting the send are logged, not
        /// thrown.
        /// </summary>
        public void Tracert (string hostNameOrAddress, int ttl = 1)
        {
            Release (); 
            mIsDone = false;
            mPing = new Ping (); 
            mPing.PingCompleted += OnPingCompleted;
            mOptions = new PingOptions (ttl, true);
            mHostName = hostNameOrAddress;
            try {							
                mPing.SendAsync (mHostName, MAX_TIMEOUT_TIME, Encoding.ASCII.GetBytes (Data), mOptions, null);
            } catch (System.Exception e) {				
                UELogMan.LogException (e);
            }
        }
        #endregion

        #region callback
        /// <summary>
        /// A missing reply records a single entry with status -1 and ends the trace. Otherwise the
        /// hop is recorded, and if the trace is not finished the next ping goes out under a lock on
        /// this instance.
        /// </summary>
        private void OnPingCompleted (object sender, PingCompletedEventArgs e)
        {
            if (null == e.Reply) {
                ProcessNode (null, (IPStatus)(-1), 0, e.Cancelled, e.Error);
                mIsDone = true;
                return;
            }
            ProcessNode (e.Reply.Address, e.Reply.Status, e.Reply.RoundtripTime, e.Cancelled, e.Error);
            if (!mIsDone) {
                lock (this) {
                    if (null == mPing) {
                        // Status -1 skips ProcessNode's re-ping.
                        ProcessNode (e.Reply.Address, (IPStatus)(-1));
                        return;
                    }
                    // Setting mIsDone stops the chain after MAX_TRY entries and keeps the list.
                    if (mLstInfo.Count >= MAX_TRY) {
                        mPing.Dispose ();
                        mPing = null;
                        mIsDone = true;
                        return;
                    }
                    // The same PingOptions object is reused, with its Ttl raised in place.
                    mOptions.Ttl += 1;                         
                    mPing.SendAsync (mHostName, MAX_TIMEOUT_TIME, Encoding.ASCII.GetBytes (Data), mOptions, null);
                }
            }
        }

        /// <summary>
        /// For the 11013 code or Success, re-pings the replying address directly so the stored time
        /// is that node's own; a failed direct ping also sets the status. A PingException leaves the
        /// original values in place.
        /// </summary>
        protected void ProcessNode (IPAddress address, IPStatus status, long roundTripTime = 0, bool cancel = false, System.Exception error = null)
        {
            // The re-ping carries no TTL options, so it goes straight to the hop's address.
            if (status == IPStatus.TtlExpired || status == IPStatus.Success) {
                Ping pingSender = new Ping ();					
                try {
                    PingReply reply = pingSender.Send (address, MAX_TIMEOUT_TIME);
                    roundTripTime = reply.RoundtripTime;
                    if (reply.Status != IPStatus.Success) {
                        status = reply.Status;
                    }
                } catch (PingException) {
					
                } finally {
                    pingSender.Dispose ();
                }				
            }
            TracertInfo tracertInfo = new TracertInfo ();
            tracertInfo.IP = address;
            tracertInfo.IPState = status;
            tracertInfo.RoundTripTime = roundTripTime;
            tracertInfo.Cancel = cancel;
            tracertInfo.Error = error;
            // The entry is built but dropped once the trace is finished, so late callbacks add
            // nothing.
            if (mIsDone) {
                return;
            }
            // Done is set before the append, so the Success hop is still stored.
            mIsDone = (status == IPStatus.Success);
            lock (mLstInfo) {
                int step = mLstInfo.Count;
                UELogMan.LogMsg ("tracertnode: 第" + mLstInfo.Count + " 点 ip: " + address + " stat: " + status + " roundtriptime: " + roundTripTime + " 是否到目的地：" + mIsDone + " 是否取消：" + cancel + " 是否错误：" + error);
                mLstInfo.Add (tracertInfo);
            }
        }
        #endregion

        /// <summary>
        /// Sent as ASCII bytes as the echo payload.
        /// </summary>
        private const string Data = "trypingaddress";
        /// <summary>
        /// Cap on stored hops for both the sync and async paths.
        /// </summary>
        private const int MAX_TRY = 5;
        /// <summary>
        /// Per-ping timeout in milliseconds.
        /// </summary>
        private const int MAX_TIMEOUT_TIME = 5000;

        private Ping mPing;
        private PingOptions mOptions;
        private bool mIsDone;
        private string mHostName;
        private static List<TracertInfo> mLstInfo = new List<TracertInfo> ();
    }
	
}
