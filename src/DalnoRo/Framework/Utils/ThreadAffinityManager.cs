/*
 * Spreads threads across physical CPU cores. When more than one core is found, Initialize
 * restricts the process to the union of the cores' affinity masks and keeps a bound-thread count
 * per core. Bind pins the calling OS thread to a core and chooses the least-loaded core for the
 * next call, giving a breadth-first spread. Unbind lowers a core's count so that the core can be
 * chosen again. Bind and Unbind lock the single instance. A zero process mask means the manager is
 * not initialized, and both methods then return without making changes.
 */
using System;
using System.Threading;
using System.Diagnostics;
using System.Collections.Generic;


namespace DalnoRo.Framework.Utils
{
    public sealed class ThreadAffinityManager
    {
        // Singleton implementation
        private static ThreadAffinityManager kInstance = new ThreadAffinityManager();

        public static ThreadAffinityManager Instance
        {
            get { return ThreadAffinityManager.kInstance; }
        }

        /// <summary>
        /// Initialize the thread affinity manager.
        /// 
        /// This method should be called at the beginning of the process.
        /// </summary>
        public void Initialize()
        {
            // m_AffinityMask stays zero unless more than one core is found; Bind and Unbind test
            // that zero to decide whether to proceed.
            this.m_AffinityMask = 0;
            CpuTopology topology = null;
            try
            {
                topology = new CpuTopology();
                int numberOfPhysicalCores = topology.NumberOfSystemCores();
                if (numberOfPhysicalCores > 1)
                {
                    // Each entry pairs a core's affinity mask with the number of threads currently
                    // bound to that core, starting at zero.
                    this.m_ProcessorCoreAffinityMasks = new KeyValuePair<long, int>[numberOfPhysicalCores];
                    Diag.Trace("Number of system cores: " + numberOfPhysicalCores);
                    for (int i = 0; i < numberOfPhysicalCores; ++i)
                    {
                        long coreAffinityMask = topology.CoreAffinityMask(i);
                        this.m_ProcessorCoreAffinityMasks[i] = new KeyValuePair<long, int>(coreAffinityMask, 0);
                        // OR-ing the masks gives the processors of all cores; for example, core
                        // masks 0x3 and 0xC combine to 0xF.
                        this.m_AffinityMask |= coreAffinityMask;
                        Diag.Trace("  Affinity mask of core " + i + ": " + coreAffinityMask.ToString("X4"));
                    }
                    Diag.Trace(Environment.NewLine);
                    IntPtr affinityMask = new IntPtr(this.m_AffinityMask);
                    Process currentProcess = Process.GetCurrentProcess();
                    currentProcess.ProcessorAffinity = affinityMask;
                }
                else if (numberOfPhysicalCores == 0)
                {
                    Diag.Trace("Information about available physical CPUs could not be retrieved: optimised thread affinity settings will be disabled.");
                }
                else if (numberOfPhysicalCores == 1)
                {
                    Diag.Trace("Only one active physical CPU has been detected: optimised thread affinity settings will be disabled.");
                }

                // Bind starts from core 0; the zero count makes the first Bind skip its scan and
                // take the next core.
                this.m_NextBindingCore = 0;
                this.m_NextBindingCoreBindCount = 0;

                Diag.Trace("The thread affinity manager has now been successfully initialized.");
            }
            finally
            {
                // Disposing in the finally block releases the native topology even if a query or
                // the affinity change throws.
                if (topology != null)
                    topology.Dispose();
            }
        }

        /// <summary>
        /// Shutdown the thread affinity manager.
        /// </summary>
        public void Shutdown()
        {
            // Clearing the mask makes later Bind and Unbind calls trace and return; the process
            // affinity set by Initialize is left unchanged.
            this.m_ProcessorCoreAffinityMasks = null;
            this.m_AffinityMask = 0;
            Diag.Trace("The thread affinity manager has now been successfully shutdown.");
        }

