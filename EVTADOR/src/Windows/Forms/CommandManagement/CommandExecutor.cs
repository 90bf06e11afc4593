using System.Collections;

namespace EVTADOR.Windows.Forms.CommandManagement
{
    /// <summary>
    /// Base CommandExecutor implementation. This base class provides the Command instance support (which is the same for all executor
    /// implmentations) and is shared by derivatives.
    /// </summary>
    public abstract class CommandExecutor
	{
		#region Protected Fields

		/// <summary>
		/// Hashtable used to store the link between the command executor instance (object) that executes the command, and the command
		/// that is being executed.
		/// </summary>
		protected Hashtable hashInstances = new Hashtable();

		#endregion
		
        #region Public Abstract Methods (implemented by derived classes)

        /// <summary>
        /// Indicate whether this command executor should enable its instance item or not.
        /// </summary>
        /// <param name="item">The object to enable or disable.</param>
        /// <param name="bEnable">Indicate whether to enable the object.</param>
        public abstract void Enable(object item, bool bEnable);

		/// <summary>
		/// Indicate whether this command executor should check its instance item or not.
		/// </summary>
		/// <param name="item">The object to check or uncheck.</param>
		/// <param name="bCheck">Indicate whether to check the object.</param>
        public abstract void Check(object item, bool bCheck);
        #endregion

        #region Public Virtual Methods

        /// <summary>
        /// Handles event for new instance being added to the Command.
        /// </summary>
        /// <param name="item">The object.</param>
        /// <param name="cmd">The Command object that the object is bound with.</param>
        public virtual void InstanceAdded(object item, Command cmd)
		{
			// Hashtable.Add throws for a null item, or for an item already added, so each item can
			// be bound to only one command, and only once.
			hashInstances.Add(item, cmd);
		}
		#endregion
		#region Protected Methods

		/// <summary>
		/// Gets the <see cref='Command'/> for the instance.
		/// </summary>
		/// <param name="item">
		/// The item to look up the executing <c>Command</c> object for.
		/// </param>
		/// <returns>
		/// The command bound to the item, or <c>null</c> if there is none.
		/// </returns>
        protected Command GetCommandForInstance(object item)
        {
            // Gives null for an item that was never added, and also for a stored value that is not
            // a Command.
            return hashInstances[item] as Command;
        }
        #endregion
    }
}
