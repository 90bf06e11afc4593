using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Text;
using System.Text.RegularExpressions;

namespace EVTADOR.Net.Mail
{
	[Obsolete("Use System.Net.Mail in .NET Framework 2.0 and greater.")]
	public sealed class SmtpSender
	{
		private string m_smtpServer = "";
		private const string END_OF_MESSAGE = "\r\n" + "." + "\r\n";
		public SmtpSender()
		{
		}

		/// <summary>
		/// Receive data
		/// Дождаться ответа сервера и вернуть данные
		/// </summary>
		private byte[] ReceiveResponse(Socket socket)
		{
			int attempt = 0;
			// Polls at most 30 times, 100 ms apart, so a silent server is abandoned after about
			// three seconds; fewer than four bytes counts as not yet replied.
			while(socket.Available < 4 && attempt < 30)
			{
				Thread.Sleep(100); // 等待接收
				attempt++;
			}

			if (attempt >= 30) 
			{
				// null indicates no
				// server response
				return null;	
			}

			// Receive all data
			// 从缓存读取数据
			MemoryStream received = new MemoryStream();
			do
			{
				byte[] buffer = new byte[socket.Available];
				// Keeps reading until the last line of a multi-line reply has arrived, or the
				// server stays silent for about three seconds.
				int count = socket.Receive(buffer, 0, buffer.Length, SocketFlags.None);
				received.Write(buffer, 0, count);
				attempt = 0;
				while (!IsCompleteReply(received) && socket.Available == 0 && attempt < 30)
				{
					Thread.Sleep(100);
					attempt++;
				}
			}
			while (!IsCompleteReply(received) && socket.Available > 0);
			return received.ToArray();
		}

		/// <summary>
		/// True when the data ends with a whole final reply line.
		/// </summary>
		private static bool IsCompleteReply(MemoryStream received)
		{
			string text = Encoding.ASCII.GetString(received.ToArray());
			if (!text.EndsWith("\r\n", StringComparison.Ordinal))
			{
				return false;
			}
			int end = text.Length - 2;
			int found = end > 0 ? text.LastIndexOf("\r\n", end - 1, StringComparison.Ordinal) : -1;
			int lineStart = found < 0 ? 0 : found + 2;
			string lastLine = text.Substring(lineStart, end - lineStart);
			return lastLine.Length < 4 || lastLine[3] != '-';
		}
	
		/// <summary>
		/// Check whether the SMTP reply code
		/// that the server responded with matches
		/// the one expected.
		/// </summary>
		private bool CheckSmtpReplyCode(Socket socket, params SmtpResponse[] expected)
		{	
			// A missing or non-numeric reply becomes -1, which matches no expected code, so the
			// check fails.
			int replyCode = ExtractSmtpReplyCode(ReceiveResponse(socket));
			Console.WriteLine("replyCode: " + replyCode);

			foreach(SmtpResponse code in expected)
			{
				if (replyCode == (int)code)
				{
					return true;
				}
			}

			return false;
		}
	
		/// <summary>
		/// Extract the SMTP reply code from byte stream
		/// </summary>
		private int ExtractSmtpReplyCode(byte[] bytes)
		{
			int replyCode = -1;

			if (bytes != null)
			{
				string sData = Encoding.ASCII.GetString(bytes); 
	
				try
				{
					// A reply shorter than three characters makes Substring throw
					// ArgumentOutOfRangeException, which the FormatException handler does not
					// catch.
					replyCode = Int32.Parse(sData.Substring(0, 3));
				}
				catch	(FormatException)
				{
				}
			}

			return replyCode;
		}

		/// <summary>
		/// Send data
		/// </summary>
		private void SendData(Socket socket, string message)
		{
			byte[] bData = Encoding.ASCII.GetBytes(message);
			socket.Send(bData, 0, bData.Length, SocketFlags.None);
		}

		/// <summary>
		/// Extract Email Address from the initial 551 response, and reissue the Recipient Command if found.
		/// </summary>
		private bool HandleRedirect(Socket socket, byte[] initialResponse)
		{
			string sResponse = Encoding.ASCII.GetString(initialResponse);
			// Greedy match: with two bracketed parts in the reply, this spans from the first '<'
			// to the last '>'.
			Regex rx = new Regex(@"<.+>");	// extract <forward-path>
			// which should be an email address

			MatchCollection matches = rx.Matches(sResponse);
			// A 551 reply without any <...> part cannot be redirected and fails the send.
			if (matches.Count > 0)
			{
				// strip angle braces
				string newRecp = matches[0].Value.Replace("<","").Replace(">","").Trim();

				// compose message
				string msg = string.Format("RCPT TO: {0}\r\n", newRecp);
				Console.WriteLine(msg);

				// resend
				SendData(socket, msg);
				// The reissued recipient must be accepted outright; a second 551 is not followed
				// again.
				if(CheckSmtpReplyCode(socket, SmtpResponse.GenericSuccess, SmtpResponse.ForwardSuccess))	// 250 OK or 251 forwarded
				{
					return true;	// ok to continue
				}
			}

			return false;	// regex failed or CheckSmtpReplyCode returned false
		}

