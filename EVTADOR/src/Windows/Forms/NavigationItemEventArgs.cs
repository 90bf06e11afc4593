using System;
using System.Windows.Forms;

namespace EVTADOR.Windows.Forms
{
	namespace Navigation
	{
		/// <summary>
		/// EventArgs object for navigation events.
		/// </summary>
		public class NavigationItemEventArgs
		{
			/// <summary>
			/// Gets or Sets a value indicating the clicked item.
			/// </summary>
			public object Item
			{
				// The item is stored as a plain object, so handlers must cast it, typically to
				// INavigationItem. A null value is neither checked nor rejected.
				get { return m_item; }
				set { m_item = value; }
			}
			object m_item;
		}

		/// <summary>
		/// Delegate definition for use with Navigation events.
		/// </summary>
		public delegate void NavigationItemClickEventHandler(object sender, NavigationItemEventArgs e);

	}

}
