namespace EVTADOR.VIRTUi.UI.Configuration
{
    partial class SetpointsControl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing && components != null )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SetpointsControl));
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.enableSetpoint = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.setpointKindList = new System.Windows.Forms.ListBox();
            this.setpointSourceList = new System.Windows.Forms.ListBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.setpointValue = new System.Windows.Forms.TextBox();
            this.setpointTripList = new System.Windows.Forms.ListBox();
            this.label4 = new System.Windows.Forms.Label();
            this.bandValue = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.hysteresis = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.panelData.SuspendLayout();
            this.panelWorkspace.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // itemsList
            // 
            this.itemsList.ImageList = this.imageList;
            this.itemsList.ItemHeight = 17;
            this.itemsList.Size = new System.Drawing.Size(128, 291);
            this.itemsList.SelectedIndexChanged += new System.EventHandler(this.itemsList_SelectedIndexChanged);
            // 
            // panelData
            // 
            this.panelData.Controls.Add(this.hysteresis);
            this.panelData.Controls.Add(this.label6);
            this.panelData.Controls.Add(this.bandValue);
            this.panelData.Controls.Add(this.label5);
            this.panelData.Controls.Add(this.setpointTripList);
            this.panelData.Controls.Add(this.label4);
            this.panelData.Controls.Add(this.setpointValue);
            this.panelData.Controls.Add(this.label3);
            this.panelData.Controls.Add(this.setpointSourceList);
            this.panelData.Controls.Add(this.label2);
            this.panelData.Controls.Add(this.setpointKindList);
            this.panelData.Controls.Add(this.label1);
            this.panelData.Controls.Add(this.enableSetpoint);
            this.panelData.Size = new System.Drawing.Size(412, 291);
            // 
            // splitter
            // 
            this.splitter.Size = new System.Drawing.Size(6, 291);
            // 
            // childTitle
            // 
            this.childTitle.Direction = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            this.childTitle.EnableGradient = true;
            this.childTitle.ForeColor = System.Drawing.Color.White;
            this.childTitle.Image = global::EVTADOR.VIRTUi.Properties.Resources.otheroptions;
            this.childTitle.LeftColor = System.Drawing.SystemColors.ControlLight;
            this.childTitle.Location = new System.Drawing.Point(1, 1);
            this.childTitle.RightColor = System.Drawing.SystemColors.ControlDark;
            this.childTitle.Size = new System.Drawing.Size(554, 32);
            this.childTitle.Text = "Setpoints";
            this.childTitle.UseThemes = false;
            // 
            // panelWorkspace
            // 
            this.panelWorkspace.Location = new System.Drawing.Point(1, 33);
            this.panelWorkspace.Size = new System.Drawing.Size(554, 299);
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
            // enableSetpoint
            // 
            this.enableSetpoint.AutoSize = true;
            this.enableSetpoint.Location = new System.Drawing.Point(26, 21);
            this.enableSetpoint.Name = "enableSetpoint";
            this.enableSetpoint.Size = new System.Drawing.Size(101, 17);
            this.enableSetpoint.TabIndex = 0;
            this.enableSetpoint.Text = "Enable Setpoint";
            this.enableSetpoint.UseVisualStyleBackColor = true;
            this.enableSetpoint.CheckedChanged += new System.EventHandler(this.enableSetpoint_CheckedChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(23, 54);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(27, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Kind";
            // 
            // setpointKindList
            // 
            this.setpointKindList.FormattingEnabled = true;
            this.setpointKindList.Location = new System.Drawing.Point(26, 70);
            this.setpointKindList.Name = "setpointKindList";
            this.setpointKindList.Size = new System.Drawing.Size(164, 56);
            this.setpointKindList.TabIndex = 2;
            this.setpointKindList.SelectedIndexChanged += new System.EventHandler(this.setpointKindList_SelectedIndexChanged);
            // 
            // setpointSourceList
            // 
            this.setpointSourceList.FormattingEnabled = true;
            this.setpointSourceList.Location = new System.Drawing.Point(26, 205);
            this.setpointSourceList.Name = "setpointSourceList";
            this.setpointSourceList.Size = new System.Drawing.Size(164, 56);
            this.setpointSourceList.TabIndex = 4;
            this.setpointSourceList.SelectedIndexChanged += new System.EventHandler(this.setpointSourceList_SelectedIndexChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(23, 189);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(73, 13);
            this.label2.TabIndex = 3;
            this.label2.Text = "Digital Output";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(23, 138);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(33, 13);
            this.label3.TabIndex = 5;
            this.label3.Text = "Value";
            // 
            // setpointValue
            // 
            this.setpointValue.Location = new System.Drawing.Point(26, 154);
            this.setpointValue.Name = "setpointValue";
            this.setpointValue.Size = new System.Drawing.Size(164, 21);
            this.setpointValue.TabIndex = 6;
            this.setpointValue.TextChanged += new System.EventHandler(this.setpointValue_TextChanged);
            this.setpointValue.Leave += new System.EventHandler(this.setpointValue_Leave);
            // 
            // setpointTripList
            // 
            this.setpointTripList.FormattingEnabled = true;
            this.setpointTripList.Location = new System.Drawing.Point(232, 70);
            this.setpointTripList.Name = "setpointTripList";
            this.setpointTripList.Size = new System.Drawing.Size(164, 56);
            this.setpointTripList.TabIndex = 8;
            this.setpointTripList.SelectedIndexChanged += new System.EventHandler(this.setpointTripList_SelectedIndexChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(229, 54);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(25, 13);
            this.label4.TabIndex = 7;
            this.label4.Text = "Trip";
            // 
            // bandValue
            // 
            this.bandValue.Location = new System.Drawing.Point(232, 154);
            this.bandValue.Name = "bandValue";
            this.bandValue.Size = new System.Drawing.Size(164, 21);
            this.bandValue.TabIndex = 10;
            this.bandValue.TextChanged += new System.EventHandler(this.bandValue_TextChanged);
            this.bandValue.Leave += new System.EventHandler(this.bandValue_Leave);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(229, 138);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(60, 13);
            this.label5.TabIndex = 9;
            this.label5.Text = "Band Value";
            // 
            // hysteresis
            // 
            this.hysteresis.Location = new System.Drawing.Point(235, 205);
            this.hysteresis.Name = "hysteresis";
            this.hysteresis.Size = new System.Drawing.Size(164, 21);
            this.hysteresis.TabIndex = 12;
            this.hysteresis.TextChanged += new System.EventHandler(this.hysteresis_TextChanged);
            this.hysteresis.Leave += new System.EventHandler(this.hysteresis_Leave);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(232, 189);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(57, 13);
            this.label6.TabIndex = 11;
            this.label6.Text = "Hysteresis";
            // 
            // SetpointsControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "SetpointsControl";
            this.Padding = new System.Windows.Forms.Padding(1);
            this.Size = new System.Drawing.Size(556, 333);
            this.panelData.ResumeLayout(false);
            this.panelData.PerformLayout();
            this.panelWorkspace.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.ImageList imageList;
        private System.Windows.Forms.TextBox hysteresis;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox bandValue;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.ListBox setpointTripList;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox setpointValue;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ListBox setpointSourceList;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ListBox setpointKindList;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.CheckBox enableSetpoint;
    }
}
