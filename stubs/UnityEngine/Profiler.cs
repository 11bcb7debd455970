// Stand-in for the engine's profiler memory queries (UnityEngine.Profiling.Profiler): figures taken from
// the .NET garbage collector; an object's size is estimated only for textures (4 bytes a pixel).
using System;

namespace UnityEngine.Profiling
{
    public static class Profiler
    {
        public static long GetRuntimeMemorySizeLong(UnityEngine.Object o)
        {
            Texture2D tex = o as Texture2D;
            if (tex == null)
                return 0;
            return (long)tex.width * tex.height * 4;
        }

        public static long GetMonoHeapSizeLong()
        {
            // The GC reports 0 until its first collection: never less than what is in use.
            return Math.Max(GC.GetGCMemoryInfo().HeapSizeBytes, GC.GetTotalMemory(false));
        }

        public static long GetMonoUsedSizeLong()
        {
            return GC.GetTotalMemory(false);
        }

        public static long GetTotalAllocatedMemoryLong()
        {
            return GC.GetTotalMemory(false);
        }

        public static long GetTotalReservedMemoryLong()
        {
            return Math.Max(GC.GetGCMemoryInfo().TotalCommittedBytes, GC.GetTotalMemory(false));
        }

        public static long GetTotalUnusedReservedMemoryLong()
        {
            return Math.Max(0, GetTotalReservedMemoryLong() - GetTotalAllocatedMemoryLong());
        }
    }
}
