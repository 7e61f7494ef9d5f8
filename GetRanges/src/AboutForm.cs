//====================================================================
//
// Module Name:
//		AboutForm.cs
// Abstract:
//		Shows the identity and the version numbers of the connected camera.
//
//====================================================================

using System;
using System.Windows.Forms;
using Quabevel.USB;
using LucamVersion = Quabevel.USB.dll.LucamVersion;

namespace GetRanges
{
    public partial class AboutForm : Form
    {
        /// <summary>
        /// Handle of the camera to describe, set by the caller before Show.
        /// </summary>
        public int cameraHandle;

        public AboutForm()
        {
            InitializeComponent();
        }

        private void AboutForm_Load(object sender, EventArgs e)
        {
            LucamVersion version = CameraApi.GetVersion(cameraHandle);
            this.CameraIdValueLBL.Text = version.CameraId.ToString();
            this.SerialNumberValueLBL.Text = version.SerialNumber.ToString();
            this.FirmwareValueLBL.Text = version.Firmware.ToString();
            this.FpgaValueLBL.Text = version.Fpga.ToString();
            this.ApiValueLBL.Text = version.Api.ToString();
            this.DriverValueLBL.Text = version.Driver.ToString();
        }

        private void CloseBtn_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
