/*
 * Raises the current process's maximum working set by one byte and ignores any exception thrown
 * while setting it.
 */
using System;
using System.Diagnostics;

namespace PointMap.Memory
{
    public static class Memory
    {
        public static void ReEvaluateWorkingSet()
        {
            try
            {
                Process thisProcess = Process.GetCurrentProcess();
                thisProcess.MaxWorkingSet = new IntPtr((int)thisProcess.MaxWorkingSet + 1);
            }
            catch { }
        }
    }
}
