/*
 * Event data carrying a single token string, fixed at construction and exposed as a read-only
 * public field.
 */
using System;

namespace EVTADOR.VIRTUi.UI.Configuration
{
	public class InsertTokenEventArgs : EventArgs
	{
		#region Public 

		#region Members

		public readonly string Token;

		#endregion
		#region Methods

		public InsertTokenEventArgs(string token)
		{
			Token = token;
		}
		#endregion

		#endregion
	}
}
