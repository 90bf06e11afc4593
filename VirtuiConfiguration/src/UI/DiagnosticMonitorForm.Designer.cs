using System.Windows.Forms;
namespace EVTADOR.VIRTUi.UI
{
    partial class DiagnosticMonitorForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.diagnosticQueryList = new System.Windows.Forms.ListBox();
            this.outputTextbox = new System.Windows.Forms.TextBox();
            this.closeButton = new System.Windows.Forms.Button();
            this.autoRefresh = new System.Windows.Forms.CheckBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.refreshButton = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.refreshRate = new System.Windows.Forms.TrackBar();
            this.clearTextButton = new System.Windows.Forms.Button();
            this.tileLabel1 = new EVTADOR.Windows.Forms.TileLabel();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.refreshRate)).BeginInit();
            this.SuspendLayout();
            // 
            // diagnosticQueryList
            // 
            this.diagnosticQueryList.FormattingEnabled = true;
            this.diagnosticQueryList.Location = new System.Drawing.Point(12, 66);
            this.diagnosticQueryList.Name = "diagnosticQueryList";
            this.diagnosticQueryList.Size = new System.Drawing.Size(227, 121);
            this.diagnosticQueryList.TabIndex = 1;
            // 
            // outputTextbox
            // 
            this.outputTextbox.Location = new System.Drawing.Point(261, 47);
            this.outputTextbox.Multiline = true;
            this.outputTextbox.Name = "outputTextbox";
            this.outputTextbox.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.outputTextbox.Size = new System.Drawing.Size(298, 276);
            this.outputTextbox.TabIndex = 7;
            // 
            // closeButton
            // 
            this.closeButton.Location = new System.Drawing.Point(454, 365);
            this.closeButton.Name = "closeButton";
            this.closeButton.Size = new System.Drawing.Size(105, 25);
            this.closeButton.TabIndex = 8;
            this.closeButton.Text = "&Close";
            this.closeButton.UseVisualStyleBackColor = true;
            this.closeButton.Click += new System.EventHandler(this.closeButton_Click);
            // 
            // autoRefresh
            // 
            this.autoRefresh.ForeColor = System.Drawing.SystemColors.ControlText;
            this.autoRefresh.Location = new System.Drawing.Point(12, 225);
            this.autoRefresh.Name = "autoRefresh";
            this.autoRefresh.Size = new System.Drawing.Size(104, 16);
            this.autoRefresh.TabIndex = 3;
            this.autoRefresh.Text = "&Auto Refresh\r\n";
            this.autoRefresh.CheckedChanged += new System.EventHandler(this.autoRefresh_CheckedChanged);
            // 
            // label4
            // 
            this.label4.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label4.Location = new System.Drawing.Point(12, 266);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(32, 16);
            this.label4.TabIndex = 4;
            this.label4.Text = "fast";
            // 
            // label3
            // 
            this.label3.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label3.Location = new System.Drawing.Point(172, 282);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(32, 16);
            this.label3.TabIndex = 6;
            this.label3.Text = "slow";
            // 
            // refreshButton
            // 
            this.refreshButton.ForeColor = System.Drawing.SystemColors.ControlText;
            this.refreshButton.Location = new System.Drawing.Point(12, 193);
            this.refreshButton.Name = "refreshButton";
            this.refreshButton.Size = new System.Drawing.Size(128, 26);
            this.refreshButton.TabIndex = 2;
            this.refreshButton.Text = "&Refresh";
            this.refreshButton.Click += new System.EventHandler(this.refreshButton_Click);
            // 
            // label2
            // 
            this.label2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label2.Location = new System.Drawing.Point(12, 47);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(192, 16);
            this.label2.TabIndex = 0;
            this.label2.Text = "Diagnostic";
            // 
            // refreshRate
            // 
            this.refreshRate.BackColor = System.Drawing.SystemColors.Control;
            this.refreshRate.Location = new System.Drawing.Point(52, 258);
            this.refreshRate.Maximum = 5;
            this.refreshRate.Minimum = 1;
            this.refreshRate.Name = "refreshRate";
            this.refreshRate.Size = new System.Drawing.Size(120, 45);
            this.refreshRate.TabIndex = 5;
            this.refreshRate.Value = 1;
            this.refreshRate.Scroll += new System.EventHandler(this.refreshRate_Scroll);
            // 
            // clearTextButton
            // 
            this.clearTextButton.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.clearTextButton.Image = global::EVTADOR.VIRTUi.Properties.Resources.delete_x_16;
            this.clearTextButton.Location = new System.Drawing.Point(261, 325);
            this.clearTextButton.Name = "clearTextButton";
            this.clearTextButton.Size = new System.Drawing.Size(30, 23);
            this.clearTextButton.TabIndex = 10;
            this.toolTip1.SetToolTip(this.clearTextButton, "Clear Text");
            this.clearTextButton.UseVisualStyleBackColor = true;
            this.clearTextButton.Click += new System.EventHandler(this.clearTextButton_Click);
            // 
            // tileLabel1
            // 
            this.tileLabel1.BorderColor = System.Drawing.SystemColors.Highlight;
            this.tileLabel1.Direction = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            this.tileLabel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.tileLabel1.EnableGradient = true;
            this.tileLabel1.Font = new System.Drawing.Font("Tahoma", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tileLabel1.ForeColor = System.Drawing.Color.White;
            this.tileLabel1.Image = global::EVTADOR.VIRTUi.Properties.Resources.search_32;
            this.tileLabel1.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.tileLabel1.LeftColor = System.Drawing.SystemColors.Window;
            this.tileLabel1.Location = new System.Drawing.Point(0, 0);
            this.tileLabel1.Name = "tileLabel1";
            this.tileLabel1.RightColor = System.Drawing.SystemColors.Control;
            this.tileLabel1.Size = new System.Drawing.Size(571, 37);
            this.tileLabel1.TabIndex = 9;
            this.tileLabel1.Text = "Diagnostic Monitor";
            this.tileLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // DiagnosticMonitorForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(571, 405);
            this.Controls.Add(this.clearTextButton);
            this.Controls.Add(this.tileLabel1);
            this.Controls.Add(this.autoRefresh);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.refreshButton);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.refreshRate);
            this.Controls.Add(this.closeButton);
            this.Controls.Add(this.outputTextbox);
            this.Controls.Add(this.diagnosticQueryList);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DiagnosticMonitorForm";
            this.ShowInTaskbar = false;
            this.Text = "Diagnostic Monitor";
            ((System.ComponentModel.ISupportInitialize)(this.refreshRate)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private ListBox diagnosticQueryList;
        private TextBox outputTextbox;
        private Button closeButton;
        private CheckBox autoRefresh;
        private Label label4;
        private Label label3;
        private Button refreshButton;
        private Label label2;
        private TrackBar refreshRate;
        private EVTADOR.Windows.Forms.TileLabel tileLabel1;
        private Button clearTextButton;
        private ToolTip toolTip1;
    }
}
