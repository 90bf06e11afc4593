// Stand-in for the rest of Infragistics.Win.UltraWinToolbars (not served): the manager, toolbars, tools and the tools collection base the 003 fragment builds on.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Runtime.Serialization;

using Infragistics.Shared;

namespace Infragistics.Win.UltraWinToolbars
{
    public enum ToolbarStyle
    {
        Office2000,
        OfficeXP,
        Office2003,
        VisualStudio2005,
        Office2007,
        WindowsVista,
        VisualStudio2008,
        Office2010,
        Office2013,
    }

    public enum ToolbarType
    {
        Normal,
        ControlContainerHostForPopupMenu,
    }

    /// <summary>
    /// An owner of a tools collection: the manager, a toolbar, a popup menu or a ribbon group.
    /// </summary>
    public interface IToolsCollectionOwner
    {
        UltraToolbarsManager ToolbarsManager { get; }
    }

    /// <summary>
    /// Identifies a kind of tool; there is one instance per tool class, so ids compare by reference.
    /// </summary>
    public sealed class ToolTypeID
    {
        private static readonly Dictionary<Type, ToolTypeID> ids = new Dictionary<Type, ToolTypeID>();
        private readonly Type toolType;

        private ToolTypeID(Type toolType)
        {
            this.toolType = toolType;
        }

        internal static ToolTypeID For(Type toolType)
        {
            lock (ids)
            {
                ToolTypeID id;
                if (!ids.TryGetValue(toolType, out id))
                    ids[toolType] = id = new ToolTypeID(toolType);
                return id;
            }
        }

        public override string ToString()
        {
            return this.toolType.Name;
        }
    }

    /// <summary>
    /// Properties shared by a root tool and every instance of it.
    /// </summary>
    [Serializable]
    public class SharedProps
    {
        public SharedProps()
        {
            this.Visible = true;
            this.Enabled = true;
        }

        public string Caption { get; set; }

        public bool Visible { get; set; }

        public bool Enabled { get; set; }

        public string KeyTip { get; set; }

        public void InitializeFrom(SharedProps source)
        {
            this.Caption = source.Caption;
            this.Visible = source.Visible;
            this.Enabled = source.Enabled;
            this.KeyTip = source.KeyTip;
        }
    }

    /// <summary>
    /// A tool. The manager's Tools hold the root tools; toolbars and menus hold instances that share the root tool's SharedProps.
    /// </summary>
    [Serializable]
    public abstract class ToolBase : IKeyedSubObjectEx, IKeyTipProvider
    {
        private SharedProps sharedProps = new SharedProps();
        [NonSerialized]
        private UltraToolbarsManager toolbarsManager;

        protected ToolBase(string key)
        {
            this.Key = key;
            this.RecentlyUsedResolved = true;
        }

        public string Key { get; private set; }

        public SharedProps SharedProps
        {
            get { return this.sharedProps; }
        }

        public UltraToolbarsManager ToolbarsManager
        {
            get { return this.toolbarsManager; }
            internal set { this.toolbarsManager = value; }
        }

        public bool BumpedFromToolbar { get; set; }

        public bool RecentlyUsedResolved { get; set; }

        public bool IsInstanceInherited { get; set; }

        public bool VisibleResolved
        {
            get { return this.sharedProps.Visible; }
        }

        public bool EnabledResolved
        {
            get { return this.sharedProps.Enabled; }
        }

        public virtual bool CanActivate
        {
            get { return true; }
        }

        public string KeyTip
        {
            get { return this.sharedProps.KeyTip; }
        }

        string IKeyedSubObjectEx.KeyLowercaseInterned
        {
            get { return string.Intern(this.Key.ToLower(CultureInfo.InvariantCulture)); }
        }

        internal bool InheritedResolved
        {
            get { return this.IsInstanceInherited; }
        }

        internal ToolTypeID UnderlyingToolTypeID
        {
            get { return ToolTypeID.For(this.GetType()); }
        }

        /// <summary>
        /// The shared props the tool had before it was hooked up to its root tool.
        /// </summary>
        internal SharedProps UnCustomizedSharedProps { get; set; }

