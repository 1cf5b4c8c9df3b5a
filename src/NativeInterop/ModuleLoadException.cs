/*
 * Internal exception for a C++ module that fails to load. It takes a message and an optional inner
 * exception. Nested is a public message for a second failure that happens after the primary load
 * failure.
 */
using System;
using System.Runtime.Serialization;

namespace NativeInterop
{
    [Serializable]
    internal class ModuleLoadException : System.Exception
    {
        protected ModuleLoadException(SerializationInfo info, StreamingContext context)
            : base(info, context) { }

        public const string Nested = "A nested exception occurred after the primary exception that caused the C++ module to fail to load.\n";

        public ModuleLoadException(string msg, System.Exception ex)
            : base(msg, ex) { }

        public ModuleLoadException(string msg)
            : base(msg) { }
    }
}