        /// <summary>
        /// Bind the current thread to a physical core.
        /// 
        /// The goal of the current method is to allow a breadth-first allocation of threads on cores.
        /// </summary>
        /// <returns>The index of the physical core or -1 if the operation could not be performed.</returns>
        public int Bind()
        {
            lock(this)
            {
                if (this.m_AffinityMask == 0)
                {
                    Diag.Trace("The thread affinity manager has not been initialized: requested operation has been aborted.");
                    return -1;
                }

                // The affinity is set on the ProcessThread whose id matches the native id of the
                // current OS thread.
                ProcessThread currentThread = this.GetCurrentComponentThread();
                if (currentThread == null)
                    return -1;

                // BeginThreadAffinity tells the runtime host that this managed thread depends on
                // its OS thread identity, which the pin relies on; Unbind ends it.
                Thread.BeginThreadAffinity();
                {
                    ////////////////////////////////
                    KeyValuePair<long, int> processorCorePair = this.m_ProcessorCoreAffinityMasks[this.m_NextBindingCore];
                    IntPtr newAffinityMask = new IntPtr(processorCorePair.Key);
                    currentThread.ProcessorAffinity = newAffinityMask;
                    this.m_ProcessorCoreAffinityMasks[this.m_NextBindingCore] = new KeyValuePair<long, int>(processorCorePair.Key, processorCorePair.Value + 1);
                    ////////////////////////////////
                    int handle = this.m_NextBindingCore;
                    // Chooses the next core by walking the other cores in ring order from the one
                    // after the core just used. It keeps the first core whose count is below the
                    // used core's new count and is the lowest seen, and otherwise defaults to the
                    // next core. With four idle cores, successive calls return 0, 1, 2, 3 and then
                    // 0 again.
                    int minNumberOfThreads = processorCorePair.Value + 1;
                    int iCore = (this.m_NextBindingCore + 1) % this.m_ProcessorCoreAffinityMasks.Length;
                    int minCore = iCore;

                    // The scan is skipped when m_NextBindingCoreBindCount, the count stored with
                    // the previous choice, is zero.
                    while ((iCore != this.m_NextBindingCore) && (this.m_NextBindingCoreBindCount != 0))
                    {
                        int  numberOfThreadsPerCore = this.m_ProcessorCoreAffinityMasks[iCore].Value;
                        if (numberOfThreadsPerCore < minNumberOfThreads)
                        {
                            minCore = iCore;
                            minNumberOfThreads = numberOfThreadsPerCore;
                        }
                        iCore = (iCore + 1) % this.m_ProcessorCoreAffinityMasks.Length;
                    }
                    this.m_NextBindingCore = minCore;
                    this.m_NextBindingCoreBindCount = minNumberOfThreads;

                    return handle;
                }
            }
        }

        /// <summary>
        /// Unbind the current thread from a physical core.
        /// Current thread should be bound to the physical core before.
        /// </summary>
        /// <param name="p_Handle">
        /// Index of the physical core to which the current thread was bound.
        /// This index is the value returned by Bind().
        /// </param>
        public void Unbind(int p_Handle)
        {
            lock (this)
            {
                // Bind returns -1 on failure, so a result like that passed back here is only
                // traced.
                if (p_Handle < 0)
                {
                    Diag.Trace("The provided handle is not valid: requested operation has been aborted.");
                    return;
                }

                if (this.m_AffinityMask == 0)
                {
                    Diag.Trace("The thread affinity manager has not been initialized: requested operation has been aborted.");
                    return;
                }

                KeyValuePair<long, int> processorCorePair = this.m_ProcessorCoreAffinityMasks[p_Handle];
                // A core whose count is already zero is left unchanged, so an extra Unbind cannot
                // drive the count negative.
                if (processorCorePair.Value == 0)
                {
                    Diag.Trace("Unbind requested on current thread whereas number of threads bound to the given core is already zero: requested operation has been aborted.");
                    return;
                }

                // This pairs with BeginThreadAffinity in Bind, so Unbind is meant to run on the
                // thread that was bound. Only the count changes here; the thread's processor
                // affinity stays as Bind set it.
                Thread.EndThreadAffinity();
                {
                    this.m_ProcessorCoreAffinityMasks[p_Handle] = new KeyValuePair<long, int>(processorCorePair.Key, processorCorePair.Value - 1);
                    // If this core now has fewer threads than the count stored with the next
                    // choice, it becomes the next choice; for example, a core dropping from 2 to 1
                    // while the stored count is 2 receives the next thread.
                    if (processorCorePair.Value - 1 < this.m_NextBindingCoreBindCount)
                    {
                        this.m_NextBindingCoreBindCount = processorCorePair.Value - 1;
                        this.m_NextBindingCore = p_Handle;
                    }
                }
            }
        }

        // Internal methods
        private ThreadAffinityManager()
        {
            this.m_AffinityMask = 0;
            this.m_ProcessorCoreAffinityMasks = null;
            this.m_NextBindingCore = 0;
            this.m_NextBindingCoreBindCount = 0;
        }

        private ProcessThread GetCurrentComponentThread()
        {
            // NOTE: we do not use Thread.CurrentThread as we need ProcessThread and not Thread ...

            int currentThreadId = (int)Library.GetCurrentThreadId();
            Process currentProcess = Process.GetCurrentProcess();

            // The process's OS threads are searched from last to first for the native id, and null
            // is returned if none matches.
            int iThread = currentProcess.Threads.Count - 1;
            while (iThread >= 0)
            {
                if (currentProcess.Threads[iThread].Id == currentThreadId)
                    return currentProcess.Threads[iThread];
                --iThread;
            }

            Diag.Trace("The current operating system thread could not be retrieved.");
            return null;
        }

        // Members
        long m_AffinityMask;
        KeyValuePair<long, int>[] m_ProcessorCoreAffinityMasks;

        /// <summary>
        /// These hold the index of the core the next Bind will pin to and the thread count recorded
        /// when that core was chosen.
        /// </summary>
        int m_NextBindingCore;
        int m_NextBindingCoreBindCount;
    }
}
