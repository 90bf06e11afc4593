/*
 * Declares an exception type with the usual three public constructors and the protected
 * serialization constructor.
 */
using System;

namespace EVTADOR.VIRTUi
{
    [System.SerializableAttribute()]
    public class ValueOutOfRangeException : Exception
    {
        // constructors
        public ValueOutOfRangeException()
            : base()
        {
        }
        public ValueOutOfRangeException(string message)
            : base(message)
        {
        }
        public ValueOutOfRangeException(string message, Exception e)
            : base(message, e)
        {
        }
        /// <summary>
        /// Together with the Serializable attribute, this constructor lets instances be
        /// deserialized.
        /// </summary>
        protected ValueOutOfRangeException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }
    }
}
