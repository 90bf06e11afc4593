// Stand-in for the WizardWorks wizard page: a panel with a painted header band and the ValidatePage/PageExit events.
using System.Drawing;
using System.Windows.Forms;

namespace WizardWorks
{
    /// <summary>One page of a WizardWorksControl.</summary>
    public class WizardWorksPage : Panel
    {
        public delegate void ValidatePageEventHandler(object sender, WizardPageEventArgs e);
        public delegate void PageExitEventHandler(object sender, WizardPageEventArgs e);

        /// <summary>Raised by Next before the wizard's NextButtonClick; CancelAction keeps the page.</summary>
        public event ValidatePageEventHandler ValidatePage;
        /// <summary>Raised whenever the page is left, in either direction.</summary>
        public event PageExitEventHandler PageExit;

        public const int HeaderHeight = 64;

        public WizardWorksPage()
        {
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
        }

        public ButtonConfiguration ButtonConfig { get; set; }
        public bool OverrideButtonState { get; set; }
        public bool SuppressValidation { get; set; }
        public enumPageType PageType { get; set; }

        private string m_pageHeading;
        public string PageHeading
        {
            get { return m_pageHeading; }
            set { m_pageHeading = value; Invalidate(); }
        }

        internal bool RaiseValidatePage()
        {
            WizardPageEventArgs args = new WizardPageEventArgs();
            if (ValidatePage != null) ValidatePage(this, args);
            return !args.CancelAction;
        }

        internal void RaisePageExit()
        {
            if (PageExit != null) PageExit(this, new WizardPageEventArgs());
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            WizardWorksControl wizard = Parent as WizardWorksControl;
            Rectangle band = new Rectangle(0, 0, Width, HeaderHeight);
            e.Graphics.FillRectangle(Brushes.White, band);
            e.Graphics.DrawLine(SystemPens.ControlDark, 0, HeaderHeight, Width, HeaderHeight);
            int textRight = Width - 8;
            if (wizard != null && wizard.WizardImage != null)
            {
                Image image = wizard.WizardImage;
                int size = HeaderHeight - 8;
                e.Graphics.DrawImage(image, new Rectangle(Width - size - 4, 4, size, size));
                textRight -= size + 4;
            }
            int y = 8;
            if (wizard != null && wizard.WizardHeadingVisible && !string.IsNullOrEmpty(wizard.WizardHeading))
            {
                using (Font bold = new Font(Font, FontStyle.Bold))
                    e.Graphics.DrawString(wizard.WizardHeading, bold, Brushes.Black, 8, y);
                y += Font.Height + 4;
            }
            if (!string.IsNullOrEmpty(m_pageHeading))
                e.Graphics.DrawString(m_pageHeading, Font, Brushes.Black, new RectangleF(16, y, textRight - 16, HeaderHeight - y));
        }
    }
}
