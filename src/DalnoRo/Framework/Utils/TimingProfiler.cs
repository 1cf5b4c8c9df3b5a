/*
 * Exposes one eagerly created instance through Instance, and its private constructor stops other
 * code from creating more.
 */
namespace DalnoRo.Framework.Utils
{
    public sealed class TimingProfiler
    {
        private TimingProfiler()
        {

        }

        private static TimingProfiler m_Instance = new TimingProfiler();
        public static TimingProfiler Instance
        {
            get { return m_Instance; }
        }
    }
}
