// Stand-in for the WizardWorks wizard control: pages shown one at a time, Back/Next/Finish/Cancel buttons and their events.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Windows.Forms;

namespace WizardWorks
{
    /// <summary>The pages of a wizard; the index of a page is its position in AddRange order.</summary>
    public class WizardPageCollection : Collection<WizardWorksPage>
    {
        private readonly WizardWorksControl m_owner;

        internal WizardPageCollection(WizardWorksControl owner)
        {
            m_owner = owner;
        }

        public void AddRange(WizardWorksPage[] pages)
        {
            foreach (WizardWorksPage page in pages) Add(page);
        }

        protected override void InsertItem(int index, WizardWorksPage item)
        {
            base.InsertItem(index, item);
            if (item.Parent != m_owner) m_owner.Controls.Add(item);
            m_owner.ShowPage(m_owner.CurrentPageIndex < 0 ? m_owner.InitialPageIndex : m_owner.CurrentPageIndex);
        }
    }

    /// <summary>
    /// A wizard. Next runs the page's ValidatePage, then NextButtonClick, then steps to the next
    /// page unless either set CancelAction. Leaving a page raises its PageExit. Back returns to the
    /// page shown before. Finish raises FinishButtonClick and Cancel (after the confirmation)
    /// raises CancelButtonClick; unless CancelAction is set, both then close the form.
    /// </summary>
    public class WizardWorksControl : UserControl
    {
        public delegate void NextButtonClickEventHandler(object sender, WizardButtonClickEventArgs e);
        public delegate void BackButtonClickEventHandler(object sender, WizardButtonClickEventArgs e);
        public delegate void FinishButtonClickEventHandler(object sender, WizardButtonClickEventArgs e);
        public delegate void CancelButtonClickEventHandler(object sender, WizardButtonClickEventArgs e);

        public event NextButtonClickEventHandler NextButtonClick;
        public event BackButtonClickEventHandler BackButtonClick;
        public event FinishButtonClickEventHandler FinishButtonClick;
        public event CancelButtonClickEventHandler CancelButtonClick;

        private readonly WizardPageCollection m_pages;
        private readonly Stack<int> m_history = new Stack<int>();
        private readonly Button[] m_buttons;
        private readonly WizardCancelProperties m_cancelProperties = new WizardCancelProperties();
        private int m_currentPageIndex = -1;
        private int m_initialPageIndex;
        private Form m_hookedForm;
        private bool m_formClosing;

        public WizardWorksControl()
        {
            m_pages = new WizardPageCollection(this);
            m_buttons = new Button[5];
            string[] names = { "backButton", "nextButton", "finishButton", "cancelButton", "helpButton" };
            EventHandler[] handlers = { delegate { Back(); }, delegate { Next(); }, delegate { Finish(); }, delegate { Cancel(); }, null };
            for (int i = 0; i < m_buttons.Length; i++)
            {
                Button button = new Button();
                button.Name = names[i];
                button.Size = new Size(88, 24);
                button.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
                if (handlers[i] != null) button.Click += handlers[i];
                m_buttons[i] = button;
                Controls.Add(button);
            }
            WizardHeadingVisible = true;
        }

        #region Properties

        public WizardPageCollection WizardPages
        {
            get { return m_pages; }
        }

        public int InitialPageIndex
        {
            get { return m_initialPageIndex; }
            set
            {
                m_initialPageIndex = value;
                if (m_pages.Count > value) ShowPage(value);
            }
        }

        public int CurrentPageIndex
        {
            get { return m_currentPageIndex; }
        }

        public WizardCancelProperties WizardCancelProperties
        {
            get { return m_cancelProperties; }
        }

        public new WizardAccessibleRole AccessibleRole
        {
            get { return base.AccessibleRole; }
            set { base.AccessibleRole = value.Value; }
        }

        public string WizardHeading { get; set; }
        public bool WizardHeadingVisible { get; set; }
        public Image WizardImage { get; set; }
        public PictureBoxSizeMode WizardImageStyle { get; set; }

        public Font WizardButtonFont
        {
            get { return m_buttons[0].Font; }
            set { foreach (Button button in m_buttons) button.Font = value; }
        }

        public FlatStyle WizardButtonFlatStyle
        {
            get { return m_buttons[0].FlatStyle; }
            set { foreach (Button button in m_buttons) button.FlatStyle = value; }
        }

        #endregion

        #region Navigation

