/*
 * Internal exception whose only public constructor takes no arguments, so it carries the default
 * base message; the protected constructor supports serialization.
 */
using System;
using System.Runtime.Serialization;

namespace NativeInterop
{
    [Serializable]
    internal class OpenMPWithMultipleAppdomainsException : System.Exception
    {
        protected OpenMPWithMultipleAppdomainsException(SerializationInfo info, StreamingContext context)
            : base(info, context) { }

        public OpenMPWithMultipleAppdomainsException()
            : base() { }
    }
}
