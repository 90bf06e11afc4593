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

			int lineLength = 0;

			for( int i = 0; i < chars.Length; ++i ) 
			{
				bool escape = chars[i] < 32 || chars[i]== 61 || chars[i] > 126;
				int tokenLength = escape ? 3 : 1;
				// Insert a soft line break so that no encoded line exceeds 76 chars
				if( lineLength + tokenLength > 75 ) 
				{
					sb.Append("=\r\n");
					lineLength = 0;
				}
				lineLength += tokenLength;

				if( escape ) 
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
					// Trailing soft line break
					if (i + 1 == chars.Length)
						break;
					// Soft line break (CRLF or LF)
					if (chars[i+1] == 10)
					{
						i+=1;
						continue;
					}
					if (i + 2 < chars.Length && chars[i+1] == 13 && chars[i+2] == 10)
					{
						i+=2;
						continue;
					}
					if (i + 2 >= chars.Length)
					{
						sb.Append( '=' );
						continue;
					}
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
