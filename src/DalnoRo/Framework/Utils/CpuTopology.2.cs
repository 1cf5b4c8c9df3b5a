using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;

namespace DalnoRo.Framework.Utils
{
    /// <summary>
    /// The CPU topology of this system, read from /sys/devices/system/cpu: a physical core is one
    /// distinct thread_siblings mask of logical CPUs, and the cores are kept in order of their
    /// lowest CPU.
    /// </summary>
    public sealed partial class CpuTopology
    {
        public unsafe CpuTopology()
        {
            this.m_CpuTopology = CpuTopology_CreateCpuTopology();
        }

        private unsafe struct CpuTopologyHandle
        {
            public uint NumberOfSystemCores;
            public uint NumberOfProcessCores;
            public long* CoreAffinityMasks;
        }

        /// <summary>
        /// Where nothing can be read, the topology has 0 cores.
        /// </summary>
        private static unsafe CpuTopologyHandle* CpuTopology_CreateCpuTopology()
        {
            List<long> coreMasks = new List<long>();
            // A long mask holds 64 logical CPUs. Walking them upwards meets each core first at its
            // lowest CPU.
            for (int cpu = 0; cpu < 64; ++cpu)
            {
                string path = "/sys/devices/system/cpu/cpu" + cpu + "/topology/thread_siblings";
                if (!File.Exists(path))
                    continue;
                // Longer masks are written in groups of 8 hexadecimal digits with commas between.
                string hex = File.ReadAllText(path).Trim().Replace(",", "");
                long mask = (long)ulong.Parse(hex.Substring(System.Math.Max(0, hex.Length - 16)), NumberStyles.HexNumber);
                if (!coreMasks.Contains(mask))
                    coreMasks.Add(mask);
            }

            long processMask = (long)Process.GetCurrentProcess().ProcessorAffinity;
            CpuTopologyHandle* handle = (CpuTopologyHandle*)Memory.Alloc((uint)sizeof(CpuTopologyHandle));
            handle->NumberOfSystemCores = (uint)coreMasks.Count;
            handle->NumberOfProcessCores = 0;
            handle->CoreAffinityMasks = (long*)Memory.Alloc((uint)(coreMasks.Count * sizeof(long)));
            for (int i = 0; i < coreMasks.Count; ++i)
            {
                handle->CoreAffinityMasks[i] = coreMasks[i];
                if ((coreMasks[i] & processMask) != 0)
                    ++handle->NumberOfProcessCores;
            }
            return handle;
        }

        private static unsafe void CpuTopology_FreeCpuTopology(CpuTopologyHandle* p_CpuTopology)
        {
            Memory.Free(p_CpuTopology->CoreAffinityMasks);
            p_CpuTopology->CoreAffinityMasks = null;
        }

        private static unsafe void CpuTopology_DestroyCpuTopology(CpuTopologyHandle* p_CpuTopology)
        {
            Memory.Free(p_CpuTopology);
        }

        private static unsafe uint CpuTopology_NumberOfProcessCores(CpuTopologyHandle* p_CpuTopology)
        {
            return p_CpuTopology->NumberOfProcessCores;
        }

        private static unsafe uint CpuTopology_NumberOfSystemCores(CpuTopologyHandle* p_CpuTopology)
        {
            return p_CpuTopology->NumberOfSystemCores;
        }

        private static unsafe long CpuTopology_CoreAffinityMask(CpuTopologyHandle* p_CpuTopology, uint p_coreIndex)
        {
            return p_CpuTopology->CoreAffinityMasks[p_coreIndex];
        }
    }
}