		/// <summary>
		/// Send a MailMessage
		/// </summary>
		/// <returns>true if successful; false if unsuccessful</returns>
		public bool Send(MailMessage message)
		{
			// Only a blank server name is rejected here; a null one throws NullReferenceException
			// on Trim.
			if (m_smtpServer.Trim().Length == 0) 
			{
				// If the SmtpServer property
				// is not set, then an exception
				// will be thrown
				throw new ApplicationException("Smtp Server can not be blank.");
			}
		
			// Lookup the host
			IPEndPoint endPoint = 
				new IPEndPoint(
				Dns.GetHostEntry(m_smtpServer).AddressList[0], 
				25);	// 邮箱用25端口

			// Create a TCP/IP socket
			// 创建TCP/IP的套接字类
			Socket socket = new Socket(
				endPoint.AddressFamily,
				SocketType.Stream, ProtocolType.Tcp);

			// Connect the socket to the remote 
			// endpoint.
			// 采用socket连接
			socket.Connect(endPoint);

			// Every path after connecting, including exceptions, reaches the finally block that
			// closes the socket.
			try
			{
				if (!CheckSmtpReplyCode(socket, SmtpResponse.ConnectSuccess))
				{
					Console.Error.WriteLine("Connect Failed.");
					return false;
				}

				// Issue HELLO command.
				SendData(socket, string.Format("HELO {0}\r\n", Dns.GetHostName()));

				// Need REPLY CODE 250
				if(!CheckSmtpReplyCode(socket, SmtpResponse.GenericSuccess))	
				{
					Console.Error.WriteLine("HELO Failed.");
					return false;
				}

				// Send Sender
				SendData(socket, string.Format("MAIL FROM: {0}\r\n", message.From));
				if(!CheckSmtpReplyCode(socket, SmtpResponse.GenericSuccess))	
				{
					Console.Error.WriteLine("Mail From Failed.");
					return false;
				}

				// Send RCPT for each recipient
				byte[] buffer;
				foreach (string recipient in message.To) 
				{
					string rcpt = string.Format("RCPT TO: {0}\r\n", recipient);
					Console.Error.WriteLine(rcpt);

					SendData(socket, rcpt);

					buffer = ReceiveResponse(socket);
					int iReplyCode = ExtractSmtpReplyCode(buffer);
					// 250 and 251 both mean the recipient was accepted; any other code except 551
					// stops the whole send.
					if((iReplyCode != 250) && (iReplyCode != 251))
					{
						// A 551 reply names a forward path; HandleRedirect reads it from the same
						// buffer and retries once.
						if(iReplyCode == 551)
						{
							if(HandleRedirect(socket, buffer))
							{
								continue;	// 继续
							}
							Console.Error.WriteLine("RCPT To (redirect) Failed.");
						}
						else
						{
							Console.Error.WriteLine("RCPT To Failed.");
						}
						// One rejected recipient aborts delivery to all of them, even those
						// already accepted.
						return false;
					}
				}

				// Send RCPT for each cc
				// 发送抄送
				foreach(string cc in message.CC)
				{
					// Copy recipients follow the same accept, redirect or abort rules as the main
					// recipients.
					SendData(socket, string.Format("RCPT TO: {0}\r\n", cc));
					buffer = ReceiveResponse(socket);
					int iReplyCode = ExtractSmtpReplyCode(buffer);
					if((iReplyCode != 250) && (iReplyCode != 251))
					{
						if(iReplyCode == 551)
						{
							if(HandleRedirect(socket, buffer))
							{
								continue;	// 继续
							}
							Console.Error.WriteLine("RCPT To (cc redirect) Failed.");
						}
						else
						{
							Console.Error.WriteLine("RCPT To (cc) Failed.");
						}
						return false;
					}
				}

				// Issue DATA command
				// 发送数据请求
				SendData(socket, "DATA\r\n");
				if(!CheckSmtpReplyCode(socket, SmtpResponse.DataSuccess))	
				{
					Console.Error.WriteLine("DATA Failed.");
					return false;
				}
			
				// Complete data with <CRLF>.<CRLF>
				string sMessage = message.ToString() + END_OF_MESSAGE;
				Console.WriteLine(sMessage);
				SendData(socket, sMessage);
				if(!CheckSmtpReplyCode(socket, SmtpResponse.GenericSuccess))	
				{
					Console.Error.WriteLine("Message Body Failed.");
					return false;
				}
				
				// QUIT	
				SendData(socket, "QUIT\r\n");
				// The QUIT reply is read but ignored, because the message was already accepted at
				// this point.
				CheckSmtpReplyCode(socket, SmtpResponse.QuitSuccess);

				return true;
			}
			finally 
			{
				try 
				{
					// Shutdown can throw on a socket the server already dropped; the error is
					// swallowed so it doesn't replace the method's result.
					socket.Shutdown(SocketShutdown.Both);
					socket.Close();
				}
				catch
				{
					// Ignore any errors
				}
			}
		}

		/// <summary>
		/// Possible SMTP Response Codes
		/// </summary>
		private enum SmtpResponse:int
		{
			NoResponse = -1,
			ConnectSuccess = 220,
			QuitSuccess = 221,
			GenericSuccess = 250,
			UserNotLocalFail = 551, 	
			ForwardSuccess = 251 ,
			DataSuccess = 354,

		}

		public string SmtpServer
		{
			get
			{
				return m_smtpServer;
			}
			set
			{
				m_smtpServer = value;
			}
		}
	}
}