        /// <summary>
        /// A bumped tool is not shown on its toolbar, so it counts as visible only when bumped tools are included.
        /// </summary>
        internal bool IsVisible(bool includeBumped)
        {
            return this.VisibleResolved && (includeBumped || !this.BumpedFromToolbar);
        }

        internal IKeyTipProvider[] GetKeyTipProviders()
        {
            return string.IsNullOrEmpty(this.KeyTip) ? new IKeyTipProvider[0] : new IKeyTipProvider[] { this };
        }

        internal void InternalSetSharedProps(SharedProps props)
        {
            this.sharedProps = props;
        }

        /// <summary>
        /// A new instance of this tool, sharing its SharedProps.
        /// </summary>
        internal ToolBase CloneInstance()
        {
            return (ToolBase)this.MemberwiseClone();
        }

        /// <summary>
        /// A copy of this tool with SharedProps of its own, to become a root tool.
        /// </summary>
        internal ToolBase CloneForRootTool()
        {
            ToolBase tool = this.CloneInstance();
            tool.sharedProps = new SharedProps();
            return tool;
        }
    }

    [Serializable]
    public class ButtonTool : ToolBase
    {
        public ButtonTool(string key) : base(key)
        {
        }
    }

    [Serializable]
    public class PopupMenuTool : ToolBase, IToolsCollectionOwner
    {
        private ToolsCollection tools;

        public PopupMenuTool(string key) : base(key)
        {
        }

        public ToolsCollection Tools
        {
            get { return this.tools ?? (this.tools = new ToolsCollection(this)); }
        }

        /// <summary>
        /// The tool the popup stands for when it is torn away, e.g. a control container.
        /// </summary>
        public ToolBase UnderlyingTool { get; set; }
    }

    [Serializable]
    public class SystemMenuTool : PopupMenuTool
    {
        public SystemMenuTool(string key) : base(key)
        {
        }
    }

    [Serializable]
    public class QuickCustomizeToolBase : ToolBase
    {
        public QuickCustomizeToolBase(string key) : base(key)
        {
        }
    }

    [Serializable]
    public abstract class PopupControlContainerToolBase : ToolBase
    {
        protected PopupControlContainerToolBase(string key) : base(key)
        {
        }
    }

    /// <summary>
    /// A toolbar; it owns its tools. Set the bumped-tools and tear-away settings before Tools is first read.
    /// </summary>
    public class UltraToolbarBase : IToolsCollectionOwner
    {
        private ToolsCollection tools;
        private QuickCustomizeToolBase quickCustomizeTool;

        public UltraToolbarBase(string key)
        {
            this.Key = key;
            this.CanBeModified = true;
        }

        public string Key { get; private set; }

        public UltraToolbarsManager ToolbarsManager { get; set; }

        public ToolsCollection Tools
        {
            get { return this.tools ?? (this.tools = new ToolsCollection(this)); }
        }

        public PopupMenuTool TearawayToolOwnerInternal { get; set; }

        public bool BumpedToolsOnly { get; set; }

        public List<UltraToolbarBase> RootToolbars { get; set; }

        public bool IsBumpedToolsToolbar
        {
            get { return this.BumpedToolsOnly; }
        }

        public bool ShowSystemMenu { get; set; }

        public bool ShowQuickCustomizeTool { get; set; }

        public QuickCustomizeToolBase QuickCustomizeTool
        {
            get { return this.quickCustomizeTool ?? (this.quickCustomizeTool = new QuickCustomizeToolBase(this.Key + ".QuickCustomize")); }
        }

        public bool CanBeModified { get; set; }

        public UltraToolbarBase OwningTaskPaneToolbar { get; set; }

        public ToolbarType ToolbarType { get; set; }
    }

    public class RibbonGroup : IToolsCollectionOwner
    {
        private ToolsCollection tools;

        public RibbonGroup()
        {
            this.CanBeModified = true;
        }

        public UltraToolbarsManager ToolbarsManager { get; set; }

        public ToolsCollection Tools
        {
            get { return this.tools ?? (this.tools = new ToolsCollection(this)); }
        }

        public bool CanBeModified { get; set; }
    }

    public class CustomizeDialog
    {
        public CustomizeDialog()
        {
            this.ShowNewToolPlaceHolder = true;
        }

