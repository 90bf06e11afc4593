// Stand-in for Infragistics.Win.UltraWinTabControl (not served): a Panel holding a TabControl whose pages show the UltraTabPageControl panels.
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinTabControl
{
    /// <summary>
    /// The controls of one tab.
    /// </summary>
    public class UltraTabPageControl : Panel
    {
    }

    /// <summary>
    /// Controls shown on every tab.
    /// </summary>
    public class UltraTabSharedControlsPage : Panel
    {
    }

    public class UltraTab
    {
        private string text;

        public UltraTab()
        {
        }

        // The designer passes true to one tab; what the flag means is not known and the stand-in ignores it.
        public UltraTab(bool flag) : this()
        {
        }

        public UltraTabPageControl TabPage { get; set; }

        public string Text
        {
            get { return this.text; }
            set
            {
                this.text = value;
                if (this.HostPage != null)
                    this.HostPage.Text = value;
            }
        }

        internal TabPage HostPage { get; set; }
    }

    /// <summary>
    /// The tabs in order; adding a tab shows its page on a tab of the inner TabControl.
    /// </summary>
    public class UltraTabsCollection
    {
        private readonly List<UltraTab> tabs = new List<UltraTab>();
        private readonly TabControl tabControl;

        internal UltraTabsCollection(TabControl tabControl)
        {
            this.tabControl = tabControl;
        }

        public int Count
        {
            get { return this.tabs.Count; }
        }

        public UltraTab this[int index]
        {
            get { return this.tabs[index]; }
        }

        public void AddRange(UltraTab[] tabs)
        {
            foreach (UltraTab tab in tabs)
            {
                tab.HostPage = new TabPage(tab.Text);
                if (tab.TabPage != null)
                {
                    tab.TabPage.Dock = DockStyle.Fill;
                    tab.HostPage.Controls.Add(tab.TabPage);
                }
                this.tabControl.TabPages.Add(tab.HostPage);
                this.tabs.Add(tab);
            }
        }
    }

    public class UltraTabControl : Panel, ISupportInitialize
    {
        private readonly TabControl tabControl = new TabControl();
        private UltraTabSharedControlsPage sharedControlsPage;

        public UltraTabControl()
        {
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            this.tabControl.Dock = DockStyle.Fill;
            this.Controls.Add(this.tabControl);
            this.Tabs = new UltraTabsCollection(this.tabControl);
        }

        public UltraTabsCollection Tabs { get; private set; }

        public Color BackColorInternal
        {
            get { return this.BackColor; }
            set { this.BackColor = value; }
        }

        /// <summary>
        /// The shared page stays hidden: the commit's shared pages hold no controls.
        /// </summary>
        public UltraTabSharedControlsPage SharedControlsPage
        {
            get { return this.sharedControlsPage; }
            set
            {
                this.sharedControlsPage = value;
                if (value != null)
                    value.Visible = false;
            }
        }

        public void BeginInit()
        {
            this.SuspendLayout();
        }

        public void EndInit()
        {
            this.ResumeLayout();
        }
    }
}