        /// <summary>Leaves the current page and shows page <paramref name="index"/>; no validation.</summary>
        public void NavigateTo(int index)
        {
            if (index < 0 || index >= m_pages.Count) throw new ArgumentOutOfRangeException("index");
            int previous = m_currentPageIndex;
            if (previous >= 0) m_pages[previous].RaisePageExit();
            if (previous >= 0 && previous != index) m_history.Push(previous);
            ShowPage(index);
        }

        public void NextPage()
        {
            NavigateTo(m_currentPageIndex + 1);
        }

        /// <summary>Leaves the current page and returns to the page shown before it.</summary>
        public void PreviousPage()
        {
            if (m_history.Count == 0) return;
            if (m_currentPageIndex >= 0) m_pages[m_currentPageIndex].RaisePageExit();
            ShowPage(m_history.Pop());
        }

        /// <summary>The Next button.</summary>
        public void Next()
        {
            WizardWorksPage page = CurrentPage;
            if (page == null) return;
            if (!page.SuppressValidation && !page.RaiseValidatePage()) return;
            WizardButtonClickEventArgs args = new WizardButtonClickEventArgs();
            if (NextButtonClick != null) NextButtonClick(this, args);
            if (!args.CancelAction && m_currentPageIndex + 1 < m_pages.Count) NextPage();
        }

        /// <summary>The Back button.</summary>
        public void Back()
        {
            WizardButtonClickEventArgs args = new WizardButtonClickEventArgs();
            if (BackButtonClick != null) BackButtonClick(this, args);
            if (!args.CancelAction) PreviousPage();
        }

        /// <summary>The Finish button.</summary>
        public void Finish()
        {
            WizardButtonClickEventArgs args = new WizardButtonClickEventArgs();
            if (FinishButtonClick != null) FinishButtonClick(this, args);
            if (!args.CancelAction) CloseForm();
        }

        /// <summary>The Cancel button: asks first when ConfirmOnCancel is set.</summary>
        public void Cancel()
        {
            if (m_cancelProperties.ConfirmOnCancel)
            {
                DialogResult answer = MessageBox.Show(FindForm(), m_cancelProperties.ConfirmationMessage,
                    m_cancelProperties.ConfirmWindowTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (answer != DialogResult.Yes) return;
            }
            WizardButtonClickEventArgs args = new WizardButtonClickEventArgs();
            if (CancelButtonClick != null) CancelButtonClick(this, args);
            if (!args.CancelAction) CloseForm();
        }

        #endregion

        #region Implementation

        private WizardWorksPage CurrentPage
        {
            get { return m_currentPageIndex >= 0 && m_currentPageIndex < m_pages.Count ? m_pages[m_currentPageIndex] : null; }
        }

        internal void ShowPage(int index)
        {
            if (index < 0 || index >= m_pages.Count) return;
            m_currentPageIndex = index;
            for (int i = 0; i < m_pages.Count; i++) m_pages[i].Visible = i == index;
            UpdateButtons();
        }

        private void UpdateButtons()
        {
            WizardWorksPage page = CurrentPage;
            ButtonConfiguration config = page != null ? page.ButtonConfig : null;
            int right = ClientSize.Width - 8;
            for (int i = m_buttons.Length - 1; i >= 0; i--)
            {
                Button button = m_buttons[i];
                button.Visible = config != null && config.Visible[i];
                button.Enabled = config != null && config.Enabled[i];
                if (config != null)
                {
                    button.Text = config.Texts[i];
                    button.Size = config.ButtonSize;
                }
                if (!button.Visible) continue;
                button.Location = new Point(right - button.Width, ClientSize.Height - button.Height - 8);
                right -= button.Width + (config != null ? config.Spacing + 4 : 6);
                button.BringToFront();
            }
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            if (m_buttons != null) UpdateButtons();
        }

        protected override void OnParentChanged(EventArgs e)
        {
            base.OnParentChanged(e);
            if (m_hookedForm != null)
            {
                m_hookedForm.FormClosing -= OnFormClosing;
                m_hookedForm.FormClosed -= OnFormClosed;
            }
            m_hookedForm = FindForm();
            if (m_hookedForm != null)
            {
                m_hookedForm.FormClosing += OnFormClosing;
                m_hookedForm.FormClosed += OnFormClosed;
            }
        }

        private void OnFormClosed(object sender, FormClosedEventArgs e)
        {
            m_formClosing = false;
        }

        private void OnFormClosing(object sender, FormClosingEventArgs e)
        {
            if (!e.Cancel) m_formClosing = true;
        }

        /// <summary>Closes the form, unless the handler already did.</summary>
        private void CloseForm()
        {
            Form form = FindForm();
            if (form == null || form.IsDisposed || m_formClosing) return;
            form.Close();
        }

        #endregion
    }
}
