/*
 * Keeps the current principal and a logged-in flag and answers whether that principal may use a
 * resource. Role lists for each resource come from an XML user manager resolved from the Castle
 * kernel, with the users file path passed as the userFileURL argument. The principal must be in at
 * least one returned role. InjectPrincipal sets the principal and marks the user logged in, and
 * PerformLogoff resets both, with each field guarded by its own timed lock.
 */
using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Security.Principal;
using System.Windows.Forms;
using log4net;
using EVTADOR.Security;
using EVTADOR.Threading;
using Application = System.Windows.Forms.Application;
using IWin32Window = System.Windows.Forms.IWin32Window;

namespace EVTADOR.VIRTUi
{
	public class SecurityManager : ISecurityManager
	{
		private IPrincipal m_currentPrincipal;
		private bool m_isLoggedIn;
		private readonly Castle.MicroKernel.IKernel m_kernel;
		/// <summary>
		/// LoggedInLock guards m_isLoggedIn and PrincipalLock guards m_currentPrincipal; where both
		/// are held, PrincipalLock is taken first.
		/// </summary>
		private object LoggedInLock = new object();
		private object PrincipalLock = new object();
		private static readonly log4net.ILog m_logger = log4net.LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

		public SecurityManager(Castle.MicroKernel.IKernel kernel)
		{
			if (m_logger.IsInfoEnabled)
			{
				m_logger.Info("Entering SecurityManager");
			}
			try
			{
				if (kernel == null)
				{
					throw new ArgumentNullException("kernel can not be null.");
				}

				m_kernel = kernel;
				// Starts as an anonymous principal with an empty name and no roles, so every role
				// check fails until a principal is injected.
				m_currentPrincipal = new GenericPrincipal(new GenericIdentity(string.Empty),
				                                         new string[] {});
			}
			finally
			{
				if (m_logger.IsInfoEnabled)
				{
					m_logger.Info("Exiting SecurityManager");
				}
			}
		}

		public string[] GetRoles(string resourceID)
		{
			if (m_logger.IsInfoEnabled)
			{
				m_logger.Info("Entering GetRoles");
			}
			try
			{
				// Reading UserFileURL may create the data folder and copy the default users file
				// on first use.
				var args = new Hashtable {{"userFileURL", UserFileURL}};

				var manager = m_kernel.Resolve<XMLLogonUserManager>(args);

				return manager.GetRolesForResource(resourceID);
			}
			finally
			{
				if (m_logger.IsInfoEnabled)
				{
					m_logger.Info("Exiting GetRoles");
				}
			}
		}

		public void InjectPrincipal(IPrincipal principal)
		{
			if (m_logger.IsInfoEnabled)
			{
				m_logger.Info("Entering InjectPrincipal");
			}
			try
			{
				using (TimedLock.Lock(PrincipalLock))
				{
					m_currentPrincipal = principal;
					using (TimedLock.Lock(LoggedInLock))
					{
						m_isLoggedIn = true;
					}
				}
			}
			finally
			{
				if (m_logger.IsInfoEnabled)
				{
					m_logger.Info("Exiting InjectPrincipal");
				}
			}
		}

		public bool IsResourceAllowed(string resourceID)
		{
			if (m_logger.IsInfoEnabled)
			{
				m_logger.Info("Entering IsResourceAllowed");
			}
			try
			{
				string[] roles = GetRoles(resourceID);
				// An empty role list returns false. The lock is taken once per role, so an
				// injection or logoff between roles can change which principal is tested.
				foreach (string role in roles)
				{
					using (TimedLock.Lock(PrincipalLock))
					{
						if (m_currentPrincipal.IsInRole(role))
						{
							return true;
						}
					}
				}

				return false;
			}
			finally
			{
				if (m_logger.IsInfoEnabled)
				{
					m_logger.Info("Exiting IsResourceAllowed");
				}
			}
		}

		public void PerformLogoff()
		{
			if (m_logger.IsInfoEnabled)
			{
				m_logger.Info("Entering PerformLogoff");
			}
			try
			{
				using (TimedLock.Lock(PrincipalLock))
				{
					if (m_currentPrincipal != null)
					{
						IPrincipal tempPrincipal = m_currentPrincipal;
						// Writes the outgoing user's name to Trace before the principal is
						// replaced.
						System.Diagnostics.Trace.WriteLine("User Logoff:" +
						                                   tempPrincipal.Identity.Name);
					}
				}
				try
				{
					using (TimedLock.Lock(PrincipalLock))
					{
						// Resets to the same anonymous principal the constructor creates; a
						// SecurityException during the reset is logged and not rethrown.
						m_currentPrincipal = new GenericPrincipal(new GenericIdentity(string.Empty),
						                                         new string[] {});
					}
					using (TimedLock.Lock(LoggedInLock))
					{
						m_isLoggedIn = false;
					}
				}
				catch (System.Security.SecurityException exc)
				{
					m_logger.Error("", exc);
				}
			}
			finally
			{
				if (m_logger.IsInfoEnabled)
				{
					m_logger.Info("Exiting PerformLogoff");
				}
			}
		}

		public void PerformLogon(IWin32Window parentWindow)
		{
		}

		public IPrincipal CurrentPrincipal
		{
			get
			{
				using (TimedLock.Lock(PrincipalLock))
				{
					return m_currentPrincipal;
				}
			}
		}

		public bool IsLoggedIn
		{
			get
			{
				using (TimedLock.Lock(LoggedInLock))
				{
					return m_isLoggedIn;
				}
			}
		}

		public string UserFileURL
		{
			get
			{
				// Builds the path under the machine-wide CommonApplicationData folder and two
				// fixed subfolders, ending in users.xml.
				string userFilePath =
					Path.Combine(
						Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), 
                        @"Northwind Instruments");
				userFilePath = Path.Combine(userFilePath, @"Virtui2");
				string userFile = Path.Combine(userFilePath, "users.xml");

				// If users.xml is missing, the folder is created and the copy in the application's
				// startup folder is copied in without overwriting; an existing file is left
				// unchanged.
				if (!File.Exists(userFile))
				{
					if (!Directory.Exists(userFilePath))
					{
						Directory.CreateDirectory(userFilePath);
					}
					File.Copy(Path.Combine(Application.StartupPath, "users.xml"), userFile, false);
				}

				return userFile;
			}
		}
	}
}
