using System;
using System.Collections;

namespace EVTADOR.Windows.Forms.CommandManagement
{
	/// <summary>
	/// A named action bound to any number of UI items (menu items, toolbar buttons, tool strip
	/// items). Clicking an item runs the execute handler; the update handler sets the command's
	/// state, which every bound item then shows.
	/// </summary>
	public class Command
	{
		#region Delegates
		public delegate void ExecuteEventHandler(object sender, CommandExecuteEventArgs e);
		public delegate void UpdateEventHandler(object sender, CommandUpdateEventArgs e);
		#endregion

		#region Private Fields
		private readonly string m_tag;
		private readonly ExecuteEventHandler m_execute;
		private readonly UpdateEventHandler m_update;
		private readonly CommandInstanceList m_instances;
		private bool m_enabled = true;
		internal CommandManager m_manager;
		#endregion

		#region Constructors
		public Command(string tag, ExecuteEventHandler execute, UpdateEventHandler update)
		{
			m_tag = tag;
			m_execute = execute;
			m_update = update;
			m_instances = new CommandInstanceList(this);
		}
		#endregion

		#region Public Properties
		public string Tag
		{
			get { return m_tag; }
		}

		/// <summary>
		/// Enables or disables every bound item.
		/// </summary>
		public bool Enabled
		{
			get { return m_enabled; }
			set
			{
				m_enabled = value;
				foreach (object item in m_instances)
				{
					m_instances.GetExecutor(item).Enable(item, value);
				}
			}
		}

		/// <summary>
		/// The UI items bound to this command.
		/// </summary>
		public CommandInstanceList CommandInstances
		{
			get { return m_instances; }
		}
		#endregion

		#region Public Methods
		/// <summary>
		/// Runs the execute handler.
		/// </summary>
		public void Execute()
		{
			if (m_execute != null)
				m_execute(this, new CommandExecuteEventArgs(this));
		}

		/// <summary>
		/// Runs the update handler, which sets the command's state.
		/// </summary>
		public void ProcessUpdates()
		{
			if (m_update != null)
				m_update(this, new CommandUpdateEventArgs(this));
		}
		#endregion

		#region CommandInstanceList
		/// <summary>
		/// The items bound to one command; adding an item hooks it up through the executor for
		/// its type.
		/// </summary>
		public class CommandInstanceList : CollectionBase
		{
			private readonly Command m_command;

			internal CommandInstanceList(Command command)
			{
				m_command = command;
			}

			public void Add(object[] items)
			{
				foreach (object item in items)
				{
					List.Add(item);
				}
			}

			internal CommandExecutor GetExecutor(object item)
			{
				return m_command.m_manager.GetExecutor(item);
			}

			protected override void OnInsertComplete(int index, object value)
			{
				CommandExecutor executor = GetExecutor(value);
				executor.InstanceAdded(value, m_command);
				executor.Enable(value, m_command.m_enabled);
			}
		}
		#endregion
	}
}
