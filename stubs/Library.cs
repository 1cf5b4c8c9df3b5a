// Stand-in for the native half of Library. GetCurrentThreadId replaces kernel32's call with libc's
// gettid. The licence client's shutdown has nothing to give back, as its stand-in checks nothing
// out, and the native engine's System, Multithreading and Telemetry subsystems are not rebuilt
// here, so their shutdown calls have nothing to stop.
using System.Runtime.InteropServices;

namespace DalnoRo.Framework
{
    public sealed partial class Library
    {
        /// <summary>
        /// The operating system's id of the calling thread, as Process.Threads lists it.
        /// </summary>
        [DllImport("libc", EntryPoint = "gettid")]
        public static extern uint GetCurrentThreadId();

        private static void FlexNetPublisher_Shutdown()
        {
        }
        private static void Multithreading_Shutdown()
        {
        }
        private static void Telemetry_Shutdown()
        {
        }
        private static void System_Shutdown()
        {
        }
    }
}