        public bool ShowNewToolPlaceHolder { get; set; }

        public bool ShouldDisplayNewToolPlaceHolder(IToolsCollectionOwner owner)
        {
            return this.ShowNewToolPlaceHolder;
        }
    }

    /// <summary>
    /// Holds the root tools (Tools), the tools merged in from child forms (MergedTools), the style and its colours.
    /// </summary>
    public class UltraToolbarsManager : IToolsCollectionOwner
    {
        private SystemMenuTool systemMenu;

        public UltraToolbarsManager()
        {
            this.Tools = new RootToolsCollection(this);
            this.MergedTools = new MergedToolsCollection(this);
            this.CustomizeDialog = new CustomizeDialog();
            this.MSColors = new MicrosoftColorTable(Color.FromArgb(106, 140, 203), Color.White);
            this.CustomProperties = new Dictionary<StyleUtils.CustomProperty, object>();
        }

        UltraToolbarsManager IToolsCollectionOwner.ToolbarsManager
        {
            get { return this; }
        }

        public RootToolsCollection Tools { get; private set; }

        public MergedToolsCollection MergedTools { get; private set; }

        public SystemMenuTool SystemMenu
        {
            get { return this.systemMenu ?? (this.systemMenu = new SystemMenuTool("SystemMenu") { ToolbarsManager = this }); }
        }

        public ToolbarStyle Style { get; set; }

        public ToolbarStyle StyleResolved
        {
            get { return this.Style; }
        }

        public MicrosoftColorTable MSColors { get; private set; }

        /// <summary>
        /// Values that override the style's colours.
        /// </summary>
        public Dictionary<StyleUtils.CustomProperty, object> CustomProperties { get; private set; }

        public bool Customizing { get; set; }

        public CustomizeDialog CustomizeDialog { get; private set; }

        public bool IsDesignMode { get; set; }

        /// <summary>
        /// The root tool with the tool's key, or null.
        /// </summary>
        public ToolBase GetRootTool(ToolBase tool)
        {
            return this.Tools[tool.Key];
        }
    }

    public static class StyleUtils
    {
        public enum CustomProperty
        {
            ToolSeparatorColor,
            ToolSeparatorColor2,
            RibbonToolSeparatorColor,
            RibbonToolSeparatorColor2,
        }

        /// <summary>
        /// The value set for the property on the manager (else propertyValue); defaultValue where that is unsetValue.
        /// </summary>
        public static object GetCachedPropertyVal(UltraToolbarsManager manager, CustomProperty property, object propertyValue, object unsetValue, object defaultValue)
        {
            object value;
            if (!manager.CustomProperties.TryGetValue(property, out value))
                value = propertyValue;
            return object.Equals(value, unsetValue) ? defaultValue : value;
        }
    }

    /// <summary>
    /// The element that draws a toolbar; its children are the toolbar's tools and separators.
    /// </summary>
    public class ToolbarUIElement : UIElement
    {
        public ToolbarUIElement(UIElement parent, UltraToolbarBase toolbar) : base(parent)
        {
            this.Toolbar = toolbar;
        }

        public UltraToolbarBase Toolbar { get; private set; }

        public UltraToolbarsManager ToolbarsManager
        {
            get { return this.Toolbar == null ? null : this.Toolbar.ToolbarsManager; }
        }
    }

    /// <summary>
    /// A list of tools with keys compared case-insensitively; its owner gives the manager the keys are looked up in.
    /// </summary>
    [Serializable]
    public abstract class ToolsCollectionBase : ICollection
    {
        private readonly List<ToolBase> list;
        [NonSerialized]
        private readonly IToolsCollectionOwner owner;
        private int version;

        internal ToolsCollectionBase(IToolsCollectionOwner owner)
        {
            this.owner = owner;
            this.list = new List<ToolBase>(this.InitialCapacity);
        }

        protected ToolsCollectionBase(SerializationInfo info, StreamingContext context)
        {
            this.list = new List<ToolBase>((ToolBase[])info.GetValue("Tools", typeof(ToolBase[])));
        }

        protected void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("Tools", this.PreventSerialization ? new ToolBase[0] : this.list.ToArray());
        }

