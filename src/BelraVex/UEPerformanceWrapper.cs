/*
 * Collects load times per resource name in three categories and writes them to the log with an
 * average for each name. UEPerformance is a lazily created singleton whose constructor registers
 * one UEPerformanceWrapper for each category. The Add methods append samples, and WriteAllLog
 * prints them.
 */
using System.Collections.Generic;
using UnityEngine;

namespace BelraVex
{
    public class UEPerformanceWrapper
    {
        protected UEPerformance _Perf;
        protected int _PerfIdx;

        public UEPerformanceWrapper(UEPerformance perf, int index)
        {
            _Perf           = perf;
            _PerfIdx        = index;
        }
        /// <summary>
        /// Created on the first sample; until then it is null and WriteLog returns without logging.
        /// </summary>
        public Dictionary<string, List<ResDebugData>> DicInfo { get; set; }
        /// <summary>
        /// Each call appends a separate sample, so repeated loads of one name are all kept; empty
        /// names are ignored.
        /// </summary>
        public void AddLoadTime(string name, float time)
        {
            if (string.IsNullOrEmpty(name))
            {
                return;
            }
            if (null == DicInfo)
            {
                DicInfo = new Dictionary<string, List<ResDebugData>>();
            }
            var list = null as List<ResDebugData>;
            DicInfo.TryGetValue(name, out list);
            if (null == list)
            {
                list = new List<ResDebugData>();
                var data = new ResDebugData();
                data.Time = time;
                list.Add(data);
                DicInfo.Add(name, list);
            }
            else
            {
                var data = new ResDebugData();
                data.Time = time;
                DicInfo[name].Add(data);
            }
        }
        public void WriteLog()
        {
            if (null == DicInfo)
            {
                return;
            }
            var enumerater = DicInfo.GetEnumerator();
            while(enumerater.MoveNext())
            {
                var total = 0f;
                foreach(var data in enumerater.Current.Value)
                {
                    total += data.Time;
                    UELogMan.LogMsg(enumerater.Current.Key + ":" + data.Time);
                }
                // The average divides by the list size, which is at least one because a list is
                // only created together with its first sample. For example, samples 0.2 and 0.4
                // log count 2 and time 0.3.
                UELogMan.LogMsg("range: " + enumerater.Current.Key + " count:" + enumerater.Current.Value.Count + " time: " + total / enumerater.Current.Value.Count);
            }
        }
    }

    public class UEPerformance
    {
        private static UEPerformance mPerform = null;
        private Dictionary<PERF_TYPE, UEPerformanceWrapper> mDicPerformance = new Dictionary<PERF_TYPE, UEPerformanceWrapper>();
        public UEPerformance()
        {
            mDicPerformance.Add(PERF_TYPE.PERF_RD_ESWORLD, new UEPerformanceWrapper(this, 3));
            mDicPerformance.Add(PERF_TYPE.PERF_ELSET_PLAYER, new UEPerformanceWrapper(this, 81));
            mDicPerformance.Add(PERF_TYPE.PERF_NPCT_MODEL, new UEPerformanceWrapper(this, 94));
        }
        /// <summary>
        /// Creates the instance on the first call and returns that same instance afterwards.
        /// </summary>
        public static UEPerformance GetInstance()
        {
            if (null == mPerform)
            {
                mPerform = new UEPerformance();
            }
            return mPerform;
        }

        /// <summary>
        /// The categories are only registered in the constructor, so after this clear the Add
        /// methods' dictionary lookups throw KeyNotFoundException.
        /// </summary>
        public void Release()
        {
            mDicPerformance.Clear();
        }
        public void WriteAllLog()
        {
            var enumerator = mDicPerformance.GetEnumerator();
            while(enumerator.MoveNext())
            {
                enumerator.Current.Value.WriteLog();
            }
        }
        public void AddLoadWorldTime(string name, float time)
        {
            mDicPerformance[PERF_TYPE.PERF_RD_ESWORLD].AddLoadTime(name, time);
        }
        public void AddLoadNpcTime(string name, float time)
        {
            mDicPerformance[PERF_TYPE.PERF_ELSET_PLAYER].AddLoadTime(name, time);
        }
        public void AddLoadPlayerTime(string name, float time)
        {
            mDicPerformance[PERF_TYPE.PERF_NPCT_MODEL].AddLoadTime(name, time);
        }
    }
}
