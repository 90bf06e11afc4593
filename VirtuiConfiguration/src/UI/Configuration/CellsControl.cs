/*
 * Edits the per-load-cell settings held by an ISettingsManager: the list on the left shows every
 * LoadCellSettings entry, and the panel shows the fields of the selected one. Selecting an entry
 * turns its CellNumber into a zero-based index in m_currentCellIndex, and LoadData copies that
 * entry's values into the editors while m_isLoading is set. Each change handler writes straight
 * back into the same list entry, so edits land in the settings object as they are typed rather
 * than on a separate apply. Numeric fields are parsed with the current culture, and text that
 * fails to parse leaves the stored value as it was. RefreshData, from IConfigurationControl,
 * reloads the selected entry.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Reflection;
using System.Windows.Forms;
using Castle.Core;
using log4net;
using EVTADOR.Serial;
using EVTADOR.VIRTUi.Settings;

namespace EVTADOR.VIRTUi.UI.Configuration
{
    public class CellsControl : EVTADOR.Windows.Forms.Navigation.ChildListBoxBase, IConfigurationControl
    {
        /// <summary>
        /// Zero-based index into LoadCellSettingsList for the entry shown in the panel; every
        /// handler reads and writes the entry at this index.
        /// </summary>
        private int m_currentCellIndex;
        /// <summary>
        /// True while LoadData assigns control values, so the TextChanged and CheckedChanged
        /// handlers fired by those assignments do not write back into the settings as if they were
        /// user edits.
        /// </summary>
        private bool m_isLoading;
        /// <summary>
        /// Source and sink of all cell data; must be set before LoadCells, because selecting the
        /// first item runs LoadData, which reads it.
        /// </summary>
        private readonly ISettingsManager m_settingsManager;
        private EVTADOR.Windows.Forms.Validation.NumericTextBox zeroValue;
        private Label label14;
        /// <summary>
        /// Set in InitializeComponent to integer-only and non-negative, and parsed with int.Parse;
        /// the other three numeric boxes accept decimals and are parsed with double.Parse.
        /// </summary>
        private EVTADOR.Windows.Forms.Validation.NumericTextBox capacity;
        private Label label13;
        private Label label15;
        private TextBox cellName;
        private TextBox serialNumber;
        private Label label17;
        private Label label16;
        private Label label18;
        private EVTADOR.Windows.Forms.Validation.NumericTextBox factorySensitivity;
        private EVTADOR.Windows.Forms.Validation.NumericTextBox normalizationValue;
        private ImageList imageList;
        private ToolTip toolTip;
        /// <summary>
        /// Hidden (Visible is false in InitializeComponent), yet LoadData still sets it and its
        /// handler still writes the flag.
        /// </summary>
        private CheckBox activateDeadLoadCell;
        /// <summary>
        /// Owns imageList and toolTip, which are created with it, so Dispose releases them through
        /// this container.
        /// </summary>
        private IContainer components;
        /// <summary>
        /// Logger keyed to CellsControl; every method logs entry and exit at Info level in
        /// try/finally, so the exit line is written even when the body throws.
        /// </summary>
        private static readonly ILog m_logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public CellsControl(ISettingsManager settingsManager)
        {
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info("Entering CellsControl");
            }

            try
            {
                InitializeComponent();

                // Assigned after InitializeComponent has wired the handlers but before LoadCells,
                // whose selection change needs the manager.
                m_settingsManager = settingsManager;
                // Placeholder only: when the list has items, LoadCells selects the first one and
                // its handler replaces this with that entry's CellNumber minus one.
                m_currentCellIndex = 1;
                LoadCells();
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                {
                    m_logger.Info("Exiting CellsControl");
                }
            }
        }

        private void activateDeadLoadCell_CheckedChanged(object sender, EventArgs e)
        {
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info("Entering activateDeadLoadCell_CheckedChanged");
            }

            try
            {
                if (!m_isLoading)
                {
                    // Only this check box's CheckedChanged calls this, and outside loading it
                    // writes the flag to the currently selected entry.
                    m_settingsManager.LoadCellSettingsList[m_currentCellIndex].ActivateDeadLoadCell =
                        activateDeadLoadCell.Checked;
                }
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                {
                    m_logger.Info("Exiting activateDeadLoadCell_CheckedChanged");
                }
            }
        }

        /// <summary>
        /// Wired to the box's TextChanged, so it runs on every keystroke. When the box reports
        /// IsValid, the text is parsed and stored. "1,000" contains a group separator that
        /// int.Parse's default style rejects, and "3000000000" exceeds int.MaxValue; both are
        /// caught, so Capacity keeps its previous value.
        /// </summary>
        private void capacity_Validated(object sender, EventArgs e)
        {
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info("Entering capacity_Validated");
            }

            try
            {
                if (!m_isLoading && capacity.IsValid)
                {
                    try
                    {
                        m_settingsManager.LoadCellSettingsList[m_currentCellIndex].Capacity =
                            int.Parse(capacity.Text, CultureInfo.CurrentCulture);
                    }
                    catch (InvalidCastException)
                    {
                    }
                    catch (OverflowException)
                    {
                    }
                    catch (FormatException)
                    {
                    }
                }
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                {
                    m_logger.Info("Exiting capacity_Validated");
                }
            }
        }

        private void cellName_TextChanged(object sender, EventArgs e)
        {
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info("Entering cellName_TextChanged");
            }

            try
            {
                if (!m_isLoading)
                {
                    // Every keystroke in the name box updates the entry's Name at once.
                    m_settingsManager.LoadCellSettingsList[m_currentCellIndex].Name = cellName.Text;
                }
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                {
                    m_logger.Info("Exiting cellName_TextChanged");
                }
            }
        }

        /// <summary>
        /// Removes the error marks from the four numeric boxes so a message left from one cell does
        /// not show while another is displayed.
        /// </summary>
        private void ClearErrors()
        {
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info("Entering ClearErrors");
            }

            try
            {
                errorProvider.SetError(capacity, "");
                errorProvider.SetError(factorySensitivity, "");
                errorProvider.SetError(normalizationValue, "");
                errorProvider.SetError(zeroValue, "");
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                {
                    m_logger.Info("Exiting ClearErrors");
                }
            }
        }

        /// <summary>
        /// Runs on each TextChanged. The text is parsed with the current culture, so "2,5" gives
        /// 2.5 under de-DE. A parse failure is caught and leaves Sensitivity unchanged.
        /// </summary>
        private void factorySensitivity_Validated(object sender, EventArgs e)
        {
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info("Entering factorySensitivity_Validated");
            }

            try
            {
                if (!m_isLoading && factorySensitivity.IsValid)
                {
                    try
                    {
                        m_settingsManager.LoadCellSettingsList[m_currentCellIndex].Sensitivity =
                            double.Parse(factorySensitivity.Text, CultureInfo.CurrentCulture);
                    }
                    catch (InvalidCastException)
                    {
                    }
                    catch (FormatException)
                    {
                    }
                }
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                {
                    m_logger.Info("Exiting factorySensitivity_Validated");
                }
            }
        }

        /// <summary>
        /// Maps the selected item back to the list: a cell whose CellNumber is 3 becomes index 2.
        /// An empty selection leaves the index and the shown values untouched.
        /// </summary>
        private void itemsList_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info("Entering itemsList_SelectedIndexChanged");
            }

            try
            {
                if (itemsList.SelectedItems.Count > 0)
                {
                    LoadCellSettings loadCellSetting = itemsList.SelectedItems[0] as LoadCellSettings;
                    m_currentCellIndex = loadCellSetting.CellNumber - 1;
                    LoadData();
                }
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                {
                    m_logger.Info("Exiting itemsList_SelectedIndexChanged");
                }
            }
        }


        /// <summary>
        /// Rebuilds the list from the manager with redraw suspended; EndUpdate sits in finally so
        /// the list repaints even if adding an item throws.
        /// </summary>
        private void LoadCells()
        {
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info("Entering LoadCells");
            }

            try
            {
                try
                {
                    itemsList.BeginUpdate();
                    itemsList.Items.Clear();

                    foreach (LoadCellSettings cell in m_settingsManager.LoadCellSettingsList)
                    {
                        itemsList.Items.Add(cell);
                    }
                }
                finally
                {
                    itemsList.EndUpdate();

                    // Setting SelectedIndex raises SelectedIndexChanged, which loads the first
                    // cell into the editors; with no cells nothing is selected and the editors
                    // keep their designer defaults.
                    if (itemsList.Items.Count > 0)
                    {
                        itemsList.SelectedIndex = 0;
                    }
                }
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                {
                    m_logger.Info("Exiting LoadCells");
                }
            }
        }

        /// <summary>
        /// Copies every field of the current entry into the controls; its log lines say
        /// LoadDataImpl, so search logs for that name.
        /// </summary>
        private void LoadData()
        {
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info("Entering LoadDataImpl");
            }

            try
            {
                // Errors are cleared before the new values go in, so marks left from the previous
                // cell are gone.
                ClearErrors();

                m_isLoading = true;

                cellName.Text = m_settingsManager.LoadCellSettingsList[m_currentCellIndex].Name;
                serialNumber.Text = m_settingsManager.LoadCellSettingsList[m_currentCellIndex].SerialNumber;
                capacity.Text =
                    m_settingsManager.LoadCellSettingsList[m_currentCellIndex].Capacity.ToString(
                        CultureInfo.CurrentCulture);
                // Clears the capacity error again after its text is assigned, because the new text
                // follows the earlier ClearErrors call.
                capacity.ErrorProvider.SetError(capacity, "");
                factorySensitivity.Text =
                    m_settingsManager.LoadCellSettingsList[m_currentCellIndex].Sensitivity.ToString(
                        CultureInfo.CurrentCulture);
                zeroValue.Text = m_settingsManager.LoadCellSettingsList[m_currentCellIndex].Zero.ToString(
                    CultureInfo.CurrentCulture);
                normalizationValue.Text =
                    m_settingsManager.LoadCellSettingsList[m_currentCellIndex].Trim.ToString(
                        CultureInfo.CurrentCulture);
                activateDeadLoadCell.Checked = m_settingsManager.LoadCellSettingsList[m_currentCellIndex]
                    .ActivateDeadLoadCell;

                // Only after every control has been filled do handlers resume writing user
                // changes.
                m_isLoading = false;
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                {
                    m_logger.Info("Exiting LoadDataImpl");
                }
            }
        }

        private void normalizationValue_Validated(object sender, EventArgs e)
        {
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info("Entering normalizationValue_Validated");
            }

            try
            {
                if (!m_isLoading && normalizationValue.IsValid)
                {
                    try
                    {
                        // Normalization box maps to the entry's Trim property; text that does not
                        // parse is caught and leaves Trim as it was.
                        m_settingsManager.LoadCellSettingsList[m_currentCellIndex].Trim =
                            double.Parse(normalizationValue.Text, CultureInfo.CurrentCulture);
                    }
                    catch (InvalidCastException)
                    {
                    }
                    catch (FormatException)
                    {
                    }
                }
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                {
                    m_logger.Info("Exiting normalizationValue_Validated");
                }
            }
        }

        private void serialNumber_TextChanged(object sender, EventArgs e)
        {
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info("Entering serialNumber_TextChanged");
            }

            try
            {
                if (!m_isLoading)
                {
                    // Written on each keystroke, like the name.
                    m_settingsManager.LoadCellSettingsList[m_currentCellIndex].SerialNumber = serialNumber.Text;
                }
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                {
                    m_logger.Info("Exiting serialNumber_TextChanged");
                }
            }
        }

        private void zeroValue_Validated(object sender, EventArgs e)
        {
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info("Entering zeroValue_Validated");
            }

            try
            {
                if (!m_isLoading && zeroValue.IsValid)
                {
                    try
                    {
                        // Same parse-and-store path as the other decimal fields, storing into
                        // Zero.
                        m_settingsManager.LoadCellSettingsList[m_currentCellIndex].Zero =
                            double.Parse(zeroValue.Text, CultureInfo.CurrentCulture);
                    }
                    catch (InvalidCastException)
                    {
                    }
                    catch (FormatException)
                    {
                    }
                }
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                {
                    m_logger.Info("Exiting zeroValue_Validated");
                }
            }
        }

        #region IConfigurationControl Members

        /// <summary>
        /// Reloads the selected entry from the manager into the controls; its log lines say
        /// LoadData.
        /// </summary>
        public void RefreshData()
        {
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info("Entering LoadData");
            }

            try
            {
                LoadData();
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                {
                    m_logger.Info("Exiting LoadData");
                }
            }
        }

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EVTADOR.VIRTUi.UI.Configuration.CellsControl));
            this.zeroValue = new EVTADOR.Windows.Forms.Validation.NumericTextBox();
            this.label14 = new System.Windows.Forms.Label();
            this.capacity = new EVTADOR.Windows.Forms.Validation.NumericTextBox();
            this.label13 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.cellName = new System.Windows.Forms.TextBox();
            this.serialNumber = new System.Windows.Forms.TextBox();
            this.label17 = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.label18 = new System.Windows.Forms.Label();
            this.factorySensitivity = new EVTADOR.Windows.Forms.Validation.NumericTextBox();
            this.normalizationValue = new EVTADOR.Windows.Forms.Validation.NumericTextBox();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.activateDeadLoadCell = new System.Windows.Forms.CheckBox();
            this.panelData.SuspendLayout();
            this.panelWorkspace.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // itemsList
            // 
            this.itemsList.ImageList = this.imageList;
            this.itemsList.ItemHeight = 17;
            this.itemsList.Size = new System.Drawing.Size(140, 337);
            this.toolTip.SetToolTip(this.itemsList, "Available Cells");
            this.itemsList.SelectedIndexChanged += new System.EventHandler(this.itemsList_SelectedIndexChanged);
            // 
            // panelData
            // 
            this.panelData.Controls.Add(this.activateDeadLoadCell);
            this.panelData.Controls.Add(this.zeroValue);
            this.panelData.Controls.Add(this.label14);
            this.panelData.Controls.Add(this.capacity);
            this.panelData.Controls.Add(this.label13);
            this.panelData.Controls.Add(this.label15);
            this.panelData.Controls.Add(this.cellName);
            this.panelData.Controls.Add(this.serialNumber);
            this.panelData.Controls.Add(this.label17);
            this.panelData.Controls.Add(this.label16);
            this.panelData.Controls.Add(this.label18);
            this.panelData.Controls.Add(this.factorySensitivity);
            this.panelData.Controls.Add(this.normalizationValue);
            this.panelData.Location = new System.Drawing.Point(152, 4);
            this.panelData.Size = new System.Drawing.Size(473, 337);
            // 
            // splitter
            // 
            this.splitter.Location = new System.Drawing.Point(144, 4);
            this.splitter.Size = new System.Drawing.Size(8, 337);
            // 
            // childTitle
            // 
            this.childTitle.Direction = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            this.childTitle.EnableGradient = true;
            this.childTitle.ForeColor = System.Drawing.Color.White;
            this.childTitle.Image = ((System.Drawing.Image)(resources.GetObject("childTitle.Image")));
            this.childTitle.LeftColor = System.Drawing.SystemColors.ControlLight;
            this.childTitle.Location = new System.Drawing.Point(1, 1);
            this.childTitle.RightColor = System.Drawing.SystemColors.ControlDark;
            this.childTitle.Size = new System.Drawing.Size(629, 32);
            this.childTitle.Text = "Load Cells";
            this.childTitle.UseThemes = false;
            // 
            // panelWorkspace
            // 
            this.panelWorkspace.Location = new System.Drawing.Point(1, 33);
            this.panelWorkspace.Size = new System.Drawing.Size(629, 345);
            // 
            // zeroValue
            // 
            this.zeroValue.AllowNegative = false;
            this.zeroValue.ErrorProvider = this.errorProvider;
            this.zeroValue.IntegerOnly = false;
            this.zeroValue.Location = new System.Drawing.Point(15, 191);
            this.zeroValue.Name = "zeroValue";
            this.zeroValue.Size = new System.Drawing.Size(184, 21);
            this.zeroValue.TabIndex = 13;
            this.zeroValue.ValidateOnChange = false;
            this.zeroValue.TextChanged += new System.EventHandler(this.zeroValue_Validated);
            // 
            // label14
            // 
            this.label14.BackColor = System.Drawing.Color.Transparent;
            this.label14.Location = new System.Drawing.Point(239, 175);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(184, 16);
            this.label14.TabIndex = 14;
            this.label14.Text = "Normalization Value";
            // 
            // capacity
            // 
            this.capacity.AllowNegative = false;
            this.capacity.ErrorProvider = this.errorProvider;
            this.capacity.IntegerOnly = true;
            this.capacity.Location = new System.Drawing.Point(15, 143);
            this.capacity.Name = "capacity";
            this.capacity.Size = new System.Drawing.Size(184, 21);
            this.capacity.TabIndex = 9;
            this.capacity.ValidateOnChange = false;
            this.capacity.TextChanged += new System.EventHandler(this.capacity_Validated);
            // 
            // label13
            // 
            this.label13.BackColor = System.Drawing.Color.Transparent;
            this.label13.Location = new System.Drawing.Point(239, 127);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(184, 16);
            this.label13.TabIndex = 10;
            this.label13.Text = "Factory Sensitivity (mV)";
            // 
            // label15
            // 
            this.label15.BackColor = System.Drawing.Color.Transparent;
            this.label15.Location = new System.Drawing.Point(15, 175);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(184, 16);
            this.label15.TabIndex = 12;
            this.label15.Text = "Zero Value";
            // 
            // cellName
            // 
            this.cellName.Location = new System.Drawing.Point(15, 39);
            this.cellName.Name = "cellName";
            this.cellName.Size = new System.Drawing.Size(408, 21);
            this.cellName.TabIndex = 5;
            this.cellName.TextChanged += new System.EventHandler(this.cellName_TextChanged);
            // 
            // serialNumber
            // 
            this.serialNumber.Location = new System.Drawing.Point(15, 87);
            this.serialNumber.Name = "serialNumber";
            this.serialNumber.Size = new System.Drawing.Size(408, 21);
            this.serialNumber.TabIndex = 7;
            this.serialNumber.TextChanged += new System.EventHandler(this.serialNumber_TextChanged);
            // 
            // label17
            // 
            this.label17.BackColor = System.Drawing.Color.Transparent;
            this.label17.Location = new System.Drawing.Point(15, 71);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(408, 16);
            this.label17.TabIndex = 6;
            this.label17.Text = "Serial Number";
            // 
            // label16
            // 
            this.label16.BackColor = System.Drawing.Color.Transparent;
            this.label16.Location = new System.Drawing.Point(15, 127);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(184, 16);
            this.label16.TabIndex = 8;
            this.label16.Text = "Capacity (weight)";
            // 
            // label18
            // 
            this.label18.BackColor = System.Drawing.Color.Transparent;
            this.label18.Location = new System.Drawing.Point(15, 23);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(408, 16);
            this.label18.TabIndex = 4;
            this.label18.Text = "Name";
            // 
            // factorySensitivity
            // 
            this.factorySensitivity.AllowNegative = false;
            this.factorySensitivity.ErrorProvider = this.errorProvider;
            this.factorySensitivity.IntegerOnly = false;
            this.factorySensitivity.Location = new System.Drawing.Point(239, 143);
            this.factorySensitivity.Name = "factorySensitivity";
            this.factorySensitivity.Size = new System.Drawing.Size(184, 21);
            this.factorySensitivity.TabIndex = 11;
            this.factorySensitivity.ValidateOnChange = false;
            this.factorySensitivity.TextChanged += new System.EventHandler(this.factorySensitivity_Validated);
            // 
            // normalizationValue
            // 
            this.normalizationValue.AllowNegative = false;
            this.normalizationValue.ErrorProvider = this.errorProvider;
            this.normalizationValue.IntegerOnly = false;
            this.normalizationValue.Location = new System.Drawing.Point(239, 191);
            this.normalizationValue.Name = "normalizationValue";
            this.normalizationValue.Size = new System.Drawing.Size(184, 21);
            this.normalizationValue.TabIndex = 15;
            this.normalizationValue.ValidateOnChange = false;
            this.normalizationValue.TextChanged += new System.EventHandler(this.normalizationValue_Validated);
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList.Images.SetKeyName(0, "Cell.ico");
            // 
            // activateDeadLoadCell
            // 
            this.activateDeadLoadCell.AutoSize = true;
            this.activateDeadLoadCell.Location = new System.Drawing.Point(15, 235);
            this.activateDeadLoadCell.Name = "activateDeadLoadCell";
            this.activateDeadLoadCell.Size = new System.Drawing.Size(140, 17);
            this.activateDeadLoadCell.TabIndex = 16;
            this.activateDeadLoadCell.Text = "Activate Dead Load Cell";
            this.activateDeadLoadCell.UseVisualStyleBackColor = true;
            this.activateDeadLoadCell.Visible = false;
            this.activateDeadLoadCell.CheckedChanged += new System.EventHandler(this.activateDeadLoadCell_CheckedChanged);
            // 
            // CellsControl
            // 
            this.Name = "CellsControl";
            this.Padding = new System.Windows.Forms.Padding(1);
            this.Size = new System.Drawing.Size(631, 379);
            this.panelData.ResumeLayout(false);
            this.panelData.PerformLayout();
            this.panelWorkspace.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        /// <summary>
        /// Disposes the component container when called from Dispose rather than from a finalizer,
        /// then lets the base class release its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }
    }
}
