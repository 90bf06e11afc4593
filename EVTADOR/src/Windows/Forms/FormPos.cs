using System;
using System.Windows.Forms;
using EVTADOR.Settings;
using EVTADOR.Support;

namespace EVTADOR.Windows.Forms
{
	/// <summary>
	/// Provides the methods for saving and restoring the position of
	/// a windows form, a page in a some kind of tab control or any other object 
	/// within a particular window.
	/// </summary>
	public class FormPos
	{
		private const string DEFAULT_FILE_NAME = "formpos.xml";

		private string m_settingsFile;
		private Form m_form;

		/// <summary>
		/// Initializes a new instance of the <see cref="FormPos" /> class.
		/// The settings file will be in Application.UserAppDataPath
		/// </summary>
		public FormPos()
		{
			m_form = null;
			m_settingsFile = AppUtility.AddFinalSlash( Application.UserAppDataPath ) + DEFAULT_FILE_NAME;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="FormPos" /> class.
		/// </summary>
		/// <param name="form">The form to control.</param>
		public FormPos( Form form ) : this()
		{
			m_form = form;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="FormPos" /> class.
		/// </summary>
		/// <param name="form">The form to control.</param>
		/// <param name="settingsFile">Path to the settings file.</param>
		public FormPos( Form form, string settingsFile ) : this()
		{
			m_form = form;
			m_settingsFile = settingsFile;
		}

		/// <summary>
		/// Positions the form in the center of the reference window.
		/// </summary>
		public void CenterForm()
		{
			if( m_form == null )
			{
				throw new Exception( "Form Reference Required" );
			}

			int	parentWidth  = Screen.PrimaryScreen.WorkingArea.Width;
			int	parentHeight = Screen.PrimaryScreen.WorkingArea.Height;
			// The width and height passed here are half the working area, and the top-left is
			// computed from that new size. For example, on a 1920x1040 area the form is placed
			// at (480,260) and resized to 960x520.
			m_form.SetDesktopBounds( ( parentWidth - parentWidth / 2 ) / 2, ( parentHeight - parentHeight / 2 ) / 2, parentWidth / 2, parentHeight / 2 );
		}

		/// <summary>
		/// Centers the form.
		/// </summary>
		/// <param name="positionOnly">if set to <c>true</c> [position only].</param>
		public void CenterForm( bool positionOnly )
		{
			if( m_form == null )
			{
				throw new Exception( "Form Reference Required" );
			}

			int	parentWidth  = Screen.PrimaryScreen.WorkingArea.Width;
			int	parentHeight = Screen.PrimaryScreen.WorkingArea.Height;
			if( positionOnly )
			{
				// This only moves the form and leaves its size as it is. For example, on a
				// 1920x1040 area a 400x300 form lands at (760,370).
				m_form.Location = new System.Drawing.Point( parentWidth / 2 - m_form.Width / 2, parentHeight / 2 - m_form.Height / 2 );
			}
			else
			{
				this.CenterForm();
			}
		}

		/// <summary>
		/// Centers a form on the screen
		/// </summary>
		/// <param name="form"></param>
		public static void CenterForm( Form form )
		{
			if( form == null )
			{
				throw new Exception( "Form Reference Required" );
			}

			int	parentWidth  = Screen.PrimaryScreen.WorkingArea.Width;
			int	parentHeight = Screen.PrimaryScreen.WorkingArea.Height;
			// The same rule applies as in the instance version: the form is resized to half the
			// working area, and the position is computed from that new size.
			form.SetDesktopBounds( ( parentWidth - parentWidth / 2 ) / 2, ( parentHeight - parentHeight / 2 ) / 2, parentWidth / 2, parentHeight / 2 );
		}

		/// <summary>
		/// Centers a form on the screen.
		/// </summary>
		/// <param name="form"></param>
		/// <param name="positionOnly">Only adjust the position of the form. Leave the size alone.</param>
		public static void CenterForm( Form form, bool positionOnly )
		{
			if( form == null )
			{
				throw new Exception( "Form Reference Required" );
			}

			int	parentWidth  = Screen.PrimaryScreen.WorkingArea.Width;
			int	parentHeight = Screen.PrimaryScreen.WorkingArea.Height;
			if( positionOnly )
			{
				// This only moves the form. The integer division rounds the top-left corner down
				// by up to one pixel.
				form.Location = new System.Drawing.Point( parentWidth / 2 - form.Width / 2, parentHeight / 2 - form.Height / 2 );
			}
			else
			{
				CenterForm( form );
			}
		}

		/// <summary>
		/// Restore form position/size from SettingsFile
		/// </summary>
		/// <returns>Returns true if form position was restored</returns>
		public bool RestoreForm()
		{
			if( m_form == null )
			{
				throw new Exception( "Form Reference Required" );
			}

			if( m_settingsFile.Length == 0 )
			{
				throw new Exception( "SettingsFile required" );
			}

			int		top, left, width, height;
			bool	returnValue;
			XmlSettings oSettings = new XmlSettings( "", m_settingsFile );
			// The "!" default is a sentinel that means no entry is stored for this form. In that
			// case the method returns false without touching the form.
			if( oSettings.GetSetting( "FormPos", m_form.Name + ".Top", "!" ) != "!" )
			{
				try
				{
					// The values are stored under the form's Name, so two forms with the same Name
					// share one entry. A value that is not a base-10 integer throws, which is
					// caught below and makes the method return false.
					top    = System.Convert.ToInt32( oSettings.GetSetting( "FormPos", m_form.Name + ".Top", 50.ToString( System.Globalization.CultureInfo.InvariantCulture ) ), 10 );
					left   = System.Convert.ToInt32( oSettings.GetSetting( "FormPos", m_form.Name + ".Left", 50.ToString( System.Globalization.CultureInfo.InvariantCulture ) ), 10 );
					width  = System.Convert.ToInt32( oSettings.GetSetting( "FormPos", m_form.Name + ".Width", m_form.Width.ToString( System.Globalization.CultureInfo.InvariantCulture ) ), 10 );
					height = System.Convert.ToInt32( oSettings.GetSetting( "FormPos", m_form.Name + ".Height", m_form.Height.ToString( System.Globalization.CultureInfo.InvariantCulture ) ), 10 );

					// trap invalid values
					if( top < 0 || left < 0 )
					{
						top  = 0;
						left = 0;
					}

					// The stored Top value is used as X and Left as Y. This mirrors SaveForm,
					// which writes X under Top and Y under Left, so each value round-trips to the
					// same coordinate.
					m_form.Location = new System.Drawing.Point( top, left );
					// Only forms with a maximize box get their size back. A fixed-size dialog
					// keeps its designed size.
					if( m_form.MaximizeBox )
					{
						// ClientSize is restored, which matches what SaveForm writes, so the
						// border and caption sizes are not added twice.
						m_form.ClientSize = new System.Drawing.Size( width, height );
					}
					returnValue = true;
				}
				catch
				{
					returnValue = false;
				}
			}
			else
			{
				return false;
			}
			return returnValue;
		}

		/// <summary>
		/// Restore form position/size from SettingsFile
		/// </summary>
		/// <param name="useDefault"></param>
		/// <returns>Returns true if form position has been restored.</returns>
		public bool RestoreForm( bool useDefault )
		{
			if( m_form == null )
			{
				throw new Exception( "Form Reference Required" );
			}

			if( m_settingsFile.Length == 0 )
			{
				throw new Exception( "SettingsFile required" );
			}

			int		top, left, width, height;
			bool	returnValue;
			XmlSettings oSettings = new XmlSettings( "", m_settingsFile );
			// With useDefault set to true, the form is positioned even when nothing is stored. It
			// then goes to (50,50) with its current size. The non-short-circuit | still reads the
			// Top entry in that case.
			if( oSettings.GetSetting( "FormPos", m_form.Name + ".Top", "!" ) != "!" | useDefault )
			{
				try
				{
					top    = System.Convert.ToInt32( oSettings.GetSetting( "FormPos", m_form.Name + ".Top", 50.ToString( System.Globalization.CultureInfo.InvariantCulture ) ), 10 );
					left   = System.Convert.ToInt32( oSettings.GetSetting( "FormPos", m_form.Name + ".Left", 50.ToString( System.Globalization.CultureInfo.InvariantCulture ) ), 10 );
					width  = System.Convert.ToInt32( oSettings.GetSetting( "FormPos", m_form.Name + ".Width", m_form.Width.ToString( System.Globalization.CultureInfo.InvariantCulture ) ), 10 );
					height = System.Convert.ToInt32( oSettings.GetSetting( "FormPos", m_form.Name + ".Height", m_form.Height.ToString( System.Globalization.CultureInfo.InvariantCulture ) ), 10 );

					// trap invalid values
					if( top < 0 || left < 0 )
					{
						top  = 0;
						left = 0;
					}
					
					m_form.Location = new System.Drawing.Point( top, left );
					if( m_form.MaximizeBox )
					{
						m_form.ClientSize = new System.Drawing.Size( width, height );
					}
					returnValue = true;
				}
				catch
				{
					returnValue = false;
				}
			}
			else
			{
				return false;
			}
			return returnValue;
		}

		/// <summary>
		/// Restore form position/size from settings file
		/// </summary>
		/// <param name="form">The form.</param>
		/// <param name="settingsFile">Name of the settings file.</param>
		/// <returns>Returns true if form position has been restored.</returns>
		public static bool RestoreForm( Form form, string settingsFile )
		{
			if( form == null )
			{
				throw new Exception( "Form Reference Required" );
			}

			// A null settingsFile throws NullReferenceException here, not the message below.
			if( settingsFile.Length == 0 )
			{
				throw new Exception( "SettingsFile required" );
			}

			int		top, left, width, height;
			bool	returnValue;
			XmlSettings oSettings = new XmlSettings( "", settingsFile );
			if( oSettings.GetSetting( "FormPos", form.Name + ".Top", "!" ) != "!" )
			{
				try
				{
					top    = System.Convert.ToInt32( oSettings.GetSetting( "FormPos", form.Name + ".Top", 50.ToString( System.Globalization.CultureInfo.InvariantCulture ) ), 10 );
					left   = System.Convert.ToInt32( oSettings.GetSetting( "FormPos", form.Name + ".Left", 50.ToString( System.Globalization.CultureInfo.InvariantCulture ) ), 10 );
					width  = System.Convert.ToInt32( oSettings.GetSetting( "FormPos", form.Name + ".Width", form.Width.ToString( System.Globalization.CultureInfo.InvariantCulture ) ), 10 );
					height = System.Convert.ToInt32( oSettings.GetSetting( "FormPos", form.Name + ".Height", form.Height.ToString( System.Globalization.CultureInfo.InvariantCulture ) ), 10 );

					// trap invalid values
					if( top < 0 || left < 0 )
					{
						top  = 0;
						left = 0;
					}

					form.Location = new System.Drawing.Point( top, left );
					if( form.MaximizeBox )
					{
						form.ClientSize = new System.Drawing.Size( width, height );
					}
					returnValue = true;
				}
				catch
				{
					returnValue = false;
				}
			}
			else
			{
				return false;
			}
			return returnValue;
		}

		/// <summary>
		/// Restore form position/size from settings file
		/// </summary>
		/// <param name="form">The form.</param>
		/// <returns>Returns true if form position has been restored.</returns>
		public static bool RestoreForm( Form form )
		{
			// The path is the same per-user file that the parameterless constructor uses, so the
			// static and instance calls share stored entries.
			string sFile = AppUtility.AddFinalSlash( Application.UserAppDataPath ) + DEFAULT_FILE_NAME;
			return RestoreForm( form, sFile );
		}

		/// <summary>
		/// Writes the current form position/size to the settings file
		/// </summary>
		public void SaveForm()
		{
			if( m_form == null )
			{
				throw new Exception( "Form Reference Required" );
			}

			if( m_settingsFile.Length == 0 )
			{
				throw new Exception( "SettingsFile required" );
			}

			// A minimized form reports an off-screen location, so nothing is saved and the last
			// normal position is kept. A maximized form is still saved, with its maximized bounds.
			if( m_form.WindowState != FormWindowState.Minimized )
			{
				XmlSettings oSettings = new XmlSettings( "", m_settingsFile );
				oSettings.SaveSetting( "FormPos", m_form.Name + ".Top", m_form.Location.X.ToString( System.Globalization.CultureInfo.InvariantCulture ) );
				oSettings.SaveSetting( "FormPos", m_form.Name + ".Left", m_form.Location.Y.ToString( System.Globalization.CultureInfo.InvariantCulture ) );
				oSettings.SaveSetting( "FormPos", m_form.Name + ".Width", m_form.ClientSize.Width.ToString( System.Globalization.CultureInfo.InvariantCulture ) );
				oSettings.SaveSetting( "FormPos", m_form.Name + ".Height", m_form.ClientSize.Height.ToString( System.Globalization.CultureInfo.InvariantCulture ) );
			}
		}

		/// <summary>
		/// Writes the current form position/size to the settings file
		/// </summary>
		/// <param name="form">The form.</param>
		/// <param name="settingsFile">Name of the settings file.</param>
		public static void SaveForm( Form form, string settingsFile )
		{
			if( form == null )
			{
				throw new Exception( "Form Reference Required" );
			}

			if( settingsFile.Length == 0 )
			{
				throw new Exception( "SettingsFile required" );
			}

			if( form.WindowState != FormWindowState.Minimized )
			{
				XmlSettings oSettings = new XmlSettings( "", settingsFile );
				oSettings.SaveSetting( "FormPos", form.Name + ".Top", form.Location.X.ToString( System.Globalization.CultureInfo.InvariantCulture ) );
				oSettings.SaveSetting( "FormPos", form.Name + ".Left", form.Location.Y.ToString( System.Globalization.CultureInfo.InvariantCulture ) );
				oSettings.SaveSetting( "FormPos", form.Name + ".Width", form.ClientSize.Width.ToString( System.Globalization.CultureInfo.InvariantCulture ) );
				oSettings.SaveSetting( "FormPos", form.Name + ".Height", form.ClientSize.Height.ToString( System.Globalization.CultureInfo.InvariantCulture ) );
			}
		}

		/// <summary>
		/// Writes the current form position/size to the settings file
		/// </summary>
		/// <param name="form">The form.</param>
		public static void SaveForm( Form form )
		{
			string sFile = AppUtility.AddFinalSlash( Application.UserAppDataPath ) + DEFAULT_FILE_NAME;
			SaveForm( form, sFile );
		}


		/// <summary>
		/// Gets or sets the settings file where form positions will be saved and restored.
		/// </summary>
		/// <value>The settings file.</value>
		public string SettingsFile
		{
			get
			{
				return m_settingsFile;
			}
			set
			{
				m_settingsFile = value;
			}
		}

		/// <summary>
		/// Gets or sets the form that this FormPos instance manages.
		/// </summary>
		/// <value>The form.</value>
		public Form Form
		{
			get
			{
				return m_form;
			}
			set
			{
				m_form = value;
			}
		}
	}
}
