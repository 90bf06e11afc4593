/*
 * Builds the raw text of a MIME mail message from a sender, recipient lists, subject, body and
 * file attachments. ToString joins GetHeader and GetBody. The header holds the From, To, optional
 * Cc, Date, Subject and X-Mailer lines. The body holds the MIME headers, one quoted-printable text
 * part and one base64 part per attachment, all separated by a fixed boundary. Attachments are kept
 * as SmtpAttachment references, and their files are read only when the text is built, so the files
 * must exist at that moment.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.IO;
using System.Text;

namespace EVTADOR.Net.Mail
{
	/// <summary>
	/// Used to send simple mail messages by the SmtpMail class
	/// </summary>
	[Obsolete("Use System.Net.Mail in .NET Framework 2.0 and greater.")]
	public class MailMessage
	{
		public enum MailFormat
		{
			PlainText = 0,
			HTML = 1
		}

		/// <summary>
		/// Left at its default of zero, so a new message is PlainText until Format is set.
		/// </summary>
		private MailFormat m_format;
		private StringCollection m_to = new StringCollection();
		private StringCollection m_cc = new StringCollection();
		private string m_from = "";
		private string m_subject = "";
		private string m_body = "";
		private ArrayList m_attachments = new ArrayList();

		public MailMessage()
		{
		}

		private string GetHeader()
		{
			StringBuilder sb = new StringBuilder();
			// The same From value is written both as the quoted display name and as the
			// angle-bracket address.
			sb.AppendFormat( "From: \"{0}\" <{0}>\r\n", m_from);

            //To:
            for( int i = 0; i < m_to.Count; ++i ) 
            {
                // Recipients are joined with commas on one line, so entries x, y and z give "To:
                // x,y,z". An empty list writes only the line break.
                sb.Append( i>0 ? "," : "To: " );
                sb.Append( m_to[i] );
            }
            sb.Append( "\r\n" );

            //Carbon Copy (cc) :
            if ( m_cc.Count >0 )
            {
                for( int i = 0; i < m_cc.Count; ++i ) 
                {
                    sb.Append( i>0 ? "," : "Cc: " );
                    sb.Append( m_cc[i] );
                }
                sb.Append( "\r\n" );
            }

			// Add Date
			sb.Append( "Date: " );
			sb.Append( DateTime.Now.ToString("ddd, dd MMM yyyy HH:mm:ss zzzz") );
			sb.Append( "\r\n" );

			//Subject:
			sb.Append("Subject: ");
			sb.Append( m_subject );
			sb.Append("\r\n");

			//Someone freaking out about spam today!
			sb.Append("X-Mailer: "); 
			sb.Append( "EVTADOR Smtp Mail Component" );
			sb.Append("\r\n");

			return sb.ToString();
		}

		private string GetBody()
		{
			StringBuilder sb = new StringBuilder();

			// mime-version is required by mime protocol
			sb.Append("MIME-Version: 1.0\r\n");
			// These MIME lines follow the X-Mailer line directly, so they belong to the same
			// header block. The blank line after them is what separates the headers from the body.
			sb.Append("Content-Type: multipart/mixed;" + 
				" boundary=unique-boundary-1\r\n");
			sb.Append("\r\n");  
			sb.Append("This is a multi-part message in MIME format.\r\n");
			sb.Append("--unique-boundary-1\r\n");
			if( m_format == MailFormat.PlainText ) 
			{
				sb.Append("Content-Type: text/plain; charset=iso-8859-1\r\n");
			}
			else
			{
				sb.Append("Content-Type: text/html; charset=iso-8859-1\r\n");
			}
			sb.Append("Content-Transfer-Encoding: quoted-printable\r\n");
			sb.Append("\r\n");

			// QuotedPrintableCodec.Encode turns the body into iso-8859-1 bytes. It escapes bytes
			// below 32, '=' and bytes above 126 as =XX, and adds soft breaks so no line exceeds 76
			// characters. That matches the charset and encoding declared above.
			sb.Append( QuotedPrintableCodec.Encode( m_body ) );
			sb.Append( "\r\n" );
			sb.Append( "\r\n" );

			foreach( SmtpAttachment a in m_attachments ) 
			{
				// A missing file is reported on standard error and skipped, and the message is
				// still built without it.
				if( File.Exists( a.Filename ) ) 
				{
					// Add attachment to msg - appends the data to the
					//  given StringBuilder.
					AddAttachment( a, sb ); 
				}
				else 
				{
					Console.Error.WriteLine("File doesn't exist: " + a.Filename );
				}
			}

			sb.Append("--unique-boundary-1--\r\n");

			return sb.ToString();
		}

		private void AddAttachment( SmtpAttachment attachment, StringBuilder sb )
		{
			FileInfo fi = new FileInfo( attachment.Filename );

			sb.Append( "--unique-boundary-1\r\n" );
			sb.Append( "Content-Type: " );
			// A blank or whitespace MimeType falls back to application/octet-stream, and a null
			// one throws on Trim. The file name without its directory is used here and in
			// Content-Disposition.
			if( attachment.MimeType.Trim().Length > 0 ) 
			{
				sb.Append( attachment.MimeType );
			}
			else 
			{
				sb.Append( "application/octet-stream" );
			}
			sb.Append( ";file=" );
			sb.Append( fi.Name ); 
			sb.Append( "\r\n" );
			sb.Append( "Content-Transfer-Encoding: " );
			if( attachment.Encoding == SmtpAttachment.MailEncoding.Base64 ) 
			{
				sb.Append( "base64\r\n" );
			}
			sb.Append( "Content-Disposition: attachment; " );
			sb.Append( "filename=" );
			sb.Append( fi.Name );
			sb.Append( "\r\n" );
			sb.Append( "\r\n" );

			// Read in file as binary data
			FileStream fs = fi.OpenRead();
			byte[] fileData = null;
			try 
			{
				// Init Buffer
				fileData = new Byte[fs.Length];
				// The whole file is read into one buffer sized from the stream length. The finally
				// block closes the stream even if the read throws.
				fs.Read( fileData, 0, (int) fs.Length );
			}
			finally 
			{
				fs.Close();
			}

			// Encode Base 64, if not base 64 then byte array isn't needed
			String data = ""; 
			if( attachment.Encoding == SmtpAttachment.MailEncoding.Base64 ) 
			{
				// Encode the Char[] to a BASE64-encoded string.
				data = Convert.ToBase64String( fileData, 0, fileData.Length );
			}

			// Attach Data in 100 byte chunks
			for( int i = 0; i < data.Length; ) 
			{
				// The base64 text is written in lines of at most 100 characters. For 250
				// characters, i takes the values 0, 100 and 200, and the sizes are 100, 100 and
				// then 50 once i+100 passes the end.
				int size = 100;
				if( (data.Length - (i+size)) < 0) 
				{
					size = data.Length - i;
				}
				sb.Append( data.Substring( i, size) );
				sb.Append("\r\n");

				i += size;        
			}
			sb.Append("\r\n");
		}

		public void AddAttachment( SmtpAttachment attachment )
		{
			// ArrayList.Contains uses Equals, which SmtpAttachment does not override. So only the
			// very same instance is ignored, and two instances naming one file are both kept.
			if( !m_attachments.Contains( attachment ) ) 
			{
				m_attachments.Add( attachment );
			}
		}

		public void RemoveAttachment( SmtpAttachment attachment ) 
		{
			if( m_attachments.Contains( attachment ) ) 
			{
				m_attachments.Remove( attachment );
			}
		}

		public override string ToString()
		{
			StringBuilder sb = new StringBuilder();

			sb.Append( GetHeader() );
			sb.Append( GetBody() );
			sb.Append( "\r\n" );

			return sb.ToString();
		}

		/// <summary>
		/// Collection of Mail to
		/// </summary>
		public StringCollection To
		{
			get{ return this.m_to; }
			set{ this.m_to = value; }
		}

		/// <summary>
		///  Collection of Mail CC
		/// </summary>
		public StringCollection CC
		{
			get{ return this.m_cc; }
			set{ this.m_cc = value; }
		}

		/// <summary>
		/// From address
		/// </summary>
		public string From
		{
			get{ return this.m_from; }
			set{ this.m_from = value; }
		}

		/// <summary>
		/// Mail Subject
		/// </summary>
		public string Subject
		{
			get{ return this.m_subject; }
			set{ this.m_subject = value; }
		}

		/// <summary>
		/// Actual Mail Message
		/// </summary>
		public string Body
		{
			get{ return this.m_body; }
			set{ this.m_body = value; }
		}
		
		public MailFormat Format 
		{
			get{ return m_format; }
			set{ m_format = value; }
		}
	}
}
