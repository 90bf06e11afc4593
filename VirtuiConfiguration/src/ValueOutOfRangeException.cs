/*
 * Exception for a value outside its allowed range, with the usual constructors, including the
 * protected serialization one that lets instances be deserialized.
 */
using System;
using System.Runtime.Serialization;

namespace EVTADOR.VIRTUi
{
	[Serializable]
	public class ValueOutOfRangeException : Exception
	{
		public ValueOutOfRangeException( string message, Exception e )
			: base( message, e )
		{
		}

		public ValueOutOfRangeException()
		{
		}

		protected ValueOutOfRangeException( SerializationInfo info, StreamingContext context )
			: base( info, context )
		{
		}

		public ValueOutOfRangeException( string message )
			: base( message )
		{
		}
	}
}
