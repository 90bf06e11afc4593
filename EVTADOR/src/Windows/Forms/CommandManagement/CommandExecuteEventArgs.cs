using System;

namespace EVTADOR.Windows.Forms.CommandManagement
{
	/// <summary> Represents a single event arguments instance for the CommandExecute delegate.
	/// </summary>
	/// <remarks> The CommandExecute delegate is fired each time one of the Commands
	/// Execute methods are called, specifically the Execute method. This allows
	/// observers of the command to respond to the execution. For example, a control
	/// observer (like the Button) may be disabled to prevent further command execution.
	/// In this case (for example), the Button disables itself with a call to
	/// <see cref='IsEnabled'/> and subsequently uses the <see cref='CommandUpdate'/> method
	/// to initiate a shift in the displayed state of the command to which it observes.
	/// This way, the Button will appear disabled and the Command will be made aware.</remarks>
	public class CommandExecuteEventArgs : System.EventArgs
	{
        #region Private Fields

		/// <summary>
		/// Fixed at construction with no setter, so every handler of one event sees the same
		/// command. A null passed in is kept and returned as is.
		/// </summary>
		private Command m_command;

        #endregion
        #region Constructors/Destructors

        /// <summary> Constructs a new instance of the class.</summary>
        /// <param name="command"> The <see cref='Command'/> this argument is raised
        /// for.</param>
        public CommandExecuteEventArgs(Command command)
		{
			m_command = command;
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// Represents the Command this arguments instance is fired for.
        /// </summary>
		public Command Command
		{
			get
			{
				return m_command;
			}
        }
        #endregion
    }
}
