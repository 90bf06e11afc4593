using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

namespace EVTADOR.Windows.Forms
{
	/// <summary>
	/// Draws theme parts for one control through the framework's VisualStyleRenderer. Open a theme
	/// class (e.g. "BUTTON") before drawing and close it afterwards. Where no theme is active the
	/// name queries return an empty string.
	/// </summary>
	public class XPThemeManager
	{
		#region Member Variables
		private readonly Control m_control;
		private string m_themeClass;
		#endregion //Member Variables

		#region Construction
		public XPThemeManager(Control control)
		{
			m_control = control;
		}
		#endregion //Construction

		#region Static Properties
		/// <summary>
		/// True when the user has visual styles switched on and the system supports them.
		/// </summary>
		public static bool IsAppThemed
		{
			get { return VisualStyleInformation.IsSupportedByOS && VisualStyleInformation.IsEnabledByUser; }
		}

		/// <summary>
		/// True when this application draws its controls with visual styles.
		/// </summary>
		public static bool RenderWithThemes
		{
			get { return Application.RenderWithVisualStyles; }
		}
		#endregion //Static Properties

		#region Public Functions
		public void OpenThemeData(string themeClass)
		{
			m_themeClass = themeClass;
		}

		public void CloseThemeData()
		{
			m_themeClass = null;
		}

		public void DrawThemeBackground(Graphics g, int part, int state, Rectangle bounds, Rectangle clip)
		{
			GetRenderer(part, state).DrawBackground(g, bounds, clip);
		}

		public void DrawThemeParentBackground(Graphics g, Rectangle bounds)
		{
			new VisualStyleRenderer(VisualStyleElement.Button.PushButton.Normal).DrawParentBackground(g, bounds, m_control);
		}

		public Rectangle GetThemeBackgroundContentRect(Graphics g, int part, int state, Rectangle bounds)
		{
			return GetRenderer(part, state).GetBackgroundContentRectangle(g, bounds);
		}

		public Size GetThemePartSize(Graphics g, int part, int state, Rectangle bounds, THEMESIZE size)
		{
			return GetRenderer(part, state).GetPartSize(g, bounds, (ThemeSizeType)size);
		}

		public Color GetThemeColor(int part, int state, int property)
		{
			return GetRenderer(part, state).GetColor((ColorProperty)property);
		}

		/// <summary>
		/// The colour scheme of the current theme (e.g. "NormalColor"), or "" without a theme.
		/// </summary>
		public string GetThemeColorName()
		{
			if (!IsAppThemed)
				return String.Empty;
			return VisualStyleInformation.ColorScheme;
		}

		/// <summary>
		/// The path of the current theme's .msstyles file, or "" without a theme.
		/// </summary>
		public string GetThemeFileName()
		{
			if (!IsAppThemed)
				return String.Empty;
			StringBuilder fileName = new StringBuilder(260);
			if (GetCurrentThemeName(fileName, fileName.Capacity, null, 0, null, 0) != 0)
				return String.Empty;
			return fileName.ToString();
		}
		#endregion //Public Functions

		#region Private Functions
		private VisualStyleRenderer GetRenderer(int part, int state)
		{
			if (m_themeClass == null)
				throw new XPThemeException("No theme data is open.");
			return new VisualStyleRenderer(m_themeClass, part, state);
		}

		[DllImport("uxtheme.dll", CharSet = CharSet.Unicode)]
		private static extern int GetCurrentThemeName(StringBuilder themeFileName, int maxNameChars,
			StringBuilder colorBuff, int maxColorChars, StringBuilder sizeBuff, int maxSizeChars);
		#endregion //Private Functions
	}
}
