using System;
using System.Reflection;

using log4net;

using AuditTrail;

namespace AuditTrailServer
{
	/// <summary>
	/// Summary description for AuditTrailEntryFormatter.
	/// </summary>
	public class AuditTrailEntryFormatter
	{
		/// <summary>
		/// Only static members follow and the constructor is private, so this class is never
		/// instantiated.
		/// </summary>
		private static readonly ILog m_logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		/// <summary>
		/// Empty Constructor.
		/// </summary>
		private AuditTrailEntryFormatter()
		{
		}

		/// <summary>
		/// Formats a string based on the information held in a <see cref="AddValueChangedEntryRequest"/> object.
		/// </summary>
		/// <param name="request">The <see cref="AddValueChangedEntryRequest"/> containing the information to format.</param>
		/// <returns>A pre-formatted string containing information held in the <see cref="AddValueChangedEntryRequest"/>.</returns>
		public static string Format(AddValueChangedEntryRequest request)
		{
			if (m_logger.IsInfoEnabled)
			{
				m_logger.Info("Entering Format");
			}

			try 
			{
				// Placeholders are out of order so the user name ({7}) prints second and the
				// newline ({6}) ends the line, e.g. "Event ID:42\tUser:...\tWhen:...
				// ...\tParameter:...\tOld:...\tNew:...". Each call consumes and stores a new event
				// ID before any request field is read. Date and time use the current culture's
				// short formats.
				return string.Format("Event ID:{0}\tUser:{7}\tWhen:{1} {2}\tParameter:{3}\tOld:{4}\tNew:{5}{6}",
						EventIDManager.GetNextEventID(), 
						DateTime.Now.ToShortDateString(), 
						DateTime.Now.ToShortTimeString(),
						request.ParameterName,
						request.OldValue,
						request.NewValue,
						Environment.NewLine,
						request.UserName);
			}
			finally
			{
				if (m_logger.IsInfoEnabled)
				{
					m_logger.Info("Exiting Format");
				}
			}
		}

		/// <summary>
		/// Formats a string based on the information held in a <see cref="AddTextEntryRequest"/> object.
		/// </summary>
		/// <param name="request">The <see cref="AddTextEntryRequest"/> containing the information to format.</param>
		/// <returns>A pre-formatted string containing information held in the <see cref="AddTextEntryRequest"/>.</returns>
		public static string Format(AddTextEntryRequest request)
		{
			if (m_logger.IsInfoEnabled)
			{
				m_logger.Info("Entering Format");
			}

			try 
			{
				// Same layout as the value-changed entry, with the user name ({5}) second and the
				// newline ({4}) last. Every call consumes one event ID.
				return string.Format("Event ID:{0}\tUser:{5}\tWhen:{1} {2}\tMessage:{3}{4}",
					EventIDManager.GetNextEventID(), 
					DateTime.Now.ToShortDateString(), 
					DateTime.Now.ToShortTimeString(),
					request.EntryText,
					Environment.NewLine,
					request.UserName);
			}
			finally
			{
				if (m_logger.IsInfoEnabled)
				{
					m_logger.Info("Exiting Format");
				}
			}
		}

		/// <summary>
		/// Gets a string representing the start of the audit trail. This is used
		/// when the audit trail is first created or when it is cleared and recreated.
		/// </summary>
		/// <returns>The start of audit trail header.</returns>
		public static string GetStartOfAuditTrailHeader()
		{
			if (m_logger.IsInfoEnabled)
			{
				m_logger.Info("Entering GetStartOfAuditTrailHeader");
			}

			try 
			{
				// The trailing newline makes the first entry written after the header start on its
				// own line.
				return string.Format(">>>>> Audit Trail started on {0} {1} <<<<<{2}", 
						DateTime.Now.ToShortDateString(), 
						DateTime.Now.ToShortTimeString(), 
						Environment.NewLine);
			}
			finally
			{
				if (m_logger.IsInfoEnabled)
				{
					m_logger.Info("Exiting GetStartOfAuditTrailHeader");
				}
			}
		}
	}
}
