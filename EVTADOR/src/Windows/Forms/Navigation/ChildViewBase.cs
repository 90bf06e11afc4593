/*
 * Code half of the user control: the constructor builds the designer-made title, workspace and
 * error provider, and GrandparentRefresh repaints an ancestor.
 */
using System.Windows.Forms;

namespace EVTADOR.Windows.Forms.Navigation
{
    public partial class ChildViewBase : System.Windows.Forms.UserControl
    {
        public ChildViewBase()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        protected void GrandparentRefresh()
        {
            // Repaints the direct parent instead when there is no grandparent.
            if (this.Parent.Parent != null)
            {
                this.Parent.Parent.Refresh();
            }
            else
            {
                this.Parent.Refresh();
            }
        }
    }
}
