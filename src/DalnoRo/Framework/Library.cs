/*
 * Shuts down framework services in a fixed order: the thread affinity manager first, then the
 * native FlexNetPublisher, Multithreading, Telemetry and System routines.
 */
using DalnoRo.Framework.Utils;

namespace DalnoRo.Framework
{
    public sealed partial class Library
    {
        public static void Shutdown()
        {
            ThreadAffinityManager.Instance.Shutdown();

            FlexNetPublisher_Shutdown();
            Multithreading_Shutdown();
            Telemetry_Shutdown();
            System_Shutdown();
        }
    }
}
