using System;

namespace EVTADOR.Windows.Forms.CommandManagement
{
    /// <summary>
    /// Represents the event arguments for the object updated events of the command.
    /// </summary>
	/// <remarks> The <see cref="CommandUpdate"/> method is called to update any command observers
	/// with the current values of <see cref='IsEnabled'/> and <see cref='IsChecked'/>.
	/// This allows the command to be created with its default state and the observer will
	/// reflect the state created by the command.
	/// </remarks>
	public class CommandUpdateEventArgs : System.EventArgs
	{
        #region Private Fields

		/// <summary>
		/// Fixed at construction with no setter, so every observer of one update reads the same
		/// command's state.
		/// </summary>
		private Command m_command;

		#endregion
        #region Constructors/Destructors

        /// <summary> Constructs a new instance of the class.</summary>
        /// <param name="command"> The <see cref='Command'/> this argument is raised
        /// for.</param>
		public CommandUpdateEventArgs(Command command)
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
