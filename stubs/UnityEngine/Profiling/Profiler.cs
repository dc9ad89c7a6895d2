// Stand-in for the Unity engine's Profiler: memory sizes read from the .NET garbage collector.
using System;

namespace UnityEngine.Profiling
{
    public static class Profiler
    {
        public static uint usedHeapSize
        {
            get { return (uint)Math.Min(GC.GetTotalMemory(false), uint.MaxValue); }
        }

        public static uint GetMonoHeapSize()
        {
            return (uint)Math.Min(GC.GetGCMemoryInfo().HeapSizeBytes, uint.MaxValue);
        }

        public static uint GetMonoUsedSize()
        {
            return (uint)Math.Min(GC.GetTotalMemory(false), uint.MaxValue);
        }
    }
}
