using System;
using System.Collections;
using System.Windows.Forms;

namespace EVTADOR.Windows.Forms.CommandManagement
{
	/// <summary>
	/// Holds a form's commands by tag, and runs every command's update handler whenever the
	/// application goes idle, so the bound items follow the form's state.
	/// </summary>
	public class CommandManager : IDisposable
	{
		#region Private Fields
		private readonly CommandList m_commands;
		private readonly Hashtable m_executors = new Hashtable();
		#endregion

		#region Constructors
		public CommandManager()
		{
			m_commands = new CommandList(this);
			m_executors.Add(typeof(MenuItem), new MenuCommandExecutor());
			m_executors.Add(typeof(ToolBarButton), new ToolbarCommandExecutor());
			m_executors.Add(typeof(ToolStripMenuItem), new ToolStripMenuItemCommandExecutor());
			m_executors.Add(typeof(ToolStripButton), new ToolStripButtonCommandExecutor());
			Application.Idle += new EventHandler(OnIdle);
		}
		#endregion

		#region Public Properties
		public CommandList Commands
		{
			get { return m_commands; }
		}
		#endregion

		#region Public Methods
		public void Dispose()
		{
			Application.Idle -= new EventHandler(OnIdle);
		}
		#endregion

		#region Internal Methods
		/// <summary>
		/// The executor for the item's type (or the nearest base type that has one).
		/// </summary>
		internal CommandExecutor GetExecutor(object item)
		{
			for (Type type = item.GetType(); type != null; type = type.BaseType)
			{
				CommandExecutor executor = m_executors[type] as CommandExecutor;
				if (executor != null)
					return executor;
			}
			throw new ArgumentException("No command executor for " + item.GetType().FullName);
		}
		#endregion

		#region Event Handlers
		private void OnIdle(object sender, EventArgs e)
		{
			foreach (Command command in m_commands)
			{
				command.ProcessUpdates();
			}
		}
		#endregion

		#region CommandList
		/// <summary>
		/// The commands of one manager, looked up by tag.
		/// </summary>
		public class CommandList : CollectionBase
		{
			private readonly CommandManager m_manager;

			internal CommandList(CommandManager manager)
			{
				m_manager = manager;
			}

			public void Add(Command command)
			{
				command.m_manager = m_manager;
				List.Add(command);
			}

			public Command this[string tag]
			{
				get
				{
					foreach (Command command in List)
					{
						if (command.Tag == tag)
							return command;
					}
					return null;
				}
			}
		}
		#endregion
	}
}
