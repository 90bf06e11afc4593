/*
 * Holds the current user for the application and answers access checks. PerformLogon resolves a
 * logon form from the Castle kernel, authenticates its credentials against the XML user file
 * located by UserFileURL, and stores the resulting principal and logged-in flag; PerformLogoff
 * resets both to an anonymous principal with no roles. IsResourceAllowed asks the XML user manager
 * which roles may use a resource and tests each one against the current principal. The principal
 * and the flag each have their own TimedLock object, and every method that sets both writes the
 * principal first.
 */
using System;
using System.Windows.Forms;
using EVTADOR.Windows.Forms.Security;
using EVTADOR.Security;
using EVTADOR.Threading;
using System.Security.Principal;
using System.Security;
using System.Diagnostics;
using System.Collections;
using Castle.MicroKernel;
using log4net;
using System.Reflection;
using Castle.Windsor;

namespace EVTADOR.VIRTUi
{
	#region SecurityManager
	public class SecurityManager : ISecurityManager
	{
		/// <summary>
		/// Guards only m_isLoggedIn; InjectPrincipal takes it while holding PrincipalLock, so code
		/// that needs both should take PrincipalLock first to keep the order consistent.
		/// </summary>
		private object LoggedInLock = new object();
		private object PrincipalLock = new object();

		private bool m_isLoggedIn;

		/// <summary>
		/// Starts as an anonymous principal with an empty name and no roles, so role checks before
		/// logon return false instead of reaching null.
		/// </summary>
		private IPrincipal m_currentPrincipal;

		private readonly IKernel m_kernel;

		private static readonly ILog m_logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		public SecurityManager(IKernel kernel)
		{
			if(m_logger.IsInfoEnabled)
			{
				m_logger.Info("Entering SecurityManager");
			}
			try
			{
				// Checked up front because logon and every role lookup resolve components through
				// this kernel.
				if(kernel == null)
				{
					throw new ArgumentNullException("kernel can not be null.");
				}

				m_kernel = kernel;
				m_currentPrincipal = new GenericPrincipal(new GenericIdentity(""), new string[] {});
			}
			finally
			{
				if(m_logger.IsInfoEnabled)
				{
					m_logger.Info("Exiting SecurityManager");
				}
			}
		}

		public string[] GetRoles(string resourceID)
		{
			if(m_logger.IsInfoEnabled)
			{
				m_logger.Info("Entering GetRoles");
			}
			try
			{
				// Castle matches the key userFileURL to the manager's constructor parameter;
				// reading UserFileURL may first create the folder and copy the default users.xml.
				Hashtable arguments = new Hashtable();
				arguments.Add("userFileURL", UserFileURL);
				XMLLogonUserManager logonManager = m_kernel.Resolve<XMLLogonUserManager>(arguments);

				return logonManager.GetRolesForResource(resourceID);
			}
			finally
			{
				if(m_logger.IsInfoEnabled)
				{
					m_logger.Info("Exiting GetRoles");
				}
			}
		}

		public void InjectPrincipal(IPrincipal principal)
		{
			if(m_logger.IsInfoEnabled)
			{
				m_logger.Info("Entering InjectPrincipal");
			}
			try
			{
				using(TimedLock.Lock(PrincipalLock))
				{
					m_currentPrincipal = principal;
					using(TimedLock.Lock(LoggedInLock))
					{
						m_isLoggedIn = true;
					}
				}
			}
			finally
			{
				if(m_logger.IsInfoEnabled)
				{
					m_logger.Info("Exiting InjectPrincipal");
				}
			}
		}

		public bool IsResourceAllowed(string resourceID)
		{
			if(m_logger.IsInfoEnabled)
			{
				m_logger.Info("Entering IsResourceAllowed");
			}
			try
			{
				// Example: if the resource allows Administrator and Dealer and the user is a
				// Dealer, the first test fails and the second returns true; an empty role list
				// returns false.
				string[] roles = GetRoles(resourceID);

				for(int i = 0; i < roles.Length; i++)
				{
					// The lock covers one role test at a time, so the principal may change between
					// iterations.
					using(TimedLock.Lock(PrincipalLock))
					{
						if(m_currentPrincipal.IsInRole(roles[i]))
						{
							return true;
						}
					}
				}

				// No roles matched
				return false;
			}
			finally
			{
				if(m_logger.IsInfoEnabled)
				{
					m_logger.Info("Exiting IsResourceAllowed");
				}
			}
		}

		public void PerformLogoff()
		{
			if(m_logger.IsInfoEnabled)
			{
				m_logger.Info("Entering PerformLogoff");
			}
			try
			{
				// Reads the departing user's name only for the trace output; the principal is
				// replaced in a separate locked step below.
				using(TimedLock pl = TimedLock.Lock(PrincipalLock))
				{
					if(m_currentPrincipal != null)
					{
						IPrincipal tmpPrincipal = m_currentPrincipal;

						Trace.WriteLine("User Logoff:" + tmpPrincipal.Identity.Name);
					}
				}

				try
				{
					using(TimedLock pl = TimedLock.Lock(PrincipalLock))
					{
						// An anonymous, role-less principal rather than null keeps
						// CurrentPrincipal and IsResourceAllowed usable after logoff.
						m_currentPrincipal = new GenericPrincipal(new GenericIdentity(""), new string[] {});
					}
					using(TimedLock ll = TimedLock.Lock(LoggedInLock))
					{
						m_isLoggedIn = false;
					}
				}
				catch(SecurityException se)
				{
					m_logger.Error("", se);
				}
			}
			finally
			{
				if(m_logger.IsInfoEnabled)
				{
					m_logger.Info("Exiting PerformLogoff");
				}
			}
		}

