using System;
using EVTADOR.Net.Mail;

namespace EVTADOR.Logging.Agents
{
	/// <summary>
	/// Mails the message from EmailFrom to EmailTo (one address, or several separated by ';' or ',')
	/// through the SMTP server EmailServer.
	/// </summary>
	public class EmailAgent : IAgent
	{
		public EmailAgent() {}

		public void Notify(string message, ILoggingSettings settings)
		{
			MailMessage mail = new MailMessage();
			mail.From = settings.EmailFrom;
			foreach (string address in settings.EmailTo.Split(new char[] { ';', ',' }, StringSplitOptions.RemoveEmptyEntries))
				mail.To.Add(address.Trim());
			mail.Subject = settings.Subject;
			mail.Body = message;

			SmtpSender sender = new SmtpSender();
			sender.SmtpServer = settings.EmailServer;
			if (!sender.Send(mail))
				throw new ApplicationException("The notification could not be mailed through " + settings.EmailServer);
		}
	}
}
