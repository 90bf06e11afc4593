/*
 * An exception type with no state of its own; each constructor only passes its arguments on to
 * System.Exception.
 */
using System;
using System.Runtime.Serialization;

namespace EVTADOR.VIRTUi
{
    [Serializable]
    public class AuditTrailException : Exception
    {
        public AuditTrailException()
        {
        }

        /// <summary>
        /// Rebuilds the exception from serialized data when the Serializable type is deserialized.
        /// </summary>
        protected AuditTrailException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        public AuditTrailException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        public AuditTrailException(string message)
            : base(message)
        {
        }
    }
}
