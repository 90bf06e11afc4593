using System.ComponentModel;
using System.Windows.Forms;
using EVTADOR.Windows.Forms;
using EVTADOR.Windows.Forms.Validation;
using EVTADOR.VIRTUi.Properties;

namespace EVTADOR.VIRTUi.UI.Configuration
{
    partial class ScaleControl
    {
        /// <summary>
        /// Handles the dispose of the item...
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // NOTE: Since we are a singleton, these need to be removed.            	
                System.Windows.Forms.Application.Idle -= new System.EventHandler(this.Application_Idle);

                if (this.components != null)
                {
                    this.components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.UltraWinTabControl.UltraTab tab1 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab tab2 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab tab3 = new Infragistics.Win.UltraWinTabControl.UltraTab(true);
            Infragistics.Win.UltraWinTabControl.UltraTab tab4 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab tab5 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab tab6 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab tab7 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab tab8 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ScaleControl));
            ultraTabPageControl6 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.primaryUnitsList = new System.Windows.Forms.ComboBox();
            this.themedLabel1 = new EVTADOR.Windows.Forms.ThemedLabel();
            this.primaryDisplayDivisionList = new System.Windows.Forms.ComboBox();
            this.themedLabel2 = new EVTADOR.Windows.Forms.ThemedLabel();
            this.primaryDecimalPointList = new System.Windows.Forms.ComboBox();
            this.label1 = new EVTADOR.Windows.Forms.ThemedLabel();
            ultraTabPageControl7 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.secondaryMultiplier = new System.Windows.Forms.TextBox();
            this.themedLabel3 = new EVTADOR.Windows.Forms.ThemedLabel();
            this.secondaryUnitsList = new System.Windows.Forms.ComboBox();
            this.label4 = new EVTADOR.Windows.Forms.ThemedLabel();
            this.secondaryDisplayDivisionList = new System.Windows.Forms.ComboBox();
            this.themedLabel4 = new EVTADOR.Windows.Forms.ThemedLabel();
            this.secondaryDecimalPointList = new System.Windows.Forms.ComboBox();
            this.themedLabel5 = new EVTADOR.Windows.Forms.ThemedLabel();
            ultraTabPageControl1 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.themedLabel20 = new EVTADOR.Windows.Forms.ThemedLabel();
            this.calibrateButton = new System.Windows.Forms.Button();
            this.theoreticalCalibrateButton = new System.Windows.Forms.Button();
            this.temporaryZeroCalibrateButton = new System.Windows.Forms.Button();
            this.assignedScalesNote = new EVTADOR.Windows.Forms.ThemedLabel();
            this.zeroTracking = new System.Windows.Forms.TextBox();
            this.zeroRange = new System.Windows.Forms.TextBox();
            this.motionBand = new System.Windows.Forms.TextBox();
            this.assignedScalesList = new System.Windows.Forms.ListBox();
            this.assignedScalesLabel = new EVTADOR.Windows.Forms.ThemedLabel();
            this.calibrationTypeLabel = new EVTADOR.Windows.Forms.ThemedLabel();
            this.calibrationTypeList = new System.Windows.Forms.ComboBox();
            this.graduationsTextBox = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.label21 = new EVTADOR.Windows.Forms.ThemedLabel();
            this.label3 = new EVTADOR.Windows.Forms.ThemedLabel();
            this.label8 = new EVTADOR.Windows.Forms.ThemedLabel();
            this.label6 = new EVTADOR.Windows.Forms.ThemedLabel();
            this.label7 = new EVTADOR.Windows.Forms.ThemedLabel();
            this.label5 = new EVTADOR.Windows.Forms.ThemedLabel();
            this.tareFunctionList = new System.Windows.Forms.ComboBox();
            this.overloadList = new System.Windows.Forms.ComboBox();
            ultraTabPageControl2 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.formattingTabs = new Infragistics.Win.UltraWinTabControl.UltraTabControl();
            ultraTabSharedControlsPage2 = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
            ultraTabPageControl3 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.filterThresholdList = new System.Windows.Forms.ListBox();
            this.digitalFilterList = new System.Windows.Forms.ListBox();
            this.label13 = new EVTADOR.Windows.Forms.ThemedLabel();
            this.label12 = new EVTADOR.Windows.Forms.ThemedLabel();
            ultraTabPageControl4 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.regulatoryModeList = new System.Windows.Forms.ListBox();
            this.label14 = new EVTADOR.Windows.Forms.ThemedLabel();
            ultraTabPageControl5 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.enableStreamingCheckBox = new System.Windows.Forms.CheckBox();
            this.txtPlatformName = new System.Windows.Forms.TextBox();
            this.themedLabel7 = new EVTADOR.Windows.Forms.ThemedLabel();
            this.themedLabel6 = new EVTADOR.Windows.Forms.ThemedLabel();
            this.simulatedCellList = new System.Windows.Forms.ComboBox();
            this.secCapTextBox = new EVTADOR.Windows.Forms.Validation.NumericTextBox();
            this.label11 = new EVTADOR.Windows.Forms.ThemedLabel();
            this.clcTextBox = new EVTADOR.Windows.Forms.Validation.NumericTextBox();
            this.label10 = new EVTADOR.Windows.Forms.ThemedLabel();
            ultraTabPageControl9 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.calibrationMultiplier = new System.Windows.Forms.TextBox();
            this.temporaryZero = new System.Windows.Forms.TextBox();
            this.spanCoefficient = new System.Windows.Forms.TextBox();
            this.calibrationWeight = new System.Windows.Forms.TextBox();
            this.zeroCoefficient = new System.Windows.Forms.TextBox();
            this.themedLabel19 = new EVTADOR.Windows.Forms.ThemedLabel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.linearCounts5 = new System.Windows.Forms.TextBox();
            this.linearCounts4 = new System.Windows.Forms.TextBox();
            this.linearCounts3 = new System.Windows.Forms.TextBox();
            this.linearCounts2 = new System.Windows.Forms.TextBox();
            this.linearCounts1 = new System.Windows.Forms.TextBox();
            this.linearWeight5 = new System.Windows.Forms.TextBox();
            this.linearWeight4 = new System.Windows.Forms.TextBox();
            this.linearWeight3 = new System.Windows.Forms.TextBox();
            this.linearWeight2 = new System.Windows.Forms.TextBox();
            this.linearWeight1 = new System.Windows.Forms.TextBox();
            this.themedLabel18 = new EVTADOR.Windows.Forms.ThemedLabel();
            this.themedLabel17 = new EVTADOR.Windows.Forms.ThemedLabel();
            this.themedLabel16 = new EVTADOR.Windows.Forms.ThemedLabel();
            this.themedLabel15 = new EVTADOR.Windows.Forms.ThemedLabel();
            this.themedLabel14 = new EVTADOR.Windows.Forms.ThemedLabel();
            this.themedLabel13 = new EVTADOR.Windows.Forms.ThemedLabel();
            this.themedLabel12 = new EVTADOR.Windows.Forms.ThemedLabel();
            this.themedLabel11 = new EVTADOR.Windows.Forms.ThemedLabel();
            this.themedLabel10 = new EVTADOR.Windows.Forms.ThemedLabel();
            this.themedLabel9 = new EVTADOR.Windows.Forms.ThemedLabel();
            this.themedLabel8 = new EVTADOR.Windows.Forms.ThemedLabel();
            ultraTabPageControl8 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.tabs = new Infragistics.Win.UltraWinTabControl.UltraTabControl();
            this.ultraTabSharedControlsPage1 = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.panelData.SuspendLayout();
            this.panelWorkspace.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            ultraTabPageControl6.SuspendLayout();
            ultraTabPageControl7.SuspendLayout();
            ultraTabPageControl1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.graduationsTextBox)).BeginInit();
            ultraTabPageControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.formattingTabs)).BeginInit();
            this.formattingTabs.SuspendLayout();
            ultraTabPageControl3.SuspendLayout();
            ultraTabPageControl4.SuspendLayout();
            ultraTabPageControl5.SuspendLayout();
            ultraTabPageControl9.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tabs)).BeginInit();
            this.tabs.SuspendLayout();
            this.SuspendLayout();
            // 
            // itemsList
            // 
            this.itemsList.ImageList = this.imageList;
            this.itemsList.ItemHeight = 17;
            this.itemsList.Size = new System.Drawing.Size(128, 500);
            this.itemsList.SelectedIndexChanged += new System.EventHandler(this.itemsList_SelectedIndexChanged);
            // 
            // panelData
            // 
            this.panelData.Controls.Add(this.tabs);
            this.panelData.Size = new System.Drawing.Size(525, 500);
            // 
            // splitter
            // 
            this.splitter.Size = new System.Drawing.Size(6, 500);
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
            this.childTitle.Size = new System.Drawing.Size(667, 32);
            this.childTitle.Text = "Scale";
            this.childTitle.UseThemes = false;
            // 
            // panelWorkspace
            // 
            this.panelWorkspace.Location = new System.Drawing.Point(1, 33);
            this.panelWorkspace.Size = new System.Drawing.Size(667, 508);
            // 
            // ultraTabPageControl6
            // 
            ultraTabPageControl6.Controls.Add(this.primaryUnitsList);
            ultraTabPageControl6.Controls.Add(this.themedLabel1);
            ultraTabPageControl6.Controls.Add(this.primaryDisplayDivisionList);
            ultraTabPageControl6.Controls.Add(this.themedLabel2);
            ultraTabPageControl6.Controls.Add(this.primaryDecimalPointList);
            ultraTabPageControl6.Controls.Add(this.label1);
            ultraTabPageControl6.Location = new System.Drawing.Point(1, 23);
            ultraTabPageControl6.Name = "ultraTabPageControl6";
            ultraTabPageControl6.Size = new System.Drawing.Size(356, 238);
            // 
            // primaryUnitsList
            // 
            this.primaryUnitsList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.primaryUnitsList.Items.AddRange(new object[] {
            "LB",
            "KG",
            "OZ",
            "TN",
            "T",
            "G",
            "NONE"});
            this.primaryUnitsList.Location = new System.Drawing.Point(200, 48);
            this.primaryUnitsList.Name = "primaryUnitsList";
            this.primaryUnitsList.Size = new System.Drawing.Size(128, 21);
            this.primaryUnitsList.TabIndex = 5;
            this.primaryUnitsList.SelectedIndexChanged += new System.EventHandler(this.primaryUnitsList_SelectedIndexChanged);
            // 
            // themedLabel1
            // 
            this.themedLabel1.BackColor = System.Drawing.Color.Transparent;
            this.themedLabel1.Location = new System.Drawing.Point(200, 32);
            this.themedLabel1.Name = "themedLabel1";
            this.themedLabel1.Size = new System.Drawing.Size(128, 16);
            this.themedLabel1.TabIndex = 4;
            this.themedLabel1.Text = "Units";
            // 
            // primaryDisplayDivisionList
            // 
            this.primaryDisplayDivisionList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.primaryDisplayDivisionList.Items.AddRange(new object[] {
            "1 Division",
            "2 Divisions",
            "5 Divisions"});
            this.primaryDisplayDivisionList.Location = new System.Drawing.Point(32, 112);
            this.primaryDisplayDivisionList.Name = "primaryDisplayDivisionList";
            this.primaryDisplayDivisionList.Size = new System.Drawing.Size(128, 21);
            this.primaryDisplayDivisionList.TabIndex = 3;
            this.primaryDisplayDivisionList.SelectedIndexChanged += new System.EventHandler(this.primaryDisplayDivisionList_SelectedIndexChanged);
            // 
            // themedLabel2
            // 
            this.themedLabel2.BackColor = System.Drawing.Color.Transparent;
            this.themedLabel2.Location = new System.Drawing.Point(32, 96);
            this.themedLabel2.Name = "themedLabel2";
            this.themedLabel2.Size = new System.Drawing.Size(128, 16);
            this.themedLabel2.TabIndex = 2;
            this.themedLabel2.Text = "Display Divisions";
            // 
            // primaryDecimalPointList
            // 
            this.primaryDecimalPointList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.primaryDecimalPointList.Items.AddRange(new object[] {
            "888888",
            "888880",
            "8.88888",
            "88.8888",
            "888.888",
            "8888.88",
            "88888.8"});
            this.primaryDecimalPointList.Location = new System.Drawing.Point(32, 48);
            this.primaryDecimalPointList.Name = "primaryDecimalPointList";
            this.primaryDecimalPointList.Size = new System.Drawing.Size(128, 21);
            this.primaryDecimalPointList.TabIndex = 1;
            this.primaryDecimalPointList.SelectedIndexChanged += new System.EventHandler(this.primaryDecimalPointList_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Location = new System.Drawing.Point(32, 32);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(128, 16);
            this.label1.TabIndex = 0;
            this.label1.Text = "Decimal Point Position";
            // 
            // ultraTabPageControl7
            // 
            ultraTabPageControl7.Controls.Add(this.secondaryMultiplier);
            ultraTabPageControl7.Controls.Add(this.themedLabel3);
            ultraTabPageControl7.Controls.Add(this.secondaryUnitsList);
            ultraTabPageControl7.Controls.Add(this.label4);
            ultraTabPageControl7.Controls.Add(this.secondaryDisplayDivisionList);
            ultraTabPageControl7.Controls.Add(this.themedLabel4);
            ultraTabPageControl7.Controls.Add(this.secondaryDecimalPointList);
            ultraTabPageControl7.Controls.Add(this.themedLabel5);
            ultraTabPageControl7.Location = new System.Drawing.Point(-10000, -10000);
            ultraTabPageControl7.Name = "ultraTabPageControl7";
            ultraTabPageControl7.Size = new System.Drawing.Size(356, 238);
            // 
            // secondaryMultiplier
            // 
            this.secondaryMultiplier.Location = new System.Drawing.Point(200, 112);
            this.secondaryMultiplier.Name = "secondaryMultiplier";
            this.secondaryMultiplier.Size = new System.Drawing.Size(128, 21);
            this.secondaryMultiplier.TabIndex = 7;
            this.secondaryMultiplier.TextChanged += new System.EventHandler(this.secondaryMultiplier_TextChanged);
            this.secondaryMultiplier.Leave += new System.EventHandler(this.secondaryMultiplier_Leave);
            // 
            // themedLabel3
            // 
            this.themedLabel3.BackColor = System.Drawing.Color.Transparent;
            this.themedLabel3.Location = new System.Drawing.Point(200, 96);
            this.themedLabel3.Name = "themedLabel3";
            this.themedLabel3.Size = new System.Drawing.Size(128, 16);
            this.themedLabel3.TabIndex = 6;
            this.themedLabel3.Text = "Multiplier";
            // 
            // secondaryUnitsList
            // 
            this.secondaryUnitsList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.secondaryUnitsList.Items.AddRange(new object[] {
            "LB",
            "KG",
            "OZ",
            "TN",
            "T",
            "G",
            "NONE"});
            this.secondaryUnitsList.Location = new System.Drawing.Point(200, 48);
            this.secondaryUnitsList.Name = "secondaryUnitsList";
            this.secondaryUnitsList.Size = new System.Drawing.Size(128, 21);
            this.secondaryUnitsList.TabIndex = 5;
            this.secondaryUnitsList.SelectedIndexChanged += new System.EventHandler(this.secondaryUnitsList_SelectedIndexChanged);
            // 
            // label4
            // 
            this.label4.BackColor = System.Drawing.Color.Transparent;
            this.label4.Location = new System.Drawing.Point(200, 32);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(128, 16);
            this.label4.TabIndex = 4;
            this.label4.Text = "Units";
            // 
            // secondaryDisplayDivisionList
            // 
            this.secondaryDisplayDivisionList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.secondaryDisplayDivisionList.Items.AddRange(new object[] {
            "1 Division",
            "2 Divisions",
            "5 Divisions"});
            this.secondaryDisplayDivisionList.Location = new System.Drawing.Point(32, 112);
            this.secondaryDisplayDivisionList.Name = "secondaryDisplayDivisionList";
            this.secondaryDisplayDivisionList.Size = new System.Drawing.Size(128, 21);
            this.secondaryDisplayDivisionList.TabIndex = 3;
            this.secondaryDisplayDivisionList.SelectedIndexChanged += new System.EventHandler(this.secondaryDisplayDivisionList_SelectedIndexChanged);
            // 
            // themedLabel4
            // 
            this.themedLabel4.BackColor = System.Drawing.Color.Transparent;
            this.themedLabel4.Location = new System.Drawing.Point(32, 96);
            this.themedLabel4.Name = "themedLabel4";
            this.themedLabel4.Size = new System.Drawing.Size(128, 16);
            this.themedLabel4.TabIndex = 2;
            this.themedLabel4.Text = "Display Divisions";
            // 
            // secondaryDecimalPointList
            // 
            this.secondaryDecimalPointList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.secondaryDecimalPointList.Items.AddRange(new object[] {
            "888888",
            "888880",
            "8.88888",
            "88.8888",
            "888.888",
            "8888.88",
            "88888.8"});
            this.secondaryDecimalPointList.Location = new System.Drawing.Point(32, 48);
            this.secondaryDecimalPointList.Name = "secondaryDecimalPointList";
            this.secondaryDecimalPointList.Size = new System.Drawing.Size(128, 21);
            this.secondaryDecimalPointList.TabIndex = 1;
            this.secondaryDecimalPointList.SelectedIndexChanged += new System.EventHandler(this.secondaryDecimalPointList_SelectedIndexChanged);
            // 
            // themedLabel5
            // 
            this.themedLabel5.BackColor = System.Drawing.Color.Transparent;
            this.themedLabel5.Location = new System.Drawing.Point(32, 32);
            this.themedLabel5.Name = "themedLabel5";
            this.themedLabel5.Size = new System.Drawing.Size(128, 16);
            this.themedLabel5.TabIndex = 0;
            this.themedLabel5.Text = "Decimal Point Position";
            // 
            // ultraTabPageControl1
            // 
            ultraTabPageControl1.AutoScroll = true;
            ultraTabPageControl1.Controls.Add(this.groupBox2);
            ultraTabPageControl1.Controls.Add(this.assignedScalesNote);
            ultraTabPageControl1.Controls.Add(this.zeroTracking);
            ultraTabPageControl1.Controls.Add(this.zeroRange);
            ultraTabPageControl1.Controls.Add(this.motionBand);
            ultraTabPageControl1.Controls.Add(this.assignedScalesList);
            ultraTabPageControl1.Controls.Add(this.assignedScalesLabel);
            ultraTabPageControl1.Controls.Add(this.calibrationTypeLabel);
            ultraTabPageControl1.Controls.Add(this.calibrationTypeList);
            ultraTabPageControl1.Controls.Add(this.graduationsTextBox);
            ultraTabPageControl1.Controls.Add(this.label21);
            ultraTabPageControl1.Controls.Add(this.label3);
            ultraTabPageControl1.Controls.Add(this.label8);
            ultraTabPageControl1.Controls.Add(this.label6);
            ultraTabPageControl1.Controls.Add(this.label7);
            ultraTabPageControl1.Controls.Add(this.label5);
            ultraTabPageControl1.Controls.Add(this.tareFunctionList);
            ultraTabPageControl1.Controls.Add(this.overloadList);
            ultraTabPageControl1.Location = new System.Drawing.Point(1, 23);
            ultraTabPageControl1.Name = "ultraTabPageControl1";
            ultraTabPageControl1.Size = new System.Drawing.Size(422, 454);
            // 
            // groupBox2
            // 
            this.groupBox2.BackColor = System.Drawing.Color.Transparent;
            this.groupBox2.Controls.Add(this.themedLabel20);
            this.groupBox2.Controls.Add(this.calibrateButton);
            this.groupBox2.Controls.Add(this.theoreticalCalibrateButton);
            this.groupBox2.Controls.Add(this.temporaryZeroCalibrateButton);
            this.groupBox2.Location = new System.Drawing.Point(16, 220);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(176, 212);
            this.groupBox2.TabIndex = 21;
            this.groupBox2.TabStop = false;
            // 
            // themedLabel20
            // 
            this.themedLabel20.BackColor = System.Drawing.Color.Transparent;
            this.themedLabel20.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.themedLabel20.ForeColor = System.Drawing.SystemColors.Highlight;
            this.themedLabel20.Location = new System.Drawing.Point(11, 15);
            this.themedLabel20.Name = "themedLabel20";
            this.themedLabel20.Size = new System.Drawing.Size(154, 39);
            this.themedLabel20.TabIndex = 8;
            this.themedLabel20.Text = "Download must be performed on a new system prior to calibration.";
            // 
            // calibrateButton
            // 
            this.calibrateButton.Image = (System.Drawing.Image)EVTADOR.VIRTUi.Properties.Resources.ruler_16;
            this.calibrateButton.Location = new System.Drawing.Point(25, 66);
            this.calibrateButton.Name = "calibrateButton";
            this.calibrateButton.Size = new System.Drawing.Size(126, 39);
            this.calibrateButton.TabIndex = 9;
            this.calibrateButton.Text = "Calibrate";
            this.calibrateButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.calibrateButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.calibrateButton.UseVisualStyleBackColor = true;
            this.calibrateButton.Click += new System.EventHandler(this.calibrateButton_Click);
            // 
            // theoreticalCalibrateButton
            // 
            this.theoreticalCalibrateButton.Location = new System.Drawing.Point(25, 156);
            this.theoreticalCalibrateButton.Name = "theoreticalCalibrateButton";
            this.theoreticalCalibrateButton.Size = new System.Drawing.Size(126, 39);
            this.theoreticalCalibrateButton.TabIndex = 11;
            this.theoreticalCalibrateButton.Text = "Perform Theoretical Calibration";
            this.theoreticalCalibrateButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.theoreticalCalibrateButton.UseVisualStyleBackColor = true;
            this.theoreticalCalibrateButton.Click += new System.EventHandler(this.theoreticalCalibrateButton_Click);
            // 
            // temporaryZeroCalibrateButton
            // 
            this.temporaryZeroCalibrateButton.Location = new System.Drawing.Point(25, 111);
            this.temporaryZeroCalibrateButton.Name = "temporaryZeroCalibrateButton";
            this.temporaryZeroCalibrateButton.Size = new System.Drawing.Size(126, 39);
            this.temporaryZeroCalibrateButton.TabIndex = 10;
            this.temporaryZeroCalibrateButton.Text = "Perform Temporary Zero Calibration";
            this.temporaryZeroCalibrateButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.temporaryZeroCalibrateButton.UseVisualStyleBackColor = true;
            this.temporaryZeroCalibrateButton.Click += new System.EventHandler(this.temporaryZeroCalibrateButton_Click);
            // 
            // assignedScalesNote
            // 
            this.assignedScalesNote.BackColor = System.Drawing.Color.Transparent;
            this.assignedScalesNote.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.assignedScalesNote.ForeColor = System.Drawing.SystemColors.Highlight;
            this.assignedScalesNote.Location = new System.Drawing.Point(216, 337);
            this.assignedScalesNote.Name = "assignedScalesNote";
            this.assignedScalesNote.Size = new System.Drawing.Size(160, 78);
            this.assignedScalesNote.TabIndex = 20;
            this.assignedScalesNote.Text = "Click available scales in the list to include them in the total scale. All scales" +
                " must share the same decimal point and count-by settings.";
            // 
            // zeroTracking
            // 
            this.zeroTracking.Location = new System.Drawing.Point(216, 123);
            this.zeroTracking.Name = "zeroTracking";
            this.zeroTracking.Size = new System.Drawing.Size(160, 21);
            this.zeroTracking.TabIndex = 15;
            this.zeroTracking.TextChanged += new System.EventHandler(this.zeroTracking_TextChanged);
            this.zeroTracking.Leave += new System.EventHandler(this.zeroTracking_Leave);
            // 
            // zeroRange
            // 
            this.zeroRange.Location = new System.Drawing.Point(216, 72);
            this.zeroRange.Name = "zeroRange";
            this.zeroRange.Size = new System.Drawing.Size(160, 21);
            this.zeroRange.TabIndex = 13;
            this.zeroRange.TextChanged += new System.EventHandler(this.zeroRange_TextChanged);
            this.zeroRange.Leave += new System.EventHandler(this.zeroRange_Leave);
            // 
            // motionBand
            // 
            this.motionBand.Location = new System.Drawing.Point(16, 123);
            this.motionBand.Name = "motionBand";
            this.motionBand.Size = new System.Drawing.Size(160, 21);
            this.motionBand.TabIndex = 5;
            this.motionBand.TextChanged += new System.EventHandler(this.motionBand_TextChanged);
            this.motionBand.Leave += new System.EventHandler(this.motionBand_Leave);
            // 
            // assignedScalesList
            // 
            this.assignedScalesList.FormattingEnabled = true;
            this.assignedScalesList.Location = new System.Drawing.Point(216, 236);
            this.assignedScalesList.Name = "assignedScalesList";
            this.assignedScalesList.SelectionMode = System.Windows.Forms.SelectionMode.MultiSimple;
            this.assignedScalesList.Size = new System.Drawing.Size(160, 95);
            this.assignedScalesList.TabIndex = 19;
            this.assignedScalesList.SelectedIndexChanged += new System.EventHandler(this.assignedScalesList_SelectedIndexChanged);
            // 
            // assignedScalesLabel
            // 
            this.assignedScalesLabel.BackColor = System.Drawing.Color.Transparent;
            this.assignedScalesLabel.Location = new System.Drawing.Point(216, 220);
            this.assignedScalesLabel.Name = "assignedScalesLabel";
            this.assignedScalesLabel.Size = new System.Drawing.Size(160, 16);
            this.assignedScalesLabel.TabIndex = 18;
            this.assignedScalesLabel.Text = "Assigned Scales";
            // 
            // calibrationTypeLabel
            // 
            this.calibrationTypeLabel.BackColor = System.Drawing.Color.Transparent;
            this.calibrationTypeLabel.Location = new System.Drawing.Point(16, 159);
            this.calibrationTypeLabel.Name = "calibrationTypeLabel";
            this.calibrationTypeLabel.Size = new System.Drawing.Size(160, 16);
            this.calibrationTypeLabel.TabIndex = 6;
            this.calibrationTypeLabel.Text = "Calibration Type";
            // 
            // calibrationTypeList
            // 
            this.calibrationTypeList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.calibrationTypeList.Location = new System.Drawing.Point(16, 178);
            this.calibrationTypeList.Name = "calibrationTypeList";
            this.calibrationTypeList.Size = new System.Drawing.Size(160, 21);
            this.calibrationTypeList.TabIndex = 7;
            this.calibrationTypeList.SelectedIndexChanged += new System.EventHandler(this.calibrationTypeList_SelectedIndexChanged);
            // 
            // graduationsTextBox
            // 
            this.graduationsTextBox.Location = new System.Drawing.Point(96, 13);
            this.graduationsTextBox.MaskDisplayMode = Infragistics.Win.UltraWinMaskedEdit.MaskMode.IncludeLiterals;
            this.graduationsTextBox.MaskInput = "nnnnnnn";
            this.graduationsTextBox.MaxValue = 1000000;
            this.graduationsTextBox.MinValue = 0;
            this.graduationsTextBox.Name = "graduationsTextBox";
            this.graduationsTextBox.Size = new System.Drawing.Size(108, 22);
            this.graduationsTextBox.TabIndex = 1;
            this.graduationsTextBox.TabNavigation = Infragistics.Win.UltraWinMaskedEdit.MaskedEditTabNavigation.NextControl;
            this.graduationsTextBox.ValueChanged += new System.EventHandler(this.graduationsTextBox_ValueChanged);
            // 
            // label21
            // 
            this.label21.BackColor = System.Drawing.Color.Transparent;
            this.label21.Location = new System.Drawing.Point(216, 104);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(160, 16);
            this.label21.TabIndex = 14;
            this.label21.Text = "Zero Tracking";
            // 
            // label3
            // 
            this.label3.BackColor = System.Drawing.Color.Transparent;
            this.label3.Location = new System.Drawing.Point(16, 16);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(72, 16);
            this.label3.TabIndex = 0;
            this.label3.Text = "Graduations:";
            // 
            // label8
            // 
            this.label8.BackColor = System.Drawing.Color.Transparent;
            this.label8.Location = new System.Drawing.Point(16, 56);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(160, 16);
            this.label8.TabIndex = 2;
            this.label8.Text = "Tare Function";
            // 
            // label6
            // 
            this.label6.BackColor = System.Drawing.Color.Transparent;
            this.label6.Location = new System.Drawing.Point(16, 104);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(160, 16);
            this.label6.TabIndex = 4;
            this.label6.Text = "Motion Band";
            // 
            // label7
            // 
            this.label7.BackColor = System.Drawing.Color.Transparent;
            this.label7.Location = new System.Drawing.Point(216, 159);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(160, 16);
            this.label7.TabIndex = 16;
            this.label7.Text = "Overload";
            // 
            // label5
            // 
            this.label5.BackColor = System.Drawing.Color.Transparent;
            this.label5.Location = new System.Drawing.Point(216, 56);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(160, 16);
            this.label5.TabIndex = 12;
            this.label5.Text = "Zero Range (Percent)";
            // 
            // tareFunctionList
            // 
            this.tareFunctionList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.tareFunctionList.Location = new System.Drawing.Point(16, 72);
            this.tareFunctionList.Name = "tareFunctionList";
            this.tareFunctionList.Size = new System.Drawing.Size(160, 21);
            this.tareFunctionList.TabIndex = 3;
            this.tareFunctionList.SelectedIndexChanged += new System.EventHandler(this.tareFunctionList_SelectedIndexChanged);
            // 
            // overloadList
            // 
            this.overloadList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.overloadList.Location = new System.Drawing.Point(216, 178);
            this.overloadList.Name = "overloadList";
            this.overloadList.Size = new System.Drawing.Size(160, 21);
            this.overloadList.TabIndex = 17;
            this.overloadList.SelectedIndexChanged += new System.EventHandler(this.overloadList_SelectedIndexChanged);
            // 
            // ultraTabPageControl2
            // 
            ultraTabPageControl2.AutoScroll = true;
            ultraTabPageControl2.Controls.Add(this.formattingTabs);
            ultraTabPageControl2.Location = new System.Drawing.Point(-10000, -10000);
            ultraTabPageControl2.Name = "ultraTabPageControl2";
            ultraTabPageControl2.Size = new System.Drawing.Size(422, 454);
            // 
            // formattingTabs
            // 
            this.formattingTabs.BackColorInternal = System.Drawing.Color.Transparent;
            this.formattingTabs.Controls.Add(ultraTabSharedControlsPage2);
            this.formattingTabs.Controls.Add(ultraTabPageControl6);
            this.formattingTabs.Controls.Add(ultraTabPageControl7);
            this.formattingTabs.Location = new System.Drawing.Point(16, 16);
            this.formattingTabs.Name = "formattingTabs";
            this.formattingTabs.SharedControlsPage = ultraTabSharedControlsPage2;
            this.formattingTabs.Size = new System.Drawing.Size(360, 264);
            this.formattingTabs.TabIndex = 0;
            tab1.TabPage = ultraTabPageControl6;
            tab1.Text = "Primary";
            tab2.TabPage = ultraTabPageControl7;
            tab2.Text = "Secondary";
            this.formattingTabs.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] {
            tab1,
            tab2});
            // 
            // ultraTabSharedControlsPage2
            // 
            ultraTabSharedControlsPage2.Location = new System.Drawing.Point(-10000, -10000);
            ultraTabSharedControlsPage2.Name = "ultraTabSharedControlsPage2";
            ultraTabSharedControlsPage2.Size = new System.Drawing.Size(356, 238);
            // 
            // ultraTabPageControl3
            // 
            ultraTabPageControl3.AutoScroll = true;
            ultraTabPageControl3.Controls.Add(this.filterThresholdList);
            ultraTabPageControl3.Controls.Add(this.digitalFilterList);
            ultraTabPageControl3.Controls.Add(this.label13);
            ultraTabPageControl3.Controls.Add(this.label12);
            ultraTabPageControl3.Location = new System.Drawing.Point(-10000, -10000);
            ultraTabPageControl3.Name = "ultraTabPageControl3";
            ultraTabPageControl3.Size = new System.Drawing.Size(422, 454);
            // 
            // filterThresholdList
            // 
            this.filterThresholdList.Location = new System.Drawing.Point(216, 32);
            this.filterThresholdList.Name = "filterThresholdList";
            this.filterThresholdList.Size = new System.Drawing.Size(160, 82);
            this.filterThresholdList.TabIndex = 3;
            this.filterThresholdList.SelectedIndexChanged += new System.EventHandler(this.filterThresholdList_SelectedIndexChanged);
            // 
            // digitalFilterList
            // 
            this.digitalFilterList.Location = new System.Drawing.Point(16, 32);
            this.digitalFilterList.Name = "digitalFilterList";
            this.digitalFilterList.Size = new System.Drawing.Size(160, 82);
            this.digitalFilterList.TabIndex = 1;
            this.digitalFilterList.SelectedIndexChanged += new System.EventHandler(this.digitalFilterList_SelectedIndexChanged);
            // 
            // label13
            // 
            this.label13.BackColor = System.Drawing.Color.Transparent;
            this.label13.Location = new System.Drawing.Point(216, 16);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(160, 16);
            this.label13.TabIndex = 2;
            this.label13.Text = "Filter Threshold";
            // 
            // label12
            // 
            this.label12.BackColor = System.Drawing.Color.Transparent;
            this.label12.Location = new System.Drawing.Point(16, 16);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(152, 16);
            this.label12.TabIndex = 0;
            this.label12.Text = "Digital Filter";
            // 
            // ultraTabPageControl4
            // 
            ultraTabPageControl4.AutoScroll = true;
            ultraTabPageControl4.Controls.Add(this.regulatoryModeList);
            ultraTabPageControl4.Controls.Add(this.label14);
            ultraTabPageControl4.Location = new System.Drawing.Point(-10000, -10000);
            ultraTabPageControl4.Name = "ultraTabPageControl4";
            ultraTabPageControl4.Size = new System.Drawing.Size(422, 454);
            // 
            // regulatoryModeList
            // 
            this.regulatoryModeList.Location = new System.Drawing.Point(16, 32);
            this.regulatoryModeList.Name = "regulatoryModeList";
            this.regulatoryModeList.Size = new System.Drawing.Size(168, 82);
            this.regulatoryModeList.TabIndex = 1;
            this.regulatoryModeList.SelectedIndexChanged += new System.EventHandler(this.regulatoryModeList_SelectedIndexChanged);
            // 
            // label14
            // 
            this.label14.BackColor = System.Drawing.Color.Transparent;
            this.label14.Location = new System.Drawing.Point(16, 16);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(168, 16);
            this.label14.TabIndex = 0;
            this.label14.Text = "Regulatory Mode";
            // 
            // ultraTabPageControl5
            // 
            ultraTabPageControl5.AutoScroll = true;
            ultraTabPageControl5.Controls.Add(this.enableStreamingCheckBox);
            ultraTabPageControl5.Controls.Add(this.txtPlatformName);
            ultraTabPageControl5.Controls.Add(this.themedLabel7);
            ultraTabPageControl5.Controls.Add(this.themedLabel6);
            ultraTabPageControl5.Controls.Add(this.simulatedCellList);
            ultraTabPageControl5.Controls.Add(this.secCapTextBox);
            ultraTabPageControl5.Controls.Add(this.label11);
            ultraTabPageControl5.Controls.Add(this.clcTextBox);
            ultraTabPageControl5.Controls.Add(this.label10);
            ultraTabPageControl5.Location = new System.Drawing.Point(-10000, -10000);
            ultraTabPageControl5.Name = "ultraTabPageControl5";
            ultraTabPageControl5.Size = new System.Drawing.Size(422, 454);
            // 
            // enableStreamingCheckBox
            // 
            this.enableStreamingCheckBox.AutoSize = true;
            this.enableStreamingCheckBox.BackColor = System.Drawing.Color.Transparent;
            this.enableStreamingCheckBox.Location = new System.Drawing.Point(16, 230);
            this.enableStreamingCheckBox.Name = "enableStreamingCheckBox";
            this.enableStreamingCheckBox.Size = new System.Drawing.Size(174, 17);
            this.enableStreamingCheckBox.TabIndex = 8;
            this.enableStreamingCheckBox.Text = "Enable Streaming for this Scale";
            this.enableStreamingCheckBox.UseVisualStyleBackColor = false;
            this.enableStreamingCheckBox.CheckedChanged += new System.EventHandler(this.enableStreamingCheckBox_CheckedChanged);
            // 
            // txtPlatformName
            // 
            this.txtPlatformName.Location = new System.Drawing.Point(16, 39);
            this.txtPlatformName.Name = "txtPlatformName";
            this.txtPlatformName.Size = new System.Drawing.Size(360, 21);
            this.txtPlatformName.TabIndex = 1;
            this.txtPlatformName.TextChanged += new System.EventHandler(this.txtPlatformName_TextChanged);
            this.txtPlatformName.Leave += new System.EventHandler(this.txtPlatformName_Leave);
            // 
            // themedLabel7
            // 
            this.themedLabel7.BackColor = System.Drawing.Color.Transparent;
            this.themedLabel7.Location = new System.Drawing.Point(16, 20);
            this.themedLabel7.Name = "themedLabel7";
            this.themedLabel7.Size = new System.Drawing.Size(168, 16);
            this.themedLabel7.TabIndex = 0;
            this.themedLabel7.Text = "Name";
            // 
            // themedLabel6
            // 
            this.themedLabel6.BackColor = System.Drawing.Color.Transparent;
            this.themedLabel6.Location = new System.Drawing.Point(16, 158);
            this.themedLabel6.Name = "themedLabel6";
            this.themedLabel6.Size = new System.Drawing.Size(160, 16);
            this.themedLabel6.TabIndex = 6;
            this.themedLabel6.Text = "Simulated Cell";
            // 
            // simulatedCellList
            // 
            this.simulatedCellList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.simulatedCellList.Location = new System.Drawing.Point(16, 177);
            this.simulatedCellList.Name = "simulatedCellList";
            this.simulatedCellList.Size = new System.Drawing.Size(160, 21);
            this.simulatedCellList.TabIndex = 7;
            this.simulatedCellList.SelectedIndexChanged += new System.EventHandler(this.simulatedCellList_SelectedIndexChanged);
            // 
            // secCapTextBox
            // 
            this.secCapTextBox.AllowNegative = false;
            this.secCapTextBox.ErrorProvider = null;
            this.secCapTextBox.IntegerOnly = false;
            this.secCapTextBox.Location = new System.Drawing.Point(216, 99);
            this.secCapTextBox.Name = "secCapTextBox";
            this.secCapTextBox.Size = new System.Drawing.Size(160, 21);
            this.secCapTextBox.TabIndex = 5;
            this.secCapTextBox.ValidateOnChange = true;
            this.secCapTextBox.TextChanged += new System.EventHandler(this.secCapTextBox_TextChanged);
            // 
            // label11
            // 
            this.label11.BackColor = System.Drawing.Color.Transparent;
            this.label11.Location = new System.Drawing.Point(216, 83);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(160, 16);
            this.label11.TabIndex = 4;
            this.label11.Text = "Section Capacity";
            // 
            // clcTextBox
            // 
            this.clcTextBox.AllowNegative = false;
            this.clcTextBox.ErrorProvider = null;
            this.clcTextBox.IntegerOnly = false;
            this.clcTextBox.Location = new System.Drawing.Point(16, 99);
            this.clcTextBox.Name = "clcTextBox";
            this.clcTextBox.Size = new System.Drawing.Size(160, 21);
            this.clcTextBox.TabIndex = 3;
            this.clcTextBox.ValidateOnChange = false;
            this.clcTextBox.TextChanged += new System.EventHandler(this.clcTextBox_TextChanged);
            // 
            // label10
            // 
            this.label10.BackColor = System.Drawing.Color.Transparent;
            this.label10.Location = new System.Drawing.Point(16, 83);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(160, 16);
            this.label10.TabIndex = 2;
            this.label10.Text = "Concentrated Load Capacity";
            // 
            // ultraTabPageControl9
            // 
            ultraTabPageControl9.Controls.Add(this.calibrationMultiplier);
            ultraTabPageControl9.Controls.Add(this.temporaryZero);
            ultraTabPageControl9.Controls.Add(this.spanCoefficient);
            ultraTabPageControl9.Controls.Add(this.calibrationWeight);
            ultraTabPageControl9.Controls.Add(this.zeroCoefficient);
            ultraTabPageControl9.Controls.Add(this.themedLabel19);
            ultraTabPageControl9.Controls.Add(this.groupBox1);
            ultraTabPageControl9.Controls.Add(this.themedLabel11);
            ultraTabPageControl9.Controls.Add(this.themedLabel10);
            ultraTabPageControl9.Controls.Add(this.themedLabel9);
            ultraTabPageControl9.Controls.Add(this.themedLabel8);
            ultraTabPageControl9.Location = new System.Drawing.Point(-10000, -10000);
            ultraTabPageControl9.Name = "ultraTabPageControl9";
            ultraTabPageControl9.Size = new System.Drawing.Size(422, 454);
            // 
            // calibrationMultiplier
            // 
            this.calibrationMultiplier.Location = new System.Drawing.Point(230, 73);
            this.calibrationMultiplier.Name = "calibrationMultiplier";
            this.calibrationMultiplier.Size = new System.Drawing.Size(160, 21);
            this.calibrationMultiplier.TabIndex = 9;
            this.calibrationMultiplier.TextChanged += new System.EventHandler(this.calibrationMultiplier_TextChanged);
            this.calibrationMultiplier.Leave += new System.EventHandler(this.calibrationMultiplier_Leave);
            // 
            // temporaryZero
            // 
            this.temporaryZero.Location = new System.Drawing.Point(230, 29);
            this.temporaryZero.Name = "temporaryZero";
            this.temporaryZero.Size = new System.Drawing.Size(160, 21);
            this.temporaryZero.TabIndex = 7;
            this.temporaryZero.TextChanged += new System.EventHandler(this.temporaryZero_TextChanged);
            this.temporaryZero.Leave += new System.EventHandler(this.temporaryZero_Leave);
            // 
            // spanCoefficient
            // 
            this.spanCoefficient.Location = new System.Drawing.Point(23, 116);
            this.spanCoefficient.Name = "spanCoefficient";
            this.spanCoefficient.Size = new System.Drawing.Size(160, 21);
            this.spanCoefficient.TabIndex = 5;
            this.spanCoefficient.TextChanged += new System.EventHandler(this.spanCoefficient_TextChanged);
            this.spanCoefficient.Leave += new System.EventHandler(this.spanCoefficient_Leave);
            // 
            // calibrationWeight
            // 
            this.calibrationWeight.Location = new System.Drawing.Point(23, 73);
            this.calibrationWeight.Name = "calibrationWeight";
            this.calibrationWeight.Size = new System.Drawing.Size(160, 21);
            this.calibrationWeight.TabIndex = 3;
            this.calibrationWeight.TextChanged += new System.EventHandler(this.calibrationWeight_TextChanged);
            this.calibrationWeight.Leave += new System.EventHandler(this.calibrationWeight_Leave);
            // 
            // zeroCoefficient
            // 
            this.zeroCoefficient.Location = new System.Drawing.Point(23, 30);
            this.zeroCoefficient.Name = "zeroCoefficient";
            this.zeroCoefficient.Size = new System.Drawing.Size(160, 21);
            this.zeroCoefficient.TabIndex = 1;
            this.zeroCoefficient.TextChanged += new System.EventHandler(this.zeroCoefficient_TextChanged);
            this.zeroCoefficient.Leave += new System.EventHandler(this.zeroCoefficient_Leave);
            // 
            // themedLabel19
            // 
            this.themedLabel19.BackColor = System.Drawing.Color.Transparent;
            this.themedLabel19.Location = new System.Drawing.Point(230, 53);
            this.themedLabel19.Name = "themedLabel19";
            this.themedLabel19.Size = new System.Drawing.Size(160, 17);
            this.themedLabel19.TabIndex = 8;
            this.themedLabel19.Text = "Calibration Multiplier";
            // 
            // groupBox1
            // 
            this.groupBox1.BackColor = System.Drawing.Color.Transparent;
            this.groupBox1.Controls.Add(this.linearCounts5);
            this.groupBox1.Controls.Add(this.linearCounts4);
            this.groupBox1.Controls.Add(this.linearCounts3);
            this.groupBox1.Controls.Add(this.linearCounts2);
            this.groupBox1.Controls.Add(this.linearCounts1);
            this.groupBox1.Controls.Add(this.linearWeight5);
            this.groupBox1.Controls.Add(this.linearWeight4);
            this.groupBox1.Controls.Add(this.linearWeight3);
            this.groupBox1.Controls.Add(this.linearWeight2);
            this.groupBox1.Controls.Add(this.linearWeight1);
            this.groupBox1.Controls.Add(this.themedLabel18);
            this.groupBox1.Controls.Add(this.themedLabel17);
            this.groupBox1.Controls.Add(this.themedLabel16);
            this.groupBox1.Controls.Add(this.themedLabel15);
            this.groupBox1.Controls.Add(this.themedLabel14);
            this.groupBox1.Controls.Add(this.themedLabel13);
            this.groupBox1.Controls.Add(this.themedLabel12);
            this.groupBox1.Location = new System.Drawing.Point(23, 164);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(367, 199);
            this.groupBox1.TabIndex = 10;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Linear Points";
            // 
            // linearCounts5
            // 
            this.linearCounts5.Location = new System.Drawing.Point(210, 161);
            this.linearCounts5.Name = "linearCounts5";
            this.linearCounts5.Size = new System.Drawing.Size(91, 21);
            this.linearCounts5.TabIndex = 11;
            this.linearCounts5.TextChanged += new System.EventHandler(this.linearCounts5_TextChanged);
            this.linearCounts5.Leave += new System.EventHandler(this.linearCounts5_Leave);
            // 
            // linearCounts4
            // 
            this.linearCounts4.Location = new System.Drawing.Point(210, 133);
            this.linearCounts4.Name = "linearCounts4";
            this.linearCounts4.Size = new System.Drawing.Size(91, 21);
            this.linearCounts4.TabIndex = 10;
            this.linearCounts4.TextChanged += new System.EventHandler(this.linearCounts4_TextChanged);
            this.linearCounts4.Leave += new System.EventHandler(this.linearCounts4_Leave);
            // 
            // linearCounts3
            // 
            this.linearCounts3.Location = new System.Drawing.Point(210, 105);
            this.linearCounts3.Name = "linearCounts3";
            this.linearCounts3.Size = new System.Drawing.Size(91, 21);
            this.linearCounts3.TabIndex = 9;
            this.linearCounts3.TextChanged += new System.EventHandler(this.linearCounts3_TextChanged);
            this.linearCounts3.Leave += new System.EventHandler(this.linearCounts3_Leave);
            // 
            // linearCounts2
            // 
            this.linearCounts2.Location = new System.Drawing.Point(210, 77);
            this.linearCounts2.Name = "linearCounts2";
            this.linearCounts2.Size = new System.Drawing.Size(91, 21);
            this.linearCounts2.TabIndex = 8;
            this.linearCounts2.TextChanged += new System.EventHandler(this.linearCounts2_TextChanged);
            this.linearCounts2.Leave += new System.EventHandler(this.linearCounts2_Leave);
            // 
            // linearCounts1
            // 
            this.linearCounts1.Location = new System.Drawing.Point(210, 49);
            this.linearCounts1.Name = "linearCounts1";
            this.linearCounts1.Size = new System.Drawing.Size(91, 21);
            this.linearCounts1.TabIndex = 7;
            this.linearCounts1.TextChanged += new System.EventHandler(this.linearCounts1_TextChanged);
            this.linearCounts1.Leave += new System.EventHandler(this.linearCounts1_Leave);
            // 
            // linearWeight5
            // 
            this.linearWeight5.Location = new System.Drawing.Point(73, 161);
            this.linearWeight5.Name = "linearWeight5";
            this.linearWeight5.Size = new System.Drawing.Size(91, 21);
            this.linearWeight5.TabIndex = 5;
            this.linearWeight5.TextChanged += new System.EventHandler(this.linearWeight5_TextChanged);
            this.linearWeight5.Leave += new System.EventHandler(this.linearWeight5_Leave);
            // 
            // linearWeight4
            // 
            this.linearWeight4.Location = new System.Drawing.Point(73, 133);
            this.linearWeight4.Name = "linearWeight4";
            this.linearWeight4.Size = new System.Drawing.Size(91, 21);
            this.linearWeight4.TabIndex = 4;
            this.linearWeight4.TextChanged += new System.EventHandler(this.linearWeight4_TextChanged);
            this.linearWeight4.Leave += new System.EventHandler(this.linearWeight4_Leave);
            // 
            // linearWeight3
            // 
            this.linearWeight3.Location = new System.Drawing.Point(73, 105);
            this.linearWeight3.Name = "linearWeight3";
            this.linearWeight3.Size = new System.Drawing.Size(91, 21);
            this.linearWeight3.TabIndex = 3;
            this.linearWeight3.TextChanged += new System.EventHandler(this.linearWeight3_TextChanged);
            this.linearWeight3.Leave += new System.EventHandler(this.linearWeight3_Leave);
            // 
            // linearWeight2
            // 
            this.linearWeight2.Location = new System.Drawing.Point(73, 77);
            this.linearWeight2.Name = "linearWeight2";
            this.linearWeight2.Size = new System.Drawing.Size(91, 21);
            this.linearWeight2.TabIndex = 2;
            this.linearWeight2.TextChanged += new System.EventHandler(this.linearWeight2_TextChanged);
            this.linearWeight2.Leave += new System.EventHandler(this.linearWeight2_Leave);
            // 
            // linearWeight1
            // 
            this.linearWeight1.Location = new System.Drawing.Point(73, 49);
            this.linearWeight1.Name = "linearWeight1";
            this.linearWeight1.Size = new System.Drawing.Size(91, 21);
            this.linearWeight1.TabIndex = 1;
            this.linearWeight1.TextChanged += new System.EventHandler(this.linearWeight1_TextChanged);
            this.linearWeight1.Leave += new System.EventHandler(this.linearWeight1_Leave);
            // 
            // themedLabel18
            // 
            this.themedLabel18.BackColor = System.Drawing.Color.Transparent;
            this.themedLabel18.Location = new System.Drawing.Point(207, 30);
            this.themedLabel18.Name = "themedLabel18";
            this.themedLabel18.Size = new System.Drawing.Size(91, 16);
            this.themedLabel18.TabIndex = 6;
            this.themedLabel18.Text = "Counts";
            // 
            // themedLabel17
            // 
            this.themedLabel17.BackColor = System.Drawing.Color.Transparent;
            this.themedLabel17.Location = new System.Drawing.Point(45, 164);
            this.themedLabel17.Name = "themedLabel17";
            this.themedLabel17.Size = new System.Drawing.Size(22, 16);
            this.themedLabel17.TabIndex = 18;
            this.themedLabel17.Text = "5";
            // 
            // themedLabel16
            // 
            this.themedLabel16.BackColor = System.Drawing.Color.Transparent;
            this.themedLabel16.Location = new System.Drawing.Point(45, 136);
            this.themedLabel16.Name = "themedLabel16";
            this.themedLabel16.Size = new System.Drawing.Size(22, 16);
            this.themedLabel16.TabIndex = 17;
            this.themedLabel16.Text = "4";
            // 
            // themedLabel15
            // 
            this.themedLabel15.BackColor = System.Drawing.Color.Transparent;
            this.themedLabel15.Location = new System.Drawing.Point(45, 108);
            this.themedLabel15.Name = "themedLabel15";
            this.themedLabel15.Size = new System.Drawing.Size(22, 16);
            this.themedLabel15.TabIndex = 16;
            this.themedLabel15.Text = "3";
            // 
            // themedLabel14
            // 
            this.themedLabel14.BackColor = System.Drawing.Color.Transparent;
            this.themedLabel14.Location = new System.Drawing.Point(45, 80);
            this.themedLabel14.Name = "themedLabel14";
            this.themedLabel14.Size = new System.Drawing.Size(22, 16);
            this.themedLabel14.TabIndex = 15;
            this.themedLabel14.Text = "2";
            // 
            // themedLabel13
            // 
            this.themedLabel13.BackColor = System.Drawing.Color.Transparent;
            this.themedLabel13.Location = new System.Drawing.Point(45, 52);
            this.themedLabel13.Name = "themedLabel13";
            this.themedLabel13.Size = new System.Drawing.Size(22, 16);
            this.themedLabel13.TabIndex = 14;
            this.themedLabel13.Text = "1";
            // 
            // themedLabel12
            // 
            this.themedLabel12.BackColor = System.Drawing.Color.Transparent;
            this.themedLabel12.Location = new System.Drawing.Point(73, 30);
            this.themedLabel12.Name = "themedLabel12";
            this.themedLabel12.Size = new System.Drawing.Size(91, 16);
            this.themedLabel12.TabIndex = 0;
            this.themedLabel12.Text = "Weight";
            // 
            // themedLabel11
            // 
            this.themedLabel11.BackColor = System.Drawing.Color.Transparent;
            this.themedLabel11.Location = new System.Drawing.Point(230, 10);
            this.themedLabel11.Name = "themedLabel11";
            this.themedLabel11.Size = new System.Drawing.Size(160, 17);
            this.themedLabel11.TabIndex = 6;
            this.themedLabel11.Text = "Temporary Zero";
            // 
            // themedLabel10
            // 
            this.themedLabel10.BackColor = System.Drawing.Color.Transparent;
            this.themedLabel10.Location = new System.Drawing.Point(23, 97);
            this.themedLabel10.Name = "themedLabel10";
            this.themedLabel10.Size = new System.Drawing.Size(160, 16);
            this.themedLabel10.TabIndex = 4;
            this.themedLabel10.Text = "Span Coefficient";
            // 
            // themedLabel9
            // 
            this.themedLabel9.BackColor = System.Drawing.Color.Transparent;
            this.themedLabel9.Location = new System.Drawing.Point(23, 54);
            this.themedLabel9.Name = "themedLabel9";
            this.themedLabel9.Size = new System.Drawing.Size(160, 16);
            this.themedLabel9.TabIndex = 2;
            this.themedLabel9.Text = "Calibration Weight";
            // 
            // themedLabel8
            // 
            this.themedLabel8.BackColor = System.Drawing.Color.Transparent;
            this.themedLabel8.Location = new System.Drawing.Point(23, 11);
            this.themedLabel8.Name = "themedLabel8";
            this.themedLabel8.Size = new System.Drawing.Size(160, 16);
            this.themedLabel8.TabIndex = 0;
            this.themedLabel8.Text = "Zero Coefficient";
            // 
            // ultraTabPageControl8
            // 
            ultraTabPageControl8.Location = new System.Drawing.Point(-10000, -10000);
            ultraTabPageControl8.Name = "ultraTabPageControl8";
            ultraTabPageControl8.Size = new System.Drawing.Size(356, 238);
            // 
            // tabs
            // 
            this.tabs.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.tabs.Controls.Add(this.ultraTabSharedControlsPage1);
            this.tabs.Controls.Add(ultraTabPageControl1);
            this.tabs.Controls.Add(ultraTabPageControl2);
            this.tabs.Controls.Add(ultraTabPageControl3);
            this.tabs.Controls.Add(ultraTabPageControl4);
            this.tabs.Controls.Add(ultraTabPageControl5);
            this.tabs.Controls.Add(ultraTabPageControl9);
            this.tabs.Location = new System.Drawing.Point(6, 3);
            this.tabs.Name = "tabs";
            this.tabs.SharedControlsPage = this.ultraTabSharedControlsPage1;
            this.tabs.Size = new System.Drawing.Size(426, 480);
            this.tabs.TabIndex = 0;
            tab3.TabPage = ultraTabPageControl1;
            tab3.Text = "General";
            tab4.TabPage = ultraTabPageControl2;
            tab4.Text = "Formatting";
            tab5.TabPage = ultraTabPageControl3;
            tab5.Text = "Filtering";
            tab6.TabPage = ultraTabPageControl4;
            tab6.Text = "Regulatory";
            tab7.TabPage = ultraTabPageControl5;
            tab7.Text = "Other";
            tab8.TabPage = ultraTabPageControl9;
            tab8.Text = "Calibration";
            this.tabs.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] {
            tab3,
            tab4,
            tab5,
            tab6,
            tab7,
            tab8});
            // 
            // ultraTabSharedControlsPage1
            // 
            this.ultraTabSharedControlsPage1.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabSharedControlsPage1.Name = "ultraTabSharedControlsPage1";
            this.ultraTabSharedControlsPage1.Size = new System.Drawing.Size(422, 454);
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList.Images.SetKeyName(0, "");
            this.imageList.Images.SetKeyName(1, "");
            this.imageList.Images.SetKeyName(2, "");
            this.imageList.Images.SetKeyName(3, "");
            this.imageList.Images.SetKeyName(4, "");
            this.imageList.Images.SetKeyName(5, "");
            this.imageList.Images.SetKeyName(6, "");
            this.imageList.Images.SetKeyName(7, "");
            this.imageList.Images.SetKeyName(8, "");
            this.imageList.Images.SetKeyName(9, "");
            // 
            // ScaleControl
            // 
            this.Name = "ScaleControl";
            this.Padding = new System.Windows.Forms.Padding(1);
            this.Size = new System.Drawing.Size(669, 542);
            this.panelData.ResumeLayout(false);
            this.panelWorkspace.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            ultraTabPageControl6.ResumeLayout(false);
            ultraTabPageControl7.ResumeLayout(false);
            ultraTabPageControl7.PerformLayout();
            ultraTabPageControl1.ResumeLayout(false);
            ultraTabPageControl1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.graduationsTextBox)).EndInit();
            ultraTabPageControl2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.formattingTabs)).EndInit();
            this.formattingTabs.ResumeLayout(false);
            ultraTabPageControl3.ResumeLayout(false);
            ultraTabPageControl4.ResumeLayout(false);
            ultraTabPageControl5.ResumeLayout(false);
            ultraTabPageControl5.PerformLayout();
            ultraTabPageControl9.ResumeLayout(false);
            ultraTabPageControl9.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tabs)).EndInit();
            this.tabs.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

    	private Infragistics.Win.UltraWinTabControl.UltraTabControl tabs;
        private Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage ultraTabSharedControlsPage1;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl1;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl2;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl3;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl4;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl5;
        private Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage ultraTabSharedControlsPage2;
	    private System.Windows.Forms.ListBox regulatoryModeList;
        private EVTADOR.Windows.Forms.ThemedLabel label14;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl6;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl7;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl8;
        private EVTADOR.Windows.Forms.ThemedLabel label21;
        private EVTADOR.Windows.Forms.ThemedLabel label3;
        private EVTADOR.Windows.Forms.ThemedLabel label8;
        private EVTADOR.Windows.Forms.ThemedLabel label6;
        private EVTADOR.Windows.Forms.ThemedLabel label7;
        private EVTADOR.Windows.Forms.ThemedLabel label5;
        private System.Windows.Forms.ComboBox tareFunctionList;
        private System.Windows.Forms.ComboBox overloadList;
        private System.Windows.Forms.ListBox filterThresholdList;
        private System.Windows.Forms.ListBox digitalFilterList;
        private EVTADOR.Windows.Forms.ThemedLabel label13;
        private EVTADOR.Windows.Forms.ThemedLabel label12;
        private NumericTextBox secCapTextBox;
        private EVTADOR.Windows.Forms.ThemedLabel label11;
        private NumericTextBox clcTextBox;
        private EVTADOR.Windows.Forms.ThemedLabel label10;
        private System.Windows.Forms.ComboBox primaryUnitsList;
        private EVTADOR.Windows.Forms.ThemedLabel themedLabel1;
        private System.Windows.Forms.ComboBox primaryDisplayDivisionList;
        private EVTADOR.Windows.Forms.ThemedLabel themedLabel2;
        private System.Windows.Forms.ComboBox primaryDecimalPointList;
        private EVTADOR.Windows.Forms.ThemedLabel label1;
        private EVTADOR.Windows.Forms.ThemedLabel themedLabel3;
        private System.Windows.Forms.ComboBox secondaryUnitsList;
        private EVTADOR.Windows.Forms.ThemedLabel label4;
        private System.Windows.Forms.ComboBox secondaryDisplayDivisionList;
        private EVTADOR.Windows.Forms.ThemedLabel themedLabel4;
        private System.Windows.Forms.ComboBox secondaryDecimalPointList;
        private EVTADOR.Windows.Forms.ThemedLabel themedLabel5;
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor graduationsTextBox;
        private Infragistics.Win.UltraWinTabControl.UltraTabControl formattingTabs;
        private System.ComponentModel.IContainer components = null;
        private ImageList imageList;
        private ThemedLabel calibrationTypeLabel;
        private ComboBox calibrationTypeList;
        private ThemedLabel assignedScalesLabel;
        private ListBox assignedScalesList;
        private Button calibrateButton;
        private ThemedLabel themedLabel6;
        private ComboBox simulatedCellList;
        private TextBox txtPlatformName;
        private ThemedLabel themedLabel7;
        private TextBox zeroTracking;
        private TextBox zeroRange;
        private TextBox motionBand;
        private TextBox secondaryMultiplier;
        private Button temporaryZeroCalibrateButton;
        private ThemedLabel assignedScalesNote;
        private Button theoreticalCalibrateButton;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl9;
        private ThemedLabel themedLabel10;
        private ThemedLabel themedLabel9;
        private ThemedLabel themedLabel8;
        private GroupBox groupBox1;
        private ThemedLabel themedLabel11;
        private ThemedLabel themedLabel18;
        private ThemedLabel themedLabel17;
        private ThemedLabel themedLabel16;
        private ThemedLabel themedLabel15;
        private ThemedLabel themedLabel14;
        private ThemedLabel themedLabel13;
        private ThemedLabel themedLabel12;
        private ThemedLabel themedLabel19;
        private TextBox calibrationMultiplier;
        private TextBox temporaryZero;
        private TextBox spanCoefficient;
        private TextBox calibrationWeight;
        private TextBox zeroCoefficient;
        private TextBox linearCounts5;
        private TextBox linearCounts4;
        private TextBox linearCounts3;
        private TextBox linearCounts2;
        private TextBox linearCounts1;
        private TextBox linearWeight5;
        private TextBox linearWeight4;
        private TextBox linearWeight3;
        private TextBox linearWeight2;
        private TextBox linearWeight1;
        private CheckBox enableStreamingCheckBox;
        private ThemedLabel themedLabel20;
        private GroupBox groupBox2;
    }
}
