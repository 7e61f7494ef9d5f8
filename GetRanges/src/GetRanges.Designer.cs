namespace GetRanges
{
    partial class GetRanges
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GetRanges));
            this.InterfaceGB = new System.Windows.Forms.GroupBox();
            this.gigeRB = new System.Windows.Forms.RadioButton();
            this.ConnectionBtn = new System.Windows.Forms.Button();
            this.CameraSelectionCB = new System.Windows.Forms.ComboBox();
            this.usb2RB = new System.Windows.Forms.RadioButton();
            this.label28 = new System.Windows.Forms.Label();
            this.label29 = new System.Windows.Forms.Label();
            this.label30 = new System.Windows.Forms.Label();
            this.GetRangesBtn = new System.Windows.Forms.Button();
            this.UpdateBtn = new System.Windows.Forms.Button();
            this.ReportSaveBtn = new System.Windows.Forms.Button();
            this.AboutBtn = new System.Windows.Forms.Button();
            this.properties_TC = new System.Windows.Forms.TabControl();
            this.InterfaceGB.SuspendLayout();
            this.SuspendLayout();
            // 
            // InterfaceGB
            // 
            this.InterfaceGB.Controls.Add(this.gigeRB);
            this.InterfaceGB.Controls.Add(this.ConnectionBtn);
            this.InterfaceGB.Controls.Add(this.CameraSelectionCB);
            this.InterfaceGB.Controls.Add(this.usb2RB);
            this.InterfaceGB.Location = new System.Drawing.Point(12, 12);
            this.InterfaceGB.Name = "InterfaceGB";
            this.InterfaceGB.Padding = new System.Windows.Forms.Padding(5);
            this.InterfaceGB.Size = new System.Drawing.Size(535, 45);
            this.InterfaceGB.TabIndex = 0;
            this.InterfaceGB.TabStop = false;
            this.InterfaceGB.Text = "Camera Connection";
            // 
            // gigeRB
            // 
            this.gigeRB.AutoSize = true;
            this.gigeRB.Location = new System.Drawing.Point(8, 17);
            this.gigeRB.Name = "gigeRB";
            this.gigeRB.Size = new System.Drawing.Size(164, 17);
            this.gigeRB.TabIndex = 2;
            this.gigeRB.Text = "&Gigabit Ethernet (GigE Vision)";
            this.gigeRB.UseVisualStyleBackColor = true;
            this.gigeRB.CheckedChanged += new System.EventHandler(this.interface_CheckedChanged);
            // 
            // ConnectionBtn
            // 
            this.ConnectionBtn.Location = new System.Drawing.Point(452, 14);
            this.ConnectionBtn.Name = "ConnectionBtn";
            this.ConnectionBtn.Size = new System.Drawing.Size(75, 23);
            this.ConnectionBtn.TabIndex = 2;
            this.ConnectionBtn.Text = "&Connect";
            this.ConnectionBtn.UseVisualStyleBackColor = true;
            this.ConnectionBtn.Click += new System.EventHandler(this.connectionBtn_Click);
            // 
            // CameraSelectionCB
            // 
            this.CameraSelectionCB.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.CameraSelectionCB.FormattingEnabled = true;
            this.CameraSelectionCB.ImeMode = System.Windows.Forms.ImeMode.Hiragana;
            this.CameraSelectionCB.Location = new System.Drawing.Point(290, 16);
            this.CameraSelectionCB.Name = "CameraSelectionCB";
            this.CameraSelectionCB.Size = new System.Drawing.Size(156, 21);
            this.CameraSelectionCB.TabIndex = 1;
            this.CameraSelectionCB.Enter += new System.EventHandler(this.CameraSelectionCB_Enter);
            this.CameraSelectionCB.DropDown += new System.EventHandler(this.CameraSelectionCB_DropDown);
            // 
            // usb2RB
            // 
            this.usb2RB.AutoSize = true;
            this.usb2RB.Checked = true;
            this.usb2RB.Location = new System.Drawing.Point(209, 17);
            this.usb2RB.Name = "usb2RB";
            this.usb2RB.Size = new System.Drawing.Size(65, 17);
            this.usb2RB.TabIndex = 1;
            this.usb2RB.TabStop = true;
            this.usb2RB.Text = "&USB 2.0";
            this.usb2RB.UseVisualStyleBackColor = true;
            this.usb2RB.CheckedChanged += new System.EventHandler(this.interface_CheckedChanged);
            // 
            // label28
            // 
            this.label28.AutoSize = true;
            this.label28.Location = new System.Drawing.Point(586, 1083);
            this.label28.Name = "label28";
            this.label28.Size = new System.Drawing.Size(87, 13);
            this.label28.TabIndex = 114;
            this.label28.Text = "Knee 2 exposure";
            // 
            // label29
            // 
            this.label29.AutoSize = true;
            this.label29.Location = new System.Drawing.Point(579, 1101);
            this.label29.Name = "label29";
            this.label29.Size = new System.Drawing.Size(101, 13);
            this.label29.TabIndex = 115;
            this.label29.Text = "Knee1 still exposure";
            // 
            // label30
            // 
            this.label30.AutoSize = true;
            this.label30.Location = new System.Drawing.Point(579, 1065);
            this.label30.Name = "label30";
            this.label30.Size = new System.Drawing.Size(85, 13);
            this.label30.TabIndex = 116;
            this.label30.Text = "Knee1 Exposure";
            // 
            // GetRangesBtn
            // 
            this.GetRangesBtn.Location = new System.Drawing.Point(221, 63);
            this.GetRangesBtn.Name = "GetRangesBtn";
            this.GetRangesBtn.Size = new System.Drawing.Size(75, 23);
            this.GetRangesBtn.TabIndex = 1;
            this.GetRangesBtn.Text = "Get &Ranges";
            this.GetRangesBtn.UseVisualStyleBackColor = true;
            this.GetRangesBtn.Click += new System.EventHandler(this.GetRangesBtn_Click);
            // 
            // UpdateBtn
            // 
            this.UpdateBtn.AccessibleDescription = "Update Camera with Text box balue";
            this.UpdateBtn.AccessibleName = "Reflect text box changes to camera";
            this.UpdateBtn.Location = new System.Drawing.Point(302, 63);
            this.UpdateBtn.Name = "UpdateBtn";
            this.UpdateBtn.Size = new System.Drawing.Size(75, 23);
            this.UpdateBtn.TabIndex = 2;
            this.UpdateBtn.Text = "U&pdate";
            this.UpdateBtn.UseVisualStyleBackColor = true;
            this.UpdateBtn.Click += new System.EventHandler(this.UpdateBtn_Click);
            // 
            // ReportSaveBtn
            // 
            this.ReportSaveBtn.Location = new System.Drawing.Point(383, 63);
            this.ReportSaveBtn.Name = "ReportSaveBtn";
            this.ReportSaveBtn.Size = new System.Drawing.Size(75, 23);
            this.ReportSaveBtn.TabIndex = 4;
            this.ReportSaveBtn.Text = "Sa&ve Report";
            this.ReportSaveBtn.UseVisualStyleBackColor = true;
            this.ReportSaveBtn.Click += new System.EventHandler(this.ReportSaveBtn_Click);
            // 
            // AboutBtn
            // 
            this.AboutBtn.Location = new System.Drawing.Point(464, 63);
            this.AboutBtn.Name = "AboutBtn";
            this.AboutBtn.Size = new System.Drawing.Size(75, 23);
            this.AboutBtn.TabIndex = 5;
            this.AboutBtn.Text = "Abou&t";
            this.AboutBtn.UseVisualStyleBackColor = true;
            this.AboutBtn.Click += new System.EventHandler(this.AboutBtn_Click);
            // 
            // properties_TC
            // 
            this.properties_TC.Location = new System.Drawing.Point(12, 92);
            this.properties_TC.Name = "properties_TC";
            this.properties_TC.SelectedIndex = 0;
            this.properties_TC.Size = new System.Drawing.Size(408, 82);
            this.properties_TC.TabIndex = 3;
            // 
            // GetRanges
            // 
            this.AcceptButton = this.UpdateBtn;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(554, 91);
            this.Controls.Add(this.InterfaceGB);
            this.Controls.Add(this.AboutBtn);
            this.Controls.Add(this.ReportSaveBtn);
            this.Controls.Add(this.UpdateBtn);
            this.Controls.Add(this.GetRangesBtn);
            this.Controls.Add(this.properties_TC);
            this.Controls.Add(this.label30);
            this.Controls.Add(this.label29);
            this.Controls.Add(this.label28);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "GetRanges";
            this.Text = "Get Property Ranges C# .NET";
            this.Load += new System.EventHandler(this.GetRanges_Load);
            this.InterfaceGB.ResumeLayout(false);
            this.InterfaceGB.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.GroupBox InterfaceGB;
        private System.Windows.Forms.RadioButton gigeRB;
        private System.Windows.Forms.RadioButton usb2RB;
        private System.Windows.Forms.Button ConnectionBtn;
        private System.Windows.Forms.ComboBox CameraSelectionCB;
        private int hcam;		// Camera Handle
        string reportBuffer;		// String buffer for the report generation
        private System.Windows.Forms.Label label28;
        private System.Windows.Forms.Label label29;
        private System.Windows.Forms.Label label30;
        private System.Windows.Forms.Button GetRangesBtn;
        private System.Windows.Forms.Button UpdateBtn;
        private System.Windows.Forms.Button ReportSaveBtn;
        private System.Windows.Forms.Button AboutBtn;
        private System.Windows.Forms.TabControl properties_TC;
        
        //Declare the structure arrays that will be used to fill the different tabs in the window.
        private CameraPropertyPages[] MytabPages;	// PropertyPage Array

        //Declare the structure array
        private CameraPropertiesRanges[] CommonProperties;
        private CameraPropertiesRanges[] VideoProperties;
        private CameraPropertiesRanges[] StillProperties;
        private CameraPropertiesRanges[] GeneralProperties;
        private CameraPropertiesRanges[] General2Properties;

        private int maxPageHeight;	// Height of the property tab control.
    }
}
