using System;
using System.Text;

namespace EVTADOR.Net.Mail
{
	/// <summary>
	/// QP encode/Decode char[] according to RFC 2045 section 6.7
	/// </summary>
	[Obsolete("Use System.Net.Mail in .NET Framework 2.0 and greater.")]
	public sealed class QuotedPrintableCodec
	{
		private QuotedPrintableCodec() { }

		private static string QPEncode( byte[] chars) 
		{
			StringBuilder sb = new StringBuilder();

			for( int i = 0; i < chars.Length; ++i ) 
			{
				if( chars[i] < 32 || chars[i]== 61 || chars[i] > 126 ) 
				{
					sb.Append("=");
					sb.Append( chars[i].ToString("X2") );
				}
				else 
				{
					sb.Append( Convert.ToChar( chars[i] ) );
				}
			}
			return sb.ToString();
		}

		private static string QPDecode( byte[] chars ) 
		{
			StringBuilder sb = new StringBuilder();

			for( int i = 0; i < chars.Length; ++i ) 
			{
				if (chars[i] == 61) // =
				{
					// Get the next 2 bytes and convert from hex to int
					int value = Convert.ToInt32(Convert.ToChar(chars[i+1]).ToString() + Convert.ToChar(chars[i+2]).ToString(),16);
					sb.Append( Convert.ToChar( value ) );

					// We've consumed the next 2 chars
					i+=2;
				}
				else 
				{
					sb.Append( Convert.ToChar( chars[i] ) );                    
				}
			}

			return sb.ToString();
		}

		public static string Encode( string buffer ) 
		{
			// iso-8859-1, the charset the message header names and QPDecode reads the bytes as.
			return QPEncode( Encoding.GetEncoding( 28591 ).GetBytes( buffer ) );
		}

		public static string Decode( string buffer ) 
		{
			return QPDecode( Encoding.Default.GetBytes( buffer ) );
		}
	}
}