		public void PerformLogon(IWin32Window parentWindow)
		{
			if(m_logger.IsInfoEnabled)
			{
				m_logger.Info("Entering PerformLogon");
			}
			try
			{
				// The form is resolved on each call and handed back to the kernel in the finally
				// below, whether the dialog is cancelled, accepted or the logon fails.
				ILogonForm logonForm = m_kernel.Resolve<ILogonForm>();
				try
				{
					logonForm.ResourceDescription = global::EVTADOR.VIRTUi.Properties.Resources.LoginToAccessVirtuiConfigurationSettings;

					// Cancelling the dialog leaves the current principal and logged-in flag
					// unchanged.
					if(logonForm.ShowDialog(parentWindow) == DialogResult.OK)
					{
						Hashtable arguments = new Hashtable();
						arguments.Add("userFileURL", UserFileURL);
						XMLLogon xmlLogon = m_kernel.Resolve<XMLLogon>(arguments);

						try
						{
							IPrincipal principal = EVTADOR.Security.Logon.DoLogon(logonForm.UserName, logonForm.Password, xmlLogon, xmlLogon);
							try
							{
								using(TimedLock pl = TimedLock.Lock(PrincipalLock))
								{
									m_currentPrincipal = principal;
								}

								using(TimedLock pl = TimedLock.Lock(LoggedInLock))
								{
									m_isLoggedIn = true;
								}
							}
							catch(SecurityException se)
							{
								// Every failure path here and in the catches below logs the error,
								// shows a message and calls PerformLogoff, so a failed logon also
								// ends any earlier session.
								m_logger.Error("Security Exception", se);
								MessageBox.Show(parentWindow, EVTADOR.VIRTUi.Properties.Resources.UnableToLogonTheFollowingErrorOccured + se.Message, "Security Exception", MessageBoxButtons.OK, MessageBoxIcon.Error);
								PerformLogoff();
							}
						}
						catch(AuthorizationException logonEx1)
						{
							m_logger.Error("Logon Authorization Exception", logonEx1);
							MessageBox.Show(parentWindow, global::EVTADOR.VIRTUi.Properties.Resources.AuthorizationDenied, global::EVTADOR.VIRTUi.Properties.Resources.InvalidUserCredentials, MessageBoxButtons.OK, MessageBoxIcon.Warning);
							PerformLogoff();
						}
						catch(EVTADOR.Security.AuthenticationException logonEx2)
						{
							m_logger.Error("Logon Authentication Exception", logonEx2);
							MessageBox.Show(parentWindow, global::EVTADOR.VIRTUi.Properties.Resources.AuthenticationDenied, global::EVTADOR.VIRTUi.Properties.Resources.InvalidUserCredentials, MessageBoxButtons.OK, MessageBoxIcon.Warning);
							PerformLogoff();
						}
						catch(Exception logonEx3)
						{
							m_logger.Error("Logon Generic Exception", logonEx3);
							MessageBox.Show(parentWindow, global::EVTADOR.VIRTUi.Properties.Resources.InvalidUserCredentials, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
							PerformLogoff();
						}
					}
				}
				finally
				{
					m_kernel.ReleaseComponent(logonForm);
				}
			}
			finally
			{
				if(m_logger.IsInfoEnabled)
				{
					m_logger.Info("Exiting PerformLogon");
				}
			}
		}

		public IPrincipal CurrentPrincipal
		{
			get
			{
				IPrincipal tmpPrincipal;

				// The caller gets the reference as it was under the lock; a later logon or logoff
				// replaces the field and does not alter the returned object.
				using(TimedLock pl = TimedLock.Lock(PrincipalLock))
				{
					tmpPrincipal = m_currentPrincipal;
				}

				return tmpPrincipal;
			}
		}

		public bool IsLoggedIn
		{
			get
			{
				bool loggedIn;

				using(TimedLock ll = TimedLock.Lock(LoggedInLock))
				{
					loggedIn = m_isLoggedIn;
				}

				return loggedIn;
			}
		}

		public string UserFileURL
		{
			get
			{
				// Builds a path under the common application data folder. On first use it creates
				// the folder if needed and copies the users.xml found next to the executable; if
				// that file is absent, File.Copy throws and the getter fails.
				string applicationPath = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Contoso Instruments");
				applicationPath = System.IO.Path.Combine(applicationPath, "Virtui2");
				string userFile = System.IO.Path.Combine(applicationPath, "users.xml");

				if(!System.IO.File.Exists(userFile))
				{
					if(!System.IO.Directory.Exists(applicationPath))
					{
						System.IO.Directory.CreateDirectory(applicationPath);
					}

					// copy the file into the directory
					System.IO.File.Copy(System.IO.Path.Combine(Application.StartupPath, "users.xml"), userFile, false);
				}

				return userFile;
			}
		}
	}
	#endregion //SecurityManager

	#region VirtuiRoles
	public class VirtuiRoles : EVTADOR.Security.Roles
	{
		public enum Roles {Administrator, Dealer, User};

		public VirtuiRoles()
		{
			// Registers the enum member names Administrator, Dealer and User, in that order, as
			// the base class's role list.
			base.SetRolesList(new string[] {Roles.Administrator.ToString(), Roles.Dealer.ToString(), Roles.User.ToString()});
		}
	}
	#endregion //VirtuiRoles
}
