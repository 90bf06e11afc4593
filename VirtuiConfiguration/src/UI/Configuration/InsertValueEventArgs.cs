/*
 * Event data carrying a single integer, AsciiValue, fixed at construction and exposed as a
 * read-only public field.
 */
using System;

namespace EVTADOR.VIRTUi.UI.Configuration
{
	public class InsertValueEventArgs : EventArgs
	{
		#region Public 

		#region Members

		public readonly int AsciiValue;

		#endregion
		#region Methods

		public InsertValueEventArgs(int asciiValue)
		{
			AsciiValue = asciiValue;
		}
		#endregion

		#endregion
	}
}
