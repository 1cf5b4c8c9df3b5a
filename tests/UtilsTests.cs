/*
 * Checks the unmanaged fixed array, the CPU topology reader, the thread affinity manager singleton
 * and the thread-id helper. Where it can, each test compares against what
 * System.Diagnostics.Process reports for the running process. The affinity test shuts the
 * singleton down first, so it starts from the uninitialized state whatever ran before it.
 */
using System;
using System.Diagnostics;
using System.Linq;
using DalnoRo.Framework.MathLib;
using DalnoRo.Framework.Utils;
using Xunit;

namespace DalnoRo.Framework.Tests
{
    public class UtilsTests
    {
        [Theory]
        [InlineData(0)]
        [InlineData(4)]
        public void FixedArray_HoldsStructsInItsOwnMemory(int p_alignment)
        {
            // Two Vector3 values of three 4-byte floats each take 24 bytes with alignment 0 or 4
            // alike, so neither alignment adds padding here.
            FixedArray<Vector3> array = new FixedArray<Vector3>(new Vector3[] { new Vector3(1, 2, 3), new Vector3(4, 5, 6) }, p_alignment);
            array[1] = new Vector3(7, 8, 9);
            Assert.Equal(24, array.TotalSizeInBytes);
            Assert.Equal(new Vector3(7, 8, 9), array[1]);

            // The clone gets its own memory, so writing to it leaves the original unchanged.
            FixedArray<Vector3> clone = array.Clone();
            Assert.NotEqual(array.Pointer, clone.Pointer);
            clone[0] = Vector3.Zero;
            Assert.Equal(new Vector3(1, 2, 3), array[0]);

            Assert.Equal(new Vector3[] { new Vector3(1, 2, 3), new Vector3(7, 8, 9) }, array.ToArray());
            array.Clear();
            Assert.Equal(new Vector3[] { Vector3.Zero, Vector3.Zero }, array.ToArray());

            // Reads and writes outside 0..Length-1 throw ManagedException.
            Assert.Throws<ManagedException>(() => array[2]);
            Assert.Throws<ManagedException>(() => array[-1] = Vector3.Zero);
            // Dispose zeroes Pointer, and a later FreeMemory on the same array throws instead of
            // freeing a second time.
            array.Dispose();
            Assert.Equal(IntPtr.Zero, array.Pointer);
            Assert.Throws<ManagedException>(() => array.FreeMemory());
            clone.Dispose();
        }

        [Fact]
        public void FixedArray_ZeroLength_IsRejected()
        {
            Assert.Throws<ManagedException>(() => new FixedArray<Vector3>(0));
        }

        [Fact]
        public void CpuTopology_CoresPartitionTheProcessCpus()
        {
            using (CpuTopology topology = new CpuTopology())
            {
                int cores = topology.NumberOfSystemCores();
                Assert.True(cores >= 1);
                Assert.InRange(topology.NumberOfProcessCores(), 1, cores);
                long union = 0;
                for (int i = 0; i < cores; i++)
                {
                    // Each core mask must be non-zero and must share no bit with the masks before
                    // it, and all the masks together must cover every processor in the process
                    // mask. For example, masks 0b0011 and 0b1100 give the union 0b1111.
                    long mask = topology.CoreAffinityMask(i);
                    Assert.NotEqual(0, mask);
                    Assert.Equal(0, union & mask);
                    union |= mask;
                }
                long processMask = (long)Process.GetCurrentProcess().ProcessorAffinity;
                Assert.Equal(processMask, union & processMask);
            }
        }

        [Fact]
        public void ThreadAffinityManager_OnlyBindsOnceInitialized()
        {
            ThreadAffinityManager manager = ThreadAffinityManager.Instance;
            // The manager is a shared singleton, so the test first forces it uninitialized. While
            // uninitialized, Bind returns -1 and Unbind leaves the process affinity unchanged.
            manager.Shutdown();
            IntPtr before = Process.GetCurrentProcess().ProcessorAffinity;
            Assert.Equal(-1, manager.Bind());
            manager.Unbind(0);
            Assert.Equal(before, Process.GetCurrentProcess().ProcessorAffinity);

            // Once initialized, the process affinity equals the union of all core masks. This is
            // checked only on machines with more than one core.
            manager.Initialize();
            long union = 0;
            using (CpuTopology topology = new CpuTopology())
            {
                for (int i = 0; i < topology.NumberOfSystemCores(); i++)
                    union |= topology.CoreAffinityMask(i);
                if (topology.NumberOfSystemCores() > 1)
                    Assert.Equal(union, (long)Process.GetCurrentProcess().ProcessorAffinity);
            }

            manager.Shutdown();
            Assert.Equal(-1, manager.Bind());
        }

        [Fact]
        public void GetCurrentThreadId_IsAmongTheProcessThreads()
        {
            // The id is matched against the operating-system thread ids that Process lists, so it
            // must be the native id.
            int id = (int)Library.GetCurrentThreadId();
            Assert.Contains(Process.GetCurrentProcess().Threads.Cast<ProcessThread>(), p_thread => p_thread.Id == id);
        }
    }
}
