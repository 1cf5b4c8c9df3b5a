/*
 * Wraps a native CPU topology handle and uses native calls to expose the system and process core
 * counts and each core's affinity mask. Disposing frees and then destroys the native data and
 * clears the pointer.
 */
using System;

namespace DalnoRo.Framework.Utils
{
    public sealed partial class CpuTopology : IDisposable
    {
        private unsafe CpuTopologyHandle* m_CpuTopology;

        private unsafe void Release()
        {
            CpuTopology_FreeCpuTopology(this.m_CpuTopology);
            CpuTopology_DestroyCpuTopology(this.m_CpuTopology);
            this.m_CpuTopology = null;
        }

        public unsafe int NumberOfProcessCores()
        {
            return ((int) CpuTopology_NumberOfProcessCores(this.m_CpuTopology));
        }
        public unsafe int NumberOfSystemCores()
        {
            return ((int) CpuTopology_NumberOfSystemCores(this.m_CpuTopology));
        }
        public unsafe long CoreAffinityMask(int p_coreIndex)
        {
            // The index is passed as uint; ThreadAffinityManager passes indices from 0 up to
            // NumberOfSystemCores() − 1.
            return CpuTopology_CoreAffinityMask(this.m_CpuTopology, (uint)p_coreIndex);
        }

        protected void Dispose(bool p_Disposing)
        {
            if (p_Disposing)
            {
                this.Release();
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
