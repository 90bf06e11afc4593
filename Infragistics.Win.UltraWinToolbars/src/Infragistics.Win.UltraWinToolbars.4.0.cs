using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using System.Drawing;
using System.Security.Permissions;

using Infragistics.Win.Printing;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win;
using Infragistics.Win.UltraWinToolbars.Design;

namespace Infragistics.Win.UltraWinToolbars
{
    #region ToolEnumerator
	/// <summary>
	/// Class that allows an enumerator to iterate through a collection of Tool objects
	/// </summary>
    [ SuppressMessage( "Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling" ) ]
    public class ToolEnumerator : Infragistics.Shared.DisposableObjectEnumeratorBase
	{
		
		/// <summary>
		/// Initializes a new instance of the ToolEnumerator class.
		/// </summary>
		/// <param name="tools">ToolsCollection on which to base the enumerator.</param>
        public ToolEnumerator( ToolsCollectionBase tools ) : base( tools )
		{	
		}

        /// <summary>
        /// Returns the object in the collection at the current 
        /// position of the enumerator.
        /// </summary>
        public ToolBase Current
        {
            get
            {
                return (ToolBase)( (System.Collections.IEnumerator)this ).Current;
            }
        }
    }
    #endregion // ToolEnumerator

    #region RootToolsCollection
    /// <summary>
    /// A collection of <see cref="ToolBase"/> objects.
    /// </summary>
    [ SuppressMessage( "Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling" ) ]
    [Serializable()]
    public class RootToolsCollection : ToolsCollectionBase, ISerializable
    {
        /// <summary>
        /// Starting size for the manager's root tool list, returned through InitialCapacity.
        /// </summary>
        private int initialCapacity = 70;

        #region Constructor
        internal RootToolsCollection( IToolsCollectionOwner owner )
            : base( owner )
        {
        }
		#endregion Constructor

        #region Base Class Overrides

        #region Deserialize
        /// <summary>
        /// Intializes a new instance of the <see cref="ToolsCollection"/> object.
        /// </summary>
        /// <param name="info"><see cref="SerializationInfo"/></param>
        /// <param name="context"><see cref="StreamingContext"/></param>
        [ SuppressMessage( "Microsoft.Design", "CA1032:ImplementStandardExceptionConstructors" ) ]
        protected RootToolsCollection( SerializationInfo info, StreamingContext context )
            : base( info, context )
        {
        }
        #endregion //Deserialize

        #region Initi alCapacity
        /// <summary>
        /// Returns the initial capacity of the collection.
        /// </summary>
        protected override int InitialCapacity
        {
            get
            {
                return this.initialCapacity;
            }
        }
        #endregion // InitialCapacity

		#region AddCode

        /// <summary>
        /// Serializes ToolsCollection objects.
        /// </summary>
        /// <param name="info"><see cref="SerializationInfo"/></param>
        /// <param name="context"><see cref="StreamingContext"/></param>
        [ SecurityPermission( SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter ) ]
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            GetObjectData( info, context );
        }

		#endregion // AddCode

		#region AddCode

		/// <summary>
		/// Adds a tool the an end of the collection.
		/// </summary>
		/// <param name="tool"></param>
		[EditorBrowsable(EditorBrowsableState.Always)]
		public override int Add(ToolBase tool)
		{
			return base.Add (tool);
		}

		#endregion // AddCode

		#region AddCode

		/// <summary>
		/// Adds a range of tools to the collection
		/// </summary>
		/// <param name="tools">ToolsCollection object or ToolBase[] containing the tools to be added.</param>
		[EditorBrowsable(EditorBrowsableState.Always)]
		public override void AddRange(ToolBase[] tools)
		{
			base.AddRange (tools);
		}

		#endregion // AddCode

		#region ClearItemsCode

		/// <summary>
		/// Clears the contents of the collection.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Always)]
		public override void Clear()
		{
			base.Clear ();
		}

		#endregion //ClearItemsCode

		#region RemoveCode
		/// <summary>
		/// Removes a tool from the collection.
		/// </summary>
        /// <param name="tool">ToolBase object to be removed from the collection.</param>
		[EditorBrowsable(EditorBrowsableState.Always)]
		public override void Remove (ToolBase tool)
		{
			// now call the base
			base.Remove (tool);
		}
		#endregion // RemoveCode

		#region RemoveAtCode
		/// <summary>
		/// Removes the tool at a specified index.
		/// </summary>
		/// <param name="index"></param>
		[EditorBrowsable(EditorBrowsableState.Always)]
		public override void RemoveAt (int index)
		{
			base.RemoveAt (index);
		}
		#endregion //RemoveAtCode
		
