/*
 * Keeps EventHandler delegates in a single static stack and runs them when the application domain
 * unloads or the process exits. The static constructor creates the lock before the instance. The
 * instance's constructor subscribes to both events, and handlers are added and run under that
 * lock.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Security;

internal class SafeHandlerStack : Stack
{
    static object mLock;
    static internal SafeHandlerStack sInstance;

    [SecurityCritical]
    static SafeHandlerStack()
    {
        mLock = new object();
        sInstance = new SafeHandlerStack();
    }

    [SecuritySafeCritical]
    private SafeHandlerStack()
    {
        EventHandler LDomainShutdown = OnDomainShutdown;
        AppDomain.CurrentDomain.DomainUnload += LDomainShutdown;
        AppDomain.CurrentDomain.ProcessExit += LDomainShutdown;
    }

    [SecurityCritical]
    [PrePrepareMethod]
    private void OnDomainShutdown(object sender, EventArgs e)
    {
        lock (mLock)
        {
            // Stack enumerates from the top, so the handler added last runs first, and an
            // exception from one handler leaves the handlers below it unrun.
            foreach (EventHandler LEventHandler in this)
                LEventHandler(sender, e);
        }
    }

    [SecuritySafeCritical]
    internal void AddHandler(EventHandler handler)
    {
        lock (mLock)
        {
            // Prepares the handler ahead of time so it can run during unload or exit.
            RuntimeHelpers.PrepareDelegate(handler);
            Push(handler);
        }
    }
}
