// Stand-in for NDde.DdeContext: the DDE message-loop context; nothing to hold without Windows DDE.
namespace NDde
{
	/// <summary>
	/// The context a <see cref="DdeServer" /> runs in.
	/// </summary>
	public class DdeContext
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="DdeContext" /> class.
		/// </summary>
		public DdeContext() { }
	}
}