		#endregion // Base Class Overrides
    }
    #endregion //RootToolsCollection

    #region ToolsCollection
    /// <summary>
    /// A collection of tools belonging to a toolbar, popup menu or other owner.
    /// </summary>
    [ SuppressMessage( "Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling" ) ]
    [Serializable()]
    public class ToolsCollection : ToolsCollectionBase, ISerializable
    { 
        #region Private Vars

        private Infragistics.Win.UltraWinToolbars.Design.NewToolPlaceHolderTool newToolPlaceHolder;

        #endregion

        #region Constructors

        internal ToolsCollection( IToolsCollectionOwner owner )
			: base( owner )
		{
            // Only toolbar owners get tools at construction time; other owners start empty.
            if ( this.OwnerIsToolbar )
            {
                UltraToolbarBase toolbar = (UltraToolbarBase)this.Owner;
                
                // If the tear away tools owner is a popup menu containing a control, add that tool to this collection.
                PopupMenuTool tearawayToolOwner = toolbar.TearawayToolOwnerInternal;

                // A tearaway popup whose underlying tool hosts a control is shown on this toolbar
                // as that single tool, and bumped tools are not gathered in that case.
                if ( tearawayToolOwner != null &&
                    tearawayToolOwner.UnderlyingTool != null &&
                    tearawayToolOwner.UnderlyingTool is PopupControlContainerToolBase )
                {
                    this.AddHelper( toolbar.TearawayToolOwnerInternal, false, -1 );
                }
                else if ( toolbar.BumpedToolsOnly )
                {
                    // Add the bumped tools of the root toolbars for this toolbar.
                    if ( toolbar.RootToolbars != null )
                    {
                        // A bumped-tools toolbar collects every tool flagged as bumped from each
                        // of its root toolbars, in root-toolbar order and then tool order.
                        foreach ( UltraToolbarBase rootToolbar in toolbar.RootToolbars )
                        {
                            ToolEnumerator enumerator = rootToolbar.Tools.GetEnumerator();
                            try
                            {
                                while ( enumerator.MoveNext() )
                                {
                                    ToolBase tool = enumerator.Current;

                                    if ( tool.BumpedFromToolbar )
                                        this.AddHelper( tool, false, -1 );
                                }
                            }
                            finally
                            {
                                // Disposed in finally so the enumerator is released even if adding
                                // a tool throws.
                                IDisposable disposableEnum = enumerator as IDisposable;
                                if ( disposableEnum != null )
                                    disposableEnum.Dispose();
                            }
                        }
                    }
                }
            }
        }

        #region Deserialize
        /// <summary>
        /// Intializes a new instance of the <see cref="ToolsCollection"/> object.
        /// </summary>
        /// <param name="info"><see cref="SerializationInfo"/></param>
        /// <param name="context"><see cref="StreamingContext"/></param>
        [ SuppressMessage( "Microsoft.Design", "CA1032:ImplementStandardExceptionConstructors" ) ]
        protected ToolsCollection( SerializationInfo info, StreamingContext context )
            : base( info, context )
        {
        }
        #endregion //Deserialize

        #endregion // Constructors
        
		#region AddCode

        /// <summary>
        /// Serializes ToolsCollection objects.
        /// </summary>
        /// <param name="info"><see cref="SerializationInfo"/></param>
        /// <param name="context"><see cref="StreamingContext"/></param>
        [ SecurityPermission( SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter ) ]
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            GetObjectData( info, context );
        }

		#endregion // AddCode
		
		#region AddToolCode

        /// <summary>
        /// Adds a tool to the collection using the toolbars manager's tool using a key.
        /// </summary>
        /// <param name="key">Key of the tool to be added.</param>
        /// <returns>Returns the reference of the newly added tool.</returns>
        public ToolBase AddTool(string key) 
		{
			return this.AddTool(key, false);
		}

        /// <summary>
        /// Adds a tool to the collection using the toolbars manager's tool using a key.
        /// </summary>
        /// <param name="key">Key of the tool to be added.</param>
        /// <param name="isMergedToolKey">Indicates whether the key should be used against the toolbar manager's <see cref="UltraToolbarsManager.MergedTools">MergedTools</see> collection.</param>
        /// <returns>Returns the reference of the newly added tool.</returns>
        public ToolBase AddTool(string key, bool isMergedToolKey)
		{
            // Appending is inserting at Count.
            return this.InsertToolHelper( this.Count, key, isMergedToolKey );
		}

		#endregion // AddToolCode

		#region AddToolRange

        /// <summary>
        /// Adds a range of tools to the collection using tools in the manager's tools (or merged tools) collections for the new tools.
        /// </summary>
        /// <param name="keys">Tool keys for the tools to be added have been added to the manager's Tools (or MergedTools) collection.</param>
        public void AddToolRange(string[] keys)
        {
            // Keys are added one at a time, so if a key is missing the earlier tools stay added
            // and the rest are not.
            foreach (string key in keys)
                this.AddTool(key);
        }

		#endregion // AddToolRange

        #region Clear
        /// <summary>
        /// Clears the contents of the collection.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Always)]
        public override void Clear()
        {
            base.Clear();
        }
        #endregion //Clear

        #region InsertToolCode
        
        /// <summary>
        /// Inserts a tool in the collection using the toolsmanager tool.
        /// </summary>
        /// <param name="index">Index value indicating tool will be inserted.</param>
        /// <param name="key">Tool key of the tool to be added.</param>
        public ToolBase InsertTool(int index, string key)
        {
            return this.InsertTool( index, key, false );
        }

        /// <summary>
        /// Inserts a tool in the collection using the toolsmanager or toolsmanger's mergedtools tool.
        /// </summary>
        /// <param name="index">Index value indicating where in the collection the tool will be inserted.</param>
        /// <param name="key">Key of the tool to be inserted into the collection.</param>
		/// <param name="isMergedToolKey">Indicates whether the key should be used against the toolbar manager's <see cref="UltraToolbarsManager.MergedTools">MergedTools</see> collection.</param>
        public ToolBase InsertTool(int index, string key, bool isMergedToolKey)
        {
            return this.InsertToolHelper( index, key, isMergedToolKey );
        }

        #endregion //InsertToolCode

		#region InsertToolRange

        /// <summary>
        /// Inserts a range of tools into the collection starting at the 'index' location.
        /// </summary>
        /// <param name="index">Index location where the range of tools will be inserted.</param>
        /// <param name="keys">Tool keys for the tools to be added have been added to the manager's Tools (or MergedTools) collection.</param>
        public void InsertToolRange(int index, string[] keys)
        {
            // The index is advanced after each insert so the keys keep their given order. A
            // missing key throws and leaves the earlier tools inserted.
            foreach (string key in keys)
                this.InsertTool(index++, key);
        }

		#endregion // InsertToolRange

        #region RemoveCode
        /// <summary>
        /// Removes a tool from the collection.
        /// </summary>
        /// <param name="tool">ToolBase object to be removed from the collection.</param>
        [EditorBrowsable(EditorBrowsableState.Always)]
        public override void Remove(ToolBase tool)
        {
            // now call the base
            base.Remove(tool);
        }

        #endregion //RemoveCode

        #region RemoveAtCode
        /// <summary>
        /// Removes the tool at a specified index.
        /// </summary>
        /// <param name="index"></param>
        [EditorBrowsable(EditorBrowsableState.Always)]
        public override void RemoveAt(int index)
        {
            base.RemoveAt(index);
        }
        #endregion //RemoveAtCode

        #region Tool Navigation

        #region GetKeyTipProviders
        /// <summary>
        /// Gathers key-tip providers from every tool in list order, including tools that may be
        /// hidden; each tool may contribute zero or more providers.
        /// </summary>
        internal IKeyTipProvider[] GetKeyTipProviders()
        {
            List<IKeyTipProvider> list = new List<IKeyTipProvider>();

            foreach ( ToolBase tool in this )
                list.AddRange( tool.GetKeyTipProviders() );

            return list.ToArray();
        }
        #endregion //GetKeyTipProviders
        
		#region GetNextTool

		internal ToolBase GetNextTool( ToolBase startAtTool, bool visibleToolsOnly, bool selectableToolsOnly, bool recentlyUsedToolsOnly, bool wrapAround )
		{
			// -1 marks "no start position yet" and leads to the top-of-list handling below.
			int nStart = -1;

			if ( startAtTool != null )
			{
				// The system menu is shown before index 0, so moving forward from it starts the
				// scan at the first tool in the list.
				if ( startAtTool is SystemMenuTool )
					nStart = 0;
				else if ( startAtTool is QuickCustomizeToolBase )
				{
					if ( wrapAround )
						return this.GetNextTool(null, visibleToolsOnly, selectableToolsOnly, recentlyUsedToolsOnly, false);
					else
						return null;
				}
				else
				{
					// IndexOf returns -1 for a tool not in this collection, which makes this 0, so
					// an unknown start tool behaves like a search from the top without the system
					// menu.
					nStart = this.IndexOf( startAtTool ) + 1;
				}
			}

			UltraToolbarBase ownerToolbar = this.Owner as UltraToolbarBase;

			// if they don't have a start tool or we don't have valid start tool, go with the top of the list
			if ( nStart < 0 )
			{
				if ( ownerToolbar != null && ownerToolbar.ShowSystemMenu )
					return this.ToolbarsManager.SystemMenu;
				else
					nStart = 0;
			}

			// A tool is returned only when it passes every requested filter; each flag left false
			// skips its test.
			for ( int i = nStart; i < this.Count; i++ )
			{
				if ( visibleToolsOnly == false || this[i].VisibleResolved )
				{	
					if ( selectableToolsOnly == false || ( this[i].EnabledResolved && this[i].CanActivate ) )
					{
						if ( recentlyUsedToolsOnly == false || this[i].RecentlyUsedResolved )
						{
							return this[i];
						}
					}
				}
			}

			// The quick-customize tool is treated as the last stop after the regular tools and is
			// returned whatever the filters ask for.
			if ( ownerToolbar != null && ownerToolbar.ShowQuickCustomizeTool )
				return ownerToolbar.QuickCustomizeTool;

			// Wrapping is needed only when the scan did not already start at 0; the nested call
			// has wrapping off, so it runs at most once.
			if ( wrapAround && nStart > 0 )
				return this.GetNextTool(null, visibleToolsOnly, selectableToolsOnly, recentlyUsedToolsOnly, false) ;

			return null;
		}

		#endregion // GetNextTool

		#region GetPreviousTool

		/// <summary>
		/// Mirror of GetNextTool: the quick-customize tool comes first when moving backward from
		/// nothing, the regular tools are scanned from the end, and the system menu is the final
		/// stop.
		/// </summary>
		internal ToolBase GetPreviousTool( ToolBase startAtTool, bool visibleToolsOnly, bool selectableToolsOnly, bool recentlyUsedToolsOnly, bool wrapAround )
		{
			int nStart = this.Count - 1;
			UltraToolbarBase ownerToolbar = this.Owner as UltraToolbarBase;
			
			if ( startAtTool != null )
			{
				// The system menu is before every regular tool, so moving backward from it can
				// only wrap to the end, with wrapping off in the nested call.
				if ( startAtTool is SystemMenuTool )
				{
					if ( wrapAround  )
						return this.GetPreviousTool(null, visibleToolsOnly, selectableToolsOnly, recentlyUsedToolsOnly, false) ;
					else
						return null;
				}
				else if ( startAtTool is QuickCustomizeToolBase == false )
				{
					// For a tool not in this collection IndexOf gives -1, so this becomes -2 and
					// the loop below does not run.
					nStart = this.IndexOf( startAtTool ) - 1;
				}
			}
			else if ( ownerToolbar != null && ownerToolbar.ShowQuickCustomizeTool )
				return ownerToolbar.QuickCustomizeTool;

			// An empty collection gives a start of -1, so the loop is skipped and only the system
			// menu or wrap logic can return a tool.
			for ( int i = nStart; i >= 0; i-- )
			{
				if ( visibleToolsOnly == false || this[i].VisibleResolved )
				{	
					if ( selectableToolsOnly == false || ( this[i].EnabledResolved && this[i].CanActivate ) )
					{
						if ( recentlyUsedToolsOnly == false || this[i].RecentlyUsedResolved )
						{
							return this[i];
						}
					}
				}
			}

			if ( ownerToolbar != null && ownerToolbar.ShowSystemMenu )
				return this.ToolbarsManager.SystemMenu;

			// Wrapping is needed only when the scan began before the last tool; for an empty
			// collection -1 < -1 is false, so no recursion happens.
			if ( wrapAround && nStart < this.Count - 1 )
				return this.GetPreviousTool(null, visibleToolsOnly, selectableToolsOnly, recentlyUsedToolsOnly, false) ;

			return null;
		}

		#endregion // GetPreviousTool

		#endregion //Tool Navigation

		#region HookUpTools
        /// <summary>
        /// Hooks up our tools to the tools in the manager's collection
        /// </summary>
        internal void HookUpTools()
        {
            // Save the passed in tool shared properties in case they are uncustomized
            this.CacheUnCustomizedToolInfoOnTools();

            UltraToolbarsManager toolbarsManager = this.ToolbarsManager;

            if ( toolbarsManager == null )
                return;

            // Index-based loop because tools may be removed inside it; the decrement after
            // RemoveAt keeps the next tool from being skipped.
            for ( int i = 0; i < this.Count; i++ )
            {
                ToolBase tool = this[i];

                // find the tool in the manager's collection. if its not
                // there replace it with a regular button tool
                ToolBase match = toolbarsManager.GetRootTool( tool );

                if ( null != match )
                    tool.InternalSetSharedProps( match.SharedProps );
                else
                {
                    // Any failure while creating or registering the root tool falls through to
                    // removal, so a tool that cannot be backed by a manager tool never stays in
                    // this collection.
                    try
                    {
                        // create the tool and add it to the toolsmanager's collection
                        ToolBase newTool = tool.CloneForRootTool();
                        newTool.SharedProps.InitializeFrom(tool.SharedProps);
                        toolbarsManager.Tools.Add(newTool);


                        // Looked up again by key after adding so the tool binds to whatever
                        // instance the manager's collection holds for that key.
                        match = toolbarsManager.Tools[tool.Key];
                        if ( match != null )
                        {
                            tool.InternalSetSharedProps( match.SharedProps );
                            continue;
                        }
                    }
                    catch (Exception)
                    {
                    }

                    // Reached when no root tool could be found or created.
                    this.RemoveAt(i);
                    i--;                    
                }
            }
        }
		#endregion HookUpTools

        #region VisibleIndexOf

        /// <summary>
        /// Counts the tool's position among visible tools only. Example: for tools A (hidden), B, C
        /// with C passed in, IndexOf gives 2 and one hidden tool before it gives 1. A tool not in
        /// the collection gives -1, since the loop does not run.
        /// </summary>
        internal int VisibleIndexOf( ToolBase tool )
        {
            int index = this.IndexOf( tool );

            for ( int i = index - 1; i >= 0; i-- )
            {
                if ( this[i].IsVisible( false ) == false )
                    index--;
            }

            return index;
        }
        #endregion //VisibleIndexOf

        #region Private/Internal Methods
        
        #region InsertToolHelper
		
		/// <summary>
		/// All key-based add and insert paths end here. A missing manager throws, with a different
		/// message for toolbar, popup menu and other owners, because the key cannot be resolved
		/// without it.
		/// </summary>
		private ToolBase InsertToolHelper( int index, string key, bool isMergedToolKey )
        {
            UltraToolbarsManager tm = this.ToolbarsManager;
            if ( tm == null )
            {
                if ( this.OwnerIsToolbar )
                    throw new InvalidOperationException( Infragistics.Shared.SR.GetString( "LE_V2_Exception_85" ) );
                else if ( this.OwnerIsPopupMenu )
                    throw new InvalidOperationException( Infragistics.Shared.SR.GetString( "LE_V2_Exception_86" ) );
                else
                    throw new InvalidOperationException( Infragistics.Shared.SR.GetString( "LE_V2_Exception_87" ) );
            }

            // find the tool with the passed in key
            ToolsCollectionBase coll = isMergedToolKey ? tm.MergedTools : tm.Tools;
            // The key is resolved in the manager's Tools or MergedTools collection, never in this
            // one; an unknown key throws ArgumentException rather than adding nothing.
            int toolIndex = coll.IndexOf(key);
            

            if ( toolIndex < 0 )
                throw new ArgumentException( Infragistics.Shared.SR.GetString( "LER_Exception_10",key ) );

            // InternalInsertAt returns the index where the tool landed, and the tool is read back
            // from this collection at that index, so the caller gets the instance held here.
            return this[ InternalInsertAt( coll[ toolIndex ], index, true ) ];
        }
        #endregion // InsertToolHelper

		#region NewToolPlaceHolder
		/// <summary>
		/// Returns null whenever the placeholder must not be shown: outside customizing, when the
		/// customize dialog declines it, for option set, shared props and manager owners, for
		/// owners that cannot be modified, for inherited popup menus in design mode, and for
		/// task-pane, bumped-tools and control-container host toolbars.
		/// </summary>
		internal Design.NewToolPlaceHolderTool NewToolPlaceHolder
		{
			get
			{
                UltraToolbarsManager manager = this.ToolbarsManager;

				if ( null == manager || false == manager.Customizing || 
                    false == manager.CustomizeDialog.ShouldDisplayNewToolPlaceHolder(this.Owner) )
					return null;

				if ( this.OwnerIsOptionSet || this.OwnerIsSharedProps || this.OwnerIsToolbarsManager )
					return null;
				else if ( this.OwnerIsToolbar && ((UltraToolbarBase)this.Owner).CanBeModified == false )
					return null;
                else if (this.OwnerIsPopupMenu && manager.IsDesignMode && ((ToolBase)this.Owner).InheritedResolved == true)
					return null;
				else if ( this.OwnerIsRibbonGroup && false == ((RibbonGroup)this.Owner).CanBeModified )
					return null;

                if (this.OwnerIsToolbar && ((UltraToolbarBase)this.Owner).OwningTaskPaneToolbar != null)
                {
                    return null;
                }

                // Don't add the placeholder to the bumped tools toolbars since it won't appear anyway.
                if (this.OwnerIsToolbar && ((UltraToolbarBase)this.Owner).IsBumpedToolsToolbar)
                    return null;

                // The new tool place holder tool should not be allowed on ControlContainerHostForPopupMenu toolbars. They will never be displayed.
                if (this.OwnerIsToolbar && ((UltraToolbarBase)this.Owner).ToolbarType == ToolbarType.ControlContainerHostForPopupMenu)
                    return null;

				// Created lazily once and then reused, so later calls return the same instance
				// while the conditions hold.
				if (this.newToolPlaceHolder == null)
				{
					this.newToolPlaceHolder = new Infragistics.Win.UltraWinToolbars.Design.NewToolPlaceHolderTool(this);
				}
				return this.newToolPlaceHolder;
			}
		}
		#endregion // NewToolPlaceHolder

        #endregion // Private/Internal Methods

    }
    #endregion // ToolsCollection

    #region MergedToolsCollection
    /// <summary>
    /// A collection of merged tools.
    /// </summary>
    [ SuppressMessage( "Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling" ) ]
    [Serializable()]
    public class MergedToolsCollection : ToolsCollectionBase, ISerializable
    {
        #region Constructors

        internal MergedToolsCollection(IToolsCollectionOwner owner)
			: base(owner)
		{
        }

        #region Deserialize
        /// <summary>
        /// Intializes a new instance of the <see cref="ToolsCollection"/> object.
        /// </summary>
        /// <param name="info"><see cref="SerializationInfo"/></param>
        /// <param name="context"><see cref="StreamingContext"/></param>
        [ SuppressMessage( "Microsoft.Design", "CA1032:ImplementStandardExceptionConstructors" ) ]
        protected MergedToolsCollection( SerializationInfo info, StreamingContext context )
            : base( info, context )
        {
        }
        #endregion //Deserialize

        #endregion // Constructors
        
		#region AddCode

        /// <summary>
        /// Serializes ToolsCollection objects.
        /// </summary>
        /// <param name="info"><see cref="SerializationInfo"/></param>
        /// <param name="context"><see cref="StreamingContext"/></param>
        [ SecurityPermission( SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter ) ]
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            GetObjectData( info, context );
        }

		#endregion // AddCode

        #region PreventSerialization

        /// <summary>
        /// [Infragistics Internal Only]
        /// returns true if the collection should not be persisted
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override bool PreventSerialization
        {
            get
            {
                // An empty merged collection is not persisted.
                return this.Count == 0;
            }
        }

        #endregion // PreventSerialization
        #region Internal
        
        /// <summary>
        /// Compares keys by reference, so the caller must pass the lowercased, interned key string;
        /// a string with equal text but a different instance will not match.
        /// </summary>
        internal new ToolBase this[string keyLowercaseInterned, ToolTypeID toolType]
        {
            get
            {
                for ( int i=0; i<this.Count; i++ )
                {
                    ToolBase tempTool = this[i];

                    if ((object)((Infragistics.Shared.IKeyedSubObjectEx)tempTool).KeyLowercaseInterned == (object)keyLowercaseInterned)
                    {
                        // Only return the tool if the keys and the types are the same
                        if ( (object)tempTool.UnderlyingToolTypeID == (object)toolType )
                            return tempTool;
                    }
                }
                return null;
            }
        }
        #endregion
    }
    #endregion // MergedToolsCollection

	#region NonInheritedToolsCollection
	/// <summary>
	/// Returns only the non-inherited tool instances. This functionality is available so it can be used from the Designers.
	/// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class NonInheritedTools : System.Collections.ICollection, System.Collections.IEnumerable
	{
        private ToolsCollectionBase tools;
		private int cachedCount;
		private int cachedCountVersion = -1;

		#region Constructor
		/// <summary>
		/// Initializes a new instance of the NonInheritedToolsCollection class.
		/// </summary>
		/// <param name="tools"></param>
		public NonInheritedTools(ToolsCollectionBase tools)
		{
			this.tools = tools;
		}
        #endregion // Constructor

        #region ICollection Implementation

        /// <summary>
        /// Copies the non-inherited tools into an array.
        /// </summary>
        /// <param name="array">Destination array.</param>
        /// <param name="index">Index in the array at which copying starts.</param>
        public void CopyTo(Array array, int index)
		{
			// Copies only non-inherited tools, packed from the given array index with no gaps for
			// skipped tools.
			int toolsCount = this.tools.Count;
			for (int i = 0; i < toolsCount; i++)
			{
				ToolBase tool = this.tools[i];
				if (!tool.IsInstanceInherited)
					array.SetValue(tool, index++);
			}
		}

        /// <summary>
        /// Returns the number of non-inherited tools.
        /// </summary>
        public int Count
        {
            get
            {
                // The count is recomputed by scanning when the wrapped collection's version
                // differs from the cached version.
                if (this.cachedCountVersion != this.tools.Version)
                {
                    this.cachedCount = 0;
                    int toolsCount = this.tools.Count;
                    for (int i = 0; i < toolsCount; i++)
                    {
                        if (!this.tools[i].IsInstanceInherited)
                            this.cachedCount++;
                    }
                }
                return this.cachedCount;
            }
        }

        /// <summary>
        /// Indicates whether access to the underlying collection is synchronized.
        /// </summary>
        public bool IsSynchronized { get { return this.tools.IsSynchronized; } }

        /// <summary>
        /// Returns an object that can be used to synchronize access to the underlying collection.
        /// </summary>
        public object SyncRoot { get { return this.tools.SyncRoot; } }

        #endregion // ICollection Implementation

        #region IEnumerable Implementation

        /// <summary>
        /// Returns a collection enumerator.
        /// </summary>
        /// <returns>Enumerator.</returns>
        public System.Collections.IEnumerator GetEnumerator()
        {
            return new NonInheritedToolEnumerator(this);
        }

        #endregion // IEnumerable Implementation

        #region Public Methods and Props
		/// <summary>
		/// Initializes the collection.
		/// </summary>
		/// <param name="tools"></param>
		public void AddRange(ToolBase[] tools)
		{
			// Tools are added straight to the wrapped collection, so inherited tools passed in
			// also become part of it.
			this.tools.AddRange(tools);
		}

		/// <summary>
		/// Clears the collection
		/// </summary>
		public void Clear()
		{
			// Runs backwards so RemoveAt does not shift tools still to be checked; inherited tools
			// are left in place.
			for (int i = this.tools.Count - 1; i >= 0; i--)
			{
				if (!this.tools[i].IsInstanceInherited)
					this.tools.RemoveAt(i);
			}
		}

		/// <summary>
		/// Returns a tool at the specified index. 
		/// </summary>
		public ToolBase this[int index]
		{
			// The index counts only non-inherited tools, so each lookup is a linear scan; an index
			// past the last such tool returns null.
			get
			{
				int toolsCount = this.tools.Count;
				for (int i = 0; i < toolsCount; i++)
				{
					ToolBase tool = this.tools[i];
					if (!tool.IsInstanceInherited)
					{
						if (index == 0)
							return tool;
						index--;
					}
					
				}
				return null;
			}
		}
        #endregion // Public Methods and Props

        #region NonInheritedToolEnumerator class

        /// <summary>
        /// Enumerator for non-inherited tool instances.
        /// </summary>
        private class NonInheritedToolEnumerator : System.Collections.IEnumerator
        {
            private NonInheritedTools collection;
            private int collectionVersion;
            private int currentIndex = -1;

            /// <summary>
            /// Creates a new instance of the NonInheritedToolEnumerator class.
            /// </summary>
            /// <param name="collection"></param>
            public NonInheritedToolEnumerator(NonInheritedTools collection)
            {
                this.collection = collection;
                this.collectionVersion = this.collection.tools.Version;
            }

            public object Current
            {
                get
                {
                    // Return null if MoveNext hasn't been called
                    if (this.currentIndex == -1)
                        return null;

                    return this.collection[this.currentIndex];
                }
            }

            /// <summary>
            /// Moves to the next non-inherited tool instance.
            /// </summary>
            /// <returns></returns>
            public bool MoveNext()
            {
                // Moves through positions 0 to Count - 1 of the non-inherited view; each Current
                // then performs a full indexed scan.
                if (this.currentIndex < collection.Count - 1)
                {
                    this.currentIndex++;
                    return true;
                }

                return false;
            }

            /// <summary>
            /// Resets the enumerator
            /// </summary>
            public void Reset()
            {
                this.currentIndex = -1;
                this.collectionVersion = this.collection.tools.Version;
            }
        }
        #endregion // NonInheritedToolEnumerator class
    }
    #endregion // NonInheritedToolsCollection

	#region ToolSeparatorUIElement
	/// <summary>
	/// UI element which renders a tool break.
	/// </summary>
    public class ToolSeparatorUIElement : UIElement
    {
        private bool vertical;
        private ToolbarStyle style;

        /// <summary>
        /// Must be called before drawing, as both the orientation and the style used in DrawBorders
        /// come from here.
        /// </summary>
        internal protected void Initialize(bool vertical, ToolbarStyle style)
        {
            this.vertical = vertical;
            this.style = style;
        }

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the ToolSeparatorUIElement class.
        /// </summary>
        /// <param name="parentElement"></param>
        public ToolSeparatorUIElement(UIElement parentElement) : base(parentElement)
        {
        }
        #endregion // Constructor

        #region DrawBackColor
        /// <summary>
        /// Virtual method that actually draws the backgound of the the element.
        /// </summary>
        /// <param name="drawParams">The UIElementDrawParams structure with all needed drawing paramters.</param>
        protected override void DrawBackColor(ref UIElementDrawParams drawParams)
        {
            // do nothing
        }
        #endregion // DrawBackColor

        #region DrawBorders

        /// <summary>
        /// Virtual method that draws the borders of the element.
        /// </summary>
        /// <param name="drawParams">The UIElementDrawParams structure with all needed drawing paramters.</param>
        protected override void DrawBorders(ref UIElementDrawParams drawParams)
        {
            Rectangle rect = this.Rect;

            Point start = Point.Empty;
            Point end = Point.Empty;

            // Styles grouped here get a shortened separator inset by a quarter of the element's
            // length on each end; other styles span nearly the full element.
            bool isMS = this.Style == ToolbarStyle.OfficeXP || this.style == ToolbarStyle.Office2007 || this.Style == ToolbarStyle.VisualStudio2008 || this.Style == ToolbarStyle.Office2010 || this.Style == ToolbarStyle.Office2013 || this.Style == ToolbarStyle.Office2003;

            if (this.vertical)
            {
                if (isMS)
                {

                    if (Style == ToolbarStyle.OfficeXP || Style == ToolbarStyle.VisualStudio2008 || Style == ToolbarStyle.Office2007 || Style == ToolbarStyle.Office2013 || this.Style == ToolbarStyle.Office2010)
                    {
                        // Example: for a rect at (0,0) sized 6 by 20, the line runs at X = 2 from
                        // Y = 4 to Y = 13.
                        start.X = rect.Left + rect.Width / 2 - 1;
                        start.Y = rect.Top + rect.Height / 4-1;

                        end.X = start.X;
                        end.Y = rect.Bottom - rect.Height / 4-2;
                    }
                    else
                    {
                        // Office2003 vertical separators are one pixel lower at the top and three
                        // pixels longer at the bottom than the other MS styles.
                        start.X = rect.Left + rect.Width / 2 - 1;
                        start.Y = rect.Top + rect.Height / 4;

                        end.X = start.X;
                        end.Y = rect.Bottom - rect.Height / 4+1;
                    }
                }
                else
                {
                    // Non-MS vertical separators leave one pixel at each end; for a 20-high rect
                    // at top 0 the line runs from Y = 1 to Y = 19.
                    start.X = rect.Left + rect.Width / 2 - 1;
                    start.Y = rect.Top + 1;

                    end.X = start.X;
                    end.Y = rect.Bottom - 1;
                }
            }
            else
            {
                if (isMS)
                {
                    if (Style == ToolbarStyle.OfficeXP)
                    {
                        // Example: for a rect at (0,0) sized 40 by 6, OfficeXP draws at Y = 2 from
                        // X = 11 to X = 29.
                        start.Y = rect.Top + rect.Height / 2 - 1;
                        start.X = rect.Left + rect.Width / 4 + 1;

                        end.X = rect.Right - rect.Width / 4-1;
                        end.Y = start.Y;
                    }
                    else
                    {
                        // The other MS styles extend two pixels further at each end than OfficeXP;
                        // with 40 by 6 the line runs from X = 9 to X = 31.
                        start.Y = rect.Top + rect.Height / 2 - 1;
                        start.X = rect.Left + rect.Width / 4 - 1;

                        end.X = rect.Right - rect.Width / 4 + 1; 
                        end.Y = start.Y;
                    }
                }
                else
                {
                    // Non-MS horizontal separators run from one pixel in at the left to one pixel
                    // in at the right.
                    start.X = rect.Left + 1;
                    start.Y = rect.Top + rect.Height / 2 - 1;

                    end.X = rect.Right - 1;
                    end.Y = start.Y;
                }
            }

            //Draw it
            if (Style == ToolbarStyle.Office2000 || 
                Style == ToolbarStyle.OfficeXP ||
                Style == ToolbarStyle.Office2007 ||
                Style == ToolbarStyle.VisualStudio2008 || 
                Style == ToolbarStyle.Office2010 ||
                Style == ToolbarStyle.Office2013)
            {

                    // These pens are created here rather than taken from the draw cache, so they
                    // are disposed after use.
                    Pen lowlight = Utilities.CreatePen(this.SeparatorColor);
                    Pen highlight = Utilities.CreatePen(this.SeparatorColor2);
                
                    drawParams.Graphics.DrawLine(lowlight, start, end);

                    if (this.vertical)
                    {
                        // Office2000 offsets the second line only across the separator; the other
                        // styles also shift it one pixel along its length.
                        if (this.Style == ToolbarStyle.Office2000)
                        {
                            start.X++;
                            end.X++;
                        }
                        else
                        {
                            start.X++;
                            start.Y++;

                            end.X++;
                            end.Y++;
                        }
                    }
                    else if (this.Style == ToolbarStyle.Office2000)
                    {
                        start.Y++;
                        end.Y++;
                    }
                    else
                    {
                        start.X++;
                        start.Y++;

                        end.X++;
                        end.Y++;
                    }

                    //Draw it
                    drawParams.Graphics.DrawLine(highlight, start, end);

                    lowlight.Dispose();
                    highlight.Dispose();    

            }
            else if (Style == ToolbarStyle.WindowsVista)
            {
                // Vista draws the light line first, then the dark line one pixel to the left,
                // which reverses the two-line order used above.
                Pen highLight = drawParams.GetPen( DrawCache.PenType.ButtonShadowDark, this.SeparatorColor2 );
                
                drawParams.Graphics.DrawLine(highLight, start, end);

                start.X--;
                end.X--;

                // Disposed by using because it is created here, while cached pens from drawParams
                // are not disposed.
                using (Pen lowlight = new Pen(this.SeparatorColor))
                {
                    // Draw it
                    drawParams.Graphics.DrawLine(lowlight, start, end);
                }
            }
            else
            {
                // Every remaining style, including Office2003 and VisualStudio2005, draws a single
                // line in the separator color.
                Pen bkg = drawParams.GetPen( DrawCache.PenType.ButtonShadowDark, this.SeparatorColor );

                drawParams.Graphics.DrawLine(bkg, start, end);
            }
        }
        #endregion // DrawBorders

        #region DrawImageBackground
        /// <summary>
        /// Virtual method that actually draws the background image of the the element.
        /// </summary>
        /// <param name="drawParams">The UIElementDrawParams structure with all needed drawing paramters.</param>
        protected override void DrawImageBackground(ref UIElementDrawParams drawParams)
        {
            // do nothing
        }
        #endregion // DrawImageBackground

        #region Style
        internal ToolbarStyle Style
        {
            get { return this.style; }
        }
        #endregion Style

        #region ToolbarsManager

        internal UltraToolbarsManager ToolbarsManager
        {
            get
            {
                // Found through the ancestor toolbar element, so an element not yet under a
                // toolbar element gets no manager and the color getters fall back to system
                // colors.
                ToolbarUIElement toolbarElement = this.GetAncestor(typeof(ToolbarUIElement)) as ToolbarUIElement;
                if (toolbarElement == null)
                    return null;

                return toolbarElement.ToolbarsManager;
            }
        }

        #endregion //ToolbarsManager

        #region Vertical
        /// <summary>
        /// Indicates whether the element is drawn vertically.
        /// </summary>
        public bool Vertical
        {
            get { return this.vertical; }
        }
        #endregion // Vertical

        #region SeparatorColor

        private Color SeparatorColor
        {
            get
            {
                UltraToolbarsManager tm = this.ToolbarsManager;
                if ( tm == null )
                    return SystemColors.ControlDark;

                // Give developers the ability to override the colors
                // through the ToolbarsManager.
                Color customColor = (Color)StyleUtils.GetCachedPropertyVal( tm, StyleUtils.CustomProperty.ToolSeparatorColor, Color.Empty, Color.Empty, Color.Empty );

                if ( customColor.IsEmpty == false )
                    return customColor;

                switch ( this.Style )
                {
                    case ToolbarStyle.OfficeXP:
                    case ToolbarStyle.Office2003:
                    case ToolbarStyle.Office2007:
                    case ToolbarStyle.WindowsVista:
                    case ToolbarStyle.VisualStudio2008:
                        // Vista and these styles take the dark color from the manager's color
                        // table, while Office2010 and Office2013 use their fixed tables.
                        return tm.MSColors.SeparatorDark;

                    case ToolbarStyle.Office2010:
                        return ((MicrosoftColorTable)Office2010ColorTable.Colors).SeparatorDark;

                    case ToolbarStyle.Office2013:
                        return ((MicrosoftColorTable)Office2013ColorTable.Colors).SeparatorDark;

                    case ToolbarStyle.Office2000:
                    default:
                        return SystemColors.ControlDark;
                }
            }
        }
        #endregion // SeparatorColor

        #region SeparatorColor2

        private Color SeparatorColor2
        {
            get
            {
                UltraToolbarsManager tm = this.ToolbarsManager;
                if ( tm == null )
                    return SystemColors.ControlLightLight;

                // Give developers the ability to override the colors
                // through the ToolbarsManager.
                Color customColor = (Color)StyleUtils.GetCachedPropertyVal( tm, StyleUtils.CustomProperty.ToolSeparatorColor2, Color.Empty, Color.Empty, Color.Empty );

                if ( customColor.IsEmpty == false )
                    return customColor;

                switch ( this.Style )
                {
                    case ToolbarStyle.OfficeXP:
                    case ToolbarStyle.Office2007:
                    case ToolbarStyle.WindowsVista:
                    case ToolbarStyle.VisualStudio2008:
                        return tm.MSColors.SeparatorLight;

                    // Office2003 uses the dark color for the second color too, which matches its
                    // single-line drawing.
                    case ToolbarStyle.Office2003:
                        return tm.MSColors.SeparatorDark;

                    case ToolbarStyle.Office2010:
                        return ((MicrosoftColorTable)Office2010ColorTable.Colors).SeparatorLight;

                    case ToolbarStyle.Office2013:
                        return ((MicrosoftColorTable)Office2013ColorTable.Colors).SeparatorLight;

                    // VisualStudio2005 uses the dark system color here, while the first color
                    // falls to the default.
                    case ToolbarStyle.VisualStudio2005:
                        return SystemColors.ControlDark;

                    case ToolbarStyle.Office2000:
                    default:
                        return SystemColors.ControlLightLight;
                }
            }
        }
        #endregion // SeparatorColor2
    }
    #endregion //ToolSeparatorUIElement

    #region RibbonToolSeparatorUIElement class

    /// <summary>
    /// UI element which renders a tool break.
    /// </summary>
    public class RibbonToolSeparatorUIElement : UIElement
    {
        #region Constructor
        internal RibbonToolSeparatorUIElement( UIElement parent ) : base(parent)
        {
        }
        #endregion // Constructor

        #region GetSeparatorColors

        /// <summary>
        /// Without a manager both colors are system defaults; otherwise the style picks the theme
        /// colors, and any custom ribbon separator color set on the manager replaces them.
        /// </summary>
        private static void GetSeparatorColors( ControlUIElementBase controlElement, out Color color1, out Color color2 )
        {
            UltraToolbarsManager manager = ( controlElement != null ) ? controlElement.UltraControl as UltraToolbarsManager : null;

            if ( manager == null )
            {
                color1 = SystemColors.ControlDark;
                color2 = SystemColors.ControlLightLight;
                return;
            }

            Color colorTheme1;
            Color colorTheme2;

            switch ( manager.StyleResolved )
            {
                case ToolbarStyle.Office2007:
                case ToolbarStyle.OfficeXP:
                case ToolbarStyle.Office2003:
                    colorTheme1 = manager.MSColors.SeparatorDark;
                    colorTheme2 = manager.MSColors.SeparatorLight;
                    break;

                case ToolbarStyle.Office2000:
                default:
                    colorTheme1 = SystemColors.ControlDark;
                    colorTheme2 = SystemColors.ControlLightLight;
                    break;
            }

            // The theme color is passed as the default, so it is returned when no custom value is
            // set.
            color1 = (Color)StyleUtils.GetCachedPropertyVal( manager, StyleUtils.CustomProperty.RibbonToolSeparatorColor, Color.Empty, Color.Empty, colorTheme1 );
            color2 = (Color)StyleUtils.GetCachedPropertyVal( manager, StyleUtils.CustomProperty.RibbonToolSeparatorColor2, Color.Empty, Color.Empty, colorTheme2 );
        }

        #endregion // GetSeparatorColors

        #region DrawBackColor
        /// <summary>
        /// Virtual method that actually draws the backgound of the the element.
        /// </summary>
        /// <param name="drawParams">The UIElementDrawParams structure with all needed drawing paramters.</param>
        protected override void DrawBackColor( ref UIElementDrawParams drawParams )
        {
            // do nothing
        }
        #endregion // DrawBackColor

        #region DrawBorders
        /// <summary>
        /// Virtual method that draws the borders of the element.
        /// </summary>
        /// <param name="drawParams">The UIElementDrawParams structure with all needed drawing paramters.</param>
        protected override void DrawBorders( ref UIElementDrawParams drawParams )
        {
            Rectangle rect = this.Rect;

            Point start = Point.Empty;
            Point end = Point.Empty;

            // The ribbon separator is inset 4 pixels at top and bottom. Example: a rect at (0,0)
            // sized 4 by 30 draws at X = 1 from Y = 4 to Y = 26, then X = 2 for the second line.
            start.X = rect.Left + rect.Width / 2 - 1;
            start.Y = rect.Top + 4;

            end.X = start.X;
            end.Y = rect.Bottom - 4;

            Color color1;
            Color color2;
            GetSeparatorColors( drawParams.ControlElement, out color1, out color2 );

            // Pens come from the draw cache, so they are not disposed here.
            Pen lightPen = drawParams.GetPen( DrawCache.PenType.ButtonShadowDark, color1 );
            Pen darkPen = drawParams.GetPen( DrawCache.PenType.ButtonHighLight, color2 );
            drawParams.Graphics.DrawLine( lightPen, start, end );

            start.X++;
            end.X++;

            drawParams.Graphics.DrawLine( darkPen, start, end );
        }
        #endregion // DrawBorders

        #region DrawImageBackground
        /// <summary>
        /// Virtual method that actually draws the background image of the the element.
        /// </summary>
        /// <param name="drawParams">The UIElementDrawParams structure with all needed drawing paramters.</param>
        protected override void DrawImageBackground( ref UIElementDrawParams drawParams )
        {
            // do nothing
        }           
        #endregion // DrawImageBackground
    }
    #endregion // RibbonToolSeparatorUIElement class
}
