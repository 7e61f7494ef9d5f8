namespace GetRanges
{
    partial class AboutForm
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
            this.CameraIdLBL = new System.Windows.Forms.Label();
            this.CameraIdValueLBL = new System.Windows.Forms.Label();
            this.SerialNumberLBL = new System.Windows.Forms.Label();
            this.SerialNumberValueLBL = new System.Windows.Forms.Label();
            this.FirmwareLBL = new System.Windows.Forms.Label();
            this.FirmwareValueLBL = new System.Windows.Forms.Label();
            this.FpgaLBL = new System.Windows.Forms.Label();
            this.FpgaValueLBL = new System.Windows.Forms.Label();
            this.ApiLBL = new System.Windows.Forms.Label();
            this.ApiValueLBL = new System.Windows.Forms.Label();
            this.DriverLBL = new System.Windows.Forms.Label();
            this.DriverValueLBL = new System.Windows.Forms.Label();
            this.CloseBtn = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // CameraIdLBL
            // 
            this.CameraIdLBL.Location = new System.Drawing.Point(12, 12);
            this.CameraIdLBL.Name = "CameraIdLBL";
            this.CameraIdLBL.Size = new System.Drawing.Size(110, 20);
            this.CameraIdLBL.TabIndex = 0;
            this.CameraIdLBL.Text = "Camera Id:";
            // 
            // CameraIdValueLBL
            // 
            this.CameraIdValueLBL.Location = new System.Drawing.Point(130, 12);
            this.CameraIdValueLBL.Name = "CameraIdValueLBL";
            this.CameraIdValueLBL.Size = new System.Drawing.Size(150, 20);
            this.CameraIdValueLBL.TabIndex = 1;
            this.CameraIdValueLBL.Text = "";
            // 
            // SerialNumberLBL
            // 
            this.SerialNumberLBL.Location = new System.Drawing.Point(12, 34);
            this.SerialNumberLBL.Name = "SerialNumberLBL";
            this.SerialNumberLBL.Size = new System.Drawing.Size(110, 20);
            this.SerialNumberLBL.TabIndex = 2;
            this.SerialNumberLBL.Text = "Serial Number:";
            // 
            // SerialNumberValueLBL
            // 
            this.SerialNumberValueLBL.Location = new System.Drawing.Point(130, 34);
            this.SerialNumberValueLBL.Name = "SerialNumberValueLBL";
            this.SerialNumberValueLBL.Size = new System.Drawing.Size(150, 20);
            this.SerialNumberValueLBL.TabIndex = 3;
            this.SerialNumberValueLBL.Text = "";
            // 
            // FirmwareLBL
            // 
            this.FirmwareLBL.Location = new System.Drawing.Point(12, 56);
            this.FirmwareLBL.Name = "FirmwareLBL";
            this.FirmwareLBL.Size = new System.Drawing.Size(110, 20);
            this.FirmwareLBL.TabIndex = 4;
            this.FirmwareLBL.Text = "Firmware Version:";
            // 
            // FirmwareValueLBL
            // 
            this.FirmwareValueLBL.Location = new System.Drawing.Point(130, 56);
            this.FirmwareValueLBL.Name = "FirmwareValueLBL";
            this.FirmwareValueLBL.Size = new System.Drawing.Size(150, 20);
            this.FirmwareValueLBL.TabIndex = 5;
            this.FirmwareValueLBL.Text = "";
            // 
            // FpgaLBL
            // 
            this.FpgaLBL.Location = new System.Drawing.Point(12, 78);
            this.FpgaLBL.Name = "FpgaLBL";
            this.FpgaLBL.Size = new System.Drawing.Size(110, 20);
            this.FpgaLBL.TabIndex = 6;
            this.FpgaLBL.Text = "FPGA Version:";
            // 
            // FpgaValueLBL
            // 
            this.FpgaValueLBL.Location = new System.Drawing.Point(130, 78);
            this.FpgaValueLBL.Name = "FpgaValueLBL";
            this.FpgaValueLBL.Size = new System.Drawing.Size(150, 20);
            this.FpgaValueLBL.TabIndex = 7;
            this.FpgaValueLBL.Text = "";
            // 
            // ApiLBL
            // 
            this.ApiLBL.Location = new System.Drawing.Point(12, 100);
            this.ApiLBL.Name = "ApiLBL";
            this.ApiLBL.Size = new System.Drawing.Size(110, 20);
            this.ApiLBL.TabIndex = 8;
            this.ApiLBL.Text = "API Version:";
            // 
            // ApiValueLBL
            // 
            this.ApiValueLBL.Location = new System.Drawing.Point(130, 100);
            this.ApiValueLBL.Name = "ApiValueLBL";
            this.ApiValueLBL.Size = new System.Drawing.Size(150, 20);
            this.ApiValueLBL.TabIndex = 9;
            this.ApiValueLBL.Text = "";
            // 
            // DriverLBL
            // 
            this.DriverLBL.Location = new System.Drawing.Point(12, 122);
            this.DriverLBL.Name = "DriverLBL";
            this.DriverLBL.Size = new System.Drawing.Size(110, 20);
            this.DriverLBL.TabIndex = 10;
            this.DriverLBL.Text = "Driver Version:";
            // 
            // DriverValueLBL
            // 
            this.DriverValueLBL.Location = new System.Drawing.Point(130, 122);
            this.DriverValueLBL.Name = "DriverValueLBL";
            this.DriverValueLBL.Size = new System.Drawing.Size(150, 20);
            this.DriverValueLBL.TabIndex = 11;
            this.DriverValueLBL.Text = "";
            // 
            // CloseBtn
            // 
            this.CloseBtn.Location = new System.Drawing.Point(205, 152);
            this.CloseBtn.Name = "CloseBtn";
            this.CloseBtn.Size = new System.Drawing.Size(75, 23);
            this.CloseBtn.TabIndex = 12;
            this.CloseBtn.Text = "&Close";
            this.CloseBtn.UseVisualStyleBackColor = true;
            this.CloseBtn.Click += new System.EventHandler(this.CloseBtn_Click);
            // 
            // AboutForm
            // 
            this.AcceptButton = this.CloseBtn;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(292, 187);
            this.Controls.Add(this.CameraIdLBL);
            this.Controls.Add(this.CameraIdValueLBL);
            this.Controls.Add(this.SerialNumberLBL);
            this.Controls.Add(this.SerialNumberValueLBL);
            this.Controls.Add(this.FirmwareLBL);
            this.Controls.Add(this.FirmwareValueLBL);
            this.Controls.Add(this.FpgaLBL);
            this.Controls.Add(this.FpgaValueLBL);
            this.Controls.Add(this.ApiLBL);
            this.Controls.Add(this.ApiValueLBL);
            this.Controls.Add(this.DriverLBL);
            this.Controls.Add(this.DriverValueLBL);
            this.Controls.Add(this.CloseBtn);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AboutForm";
            this.Text = "About the Camera";
            this.Load += new System.EventHandler(this.AboutForm_Load);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label CameraIdLBL;
        private System.Windows.Forms.Label CameraIdValueLBL;
        private System.Windows.Forms.Label SerialNumberLBL;
        private System.Windows.Forms.Label SerialNumberValueLBL;
        private System.Windows.Forms.Label FirmwareLBL;
        private System.Windows.Forms.Label FirmwareValueLBL;
        private System.Windows.Forms.Label FpgaLBL;
        private System.Windows.Forms.Label FpgaValueLBL;
        private System.Windows.Forms.Label ApiLBL;
        private System.Windows.Forms.Label ApiValueLBL;
        private System.Windows.Forms.Label DriverLBL;
        private System.Windows.Forms.Label DriverValueLBL;
        private System.Windows.Forms.Button CloseBtn;
    }
}
