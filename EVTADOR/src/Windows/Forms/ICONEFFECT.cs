using System.Drawing;
using System.Windows.Forms;

namespace EVTADOR.Windows.Forms
{
	/// <summary>
	/// Icon Effects
	/// </summary>
	public enum ICONEFFECT
	{
		/// <summary>
		/// None will result in the effect being treated as a normal ImageList.
		/// </summary>
		ICE_NONE = 0,
		/// <summary>
		/// Glow effect.
		/// </summary>
		ICE_GLOW   = 0x01,
		/// <summary>
		/// Shadow effect.
		/// </summary>
		ICE_SHADOW = 0x02,
		/// <summary>
		/// Pulse effect.
		/// </summary>
		ICE_PULSE  = 0x03,
		/// <summary>
		/// Alpha effect.
		/// </summary>
		ICE_ALPHA  = 0x04,
	}
}
