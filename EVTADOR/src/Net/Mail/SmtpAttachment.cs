/*
 * Describes one file to attach to a MailMessage: its path, its transfer encoding and its MIME
 * type. MailMessage reads these only when it builds the message text.
 */
using System;

namespace EVTADOR.Net.Mail
{
	[Obsolete("Use System.Net.Mail in .NET Framework 2.0 and greater.")]
	public class SmtpAttachment
	{
		public enum MailEncoding 
		{
			/// <summary>
			/// Specifies Base64 encoding.
			/// </summary>
			Base64 = 0,
		}

		private string m_filename;
		private MailEncoding m_encoding;
		private string m_mimeType;

		// Default encoding to Base64
		public SmtpAttachment( string filename ) : 
			this( filename, MailEncoding.Base64, "application/octet-stream" ) 
		{
		}

		/// <summary>
		/// MimeType must not be null, because MailMessage trims it. Blank text falls back to
		/// application/octet-stream there.
		/// </summary>
		public SmtpAttachment( string filename, MailEncoding encoding, string mimeType ) 
		{
			this.m_filename = filename;
			this.m_encoding = encoding;
			this.m_mimeType = mimeType;
		}

		public string Filename 
		{
			get { return this.m_filename; }
			set{ this.m_filename = value; }
		}

		public MailEncoding Encoding 
		{
			get{ return this.m_encoding; }
			set{ this.m_encoding = value; }
		}

		public string MimeType 
		{
			get{ return this.m_mimeType; }
			set{ this.m_mimeType = value; }
		}
	}
}
