/*
 * Inside NativeInterop this type hides System.Exception. It carries a message and an optional
 * inner exception, and its protected constructor supports serialization.
 */
using System;
using System.Runtime.Serialization;

namespace NativeInterop
{
    [Serializable]
    internal class Exception : System.Exception
    {
        protected Exception(SerializationInfo info, StreamingContext context)
            : base(info, context) { }

        public Exception(string msg, System.Exception ex)
            : base(msg, ex) { }

        public Exception(string msg)
            : base(msg) { }
    }
}