        protected virtual int InitialCapacity
        {
            get { return 10; }
        }

        protected virtual bool PreventSerialization
        {
            get { return false; }
        }

        public IToolsCollectionOwner Owner
        {
            get { return this.owner; }
        }

        public UltraToolbarsManager ToolbarsManager
        {
            get { return this.owner == null ? null : this.owner.ToolbarsManager; }
        }

        internal bool OwnerIsToolbar
        {
            get { return this.owner is UltraToolbarBase; }
        }

        internal bool OwnerIsPopupMenu
        {
            get { return this.owner is PopupMenuTool; }
        }

        internal bool OwnerIsToolbarsManager
        {
            get { return this.owner is UltraToolbarsManager; }
        }

        internal bool OwnerIsRibbonGroup
        {
            get { return this.owner is RibbonGroup; }
        }

        // The stand-in has no option sets, and its shared props own no tools.
        internal bool OwnerIsOptionSet
        {
            get { return false; }
        }

        internal bool OwnerIsSharedProps
        {
            get { return false; }
        }

        public int Count
        {
            get { return this.list.Count; }
        }

        /// <summary>
        /// Changes with every change of the collection.
        /// </summary>
        public int Version
        {
            get { return this.version; }
        }

        public bool IsSynchronized
        {
            get { return false; }
        }

        public object SyncRoot
        {
            get { return ((ICollection)this.list).SyncRoot; }
        }

        public ToolBase this[int index]
        {
            get { return this.list[index]; }
        }

        /// <summary>
        /// The tool with the key, or null.
        /// </summary>
        public ToolBase this[string key]
        {
            get
            {
                int index = this.IndexOf(key);
                return index < 0 ? null : this.list[index];
            }
        }

        public int IndexOf(ToolBase tool)
        {
            return this.list.IndexOf(tool);
        }

        public int IndexOf(string key)
        {
            return this.list.FindIndex(tool => string.Equals(tool.Key, key, StringComparison.OrdinalIgnoreCase));
        }

        public ToolEnumerator GetEnumerator()
        {
            return new ToolEnumerator(this);
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        public void CopyTo(Array array, int index)
        {
            ((ICollection)this.list).CopyTo(array, index);
        }

        public virtual int Add(ToolBase tool)
        {
            return this.InternalInsertAt(tool, this.list.Count, false);
        }

        public virtual void AddRange(ToolBase[] tools)
        {
            foreach (ToolBase tool in tools)
                this.Add(tool);
        }

        public virtual void Clear()
        {
            this.list.Clear();
            this.version++;
        }

        public virtual void Remove(ToolBase tool)
        {
            if (this.list.Remove(tool))
                this.version++;
        }

        public virtual void RemoveAt(int index)
        {
            this.list.RemoveAt(index);
            this.version++;
        }

        /// <summary>
        /// Inserts the tool (or a new instance of it) at index, or at the end for a negative index.
        /// </summary>
        internal int AddHelper(ToolBase tool, bool createInstance, int index)
        {
            return this.InternalInsertAt(tool, index < 0 ? this.list.Count : index, createInstance);
        }

        /// <summary>
        /// Inserts the tool, or with createInstance a new instance sharing its SharedProps; returns where it landed.
        /// </summary>
        internal int InternalInsertAt(ToolBase tool, int index, bool createInstance)
        {
            ToolBase item = createInstance ? tool.CloneInstance() : tool;
            if (this.ToolbarsManager != null)
                item.ToolbarsManager = this.ToolbarsManager;
            this.list.Insert(index, item);
            this.version++;
            return index;
        }

        internal void CacheUnCustomizedToolInfoOnTools()
        {
            foreach (ToolBase tool in this.list)
                tool.UnCustomizedSharedProps = tool.SharedProps;
        }
    }
}

namespace Infragistics.Win.UltraWinToolbars.Design
{
    /// <summary>
    /// The "type here" tool shown at the end of a tools collection while customizing.
    /// </summary>
    public class NewToolPlaceHolderTool : ToolBase
    {
        internal NewToolPlaceHolderTool(ToolsCollection tools) : base("NewToolPlaceHolder")
        {
            this.Tools = tools;
        }

        public ToolsCollection Tools { get; private set; }
    }
}
