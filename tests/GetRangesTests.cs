/*
 * Drives the GetRanges window through the Gui helper: start-up state, interface switching, an
 * empty camera list, connect and disconnect, filling the property tabs, writing edited values,
 * saving the CSV report and opening the About window. Dialogs raised during a call wrapped in
 * Answer are collected and compared as text. Expected values come from the cameras the interface
 * lists, such as serials 10001 and 10002 on USB.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Quabevel.USB;
using Xunit;
using P = Quabevel.USB.dll.LucamProperty;

namespace Tests
{
    public class GetRangesTests
    {
        /// <summary>
        /// Combo entries read "model --&gt; S/N: serial" for the two USB cameras, in listing order.
        /// </summary>
        static readonly string[] Usb = { "LU050 Series --> S/N: 10001", "LU150 Series --> S/N: 10002" };

        [Fact]
        public void StartShowsOnlyTheConnectionGroupAndConnect()
        {
            using (var gui = new Gui())
            {
                Assert.Equal("Get Property Ranges C# .NET", gui.Form.Text);
                Assert.Equal(32, gui.Form.Icon.Width);
                Assert.True(gui.Get<Button>("ConnectionBtn").Enabled);
                foreach (string button in new[] { "GetRangesBtn", "UpdateBtn", "ReportSaveBtn", "AboutBtn" })
                    Assert.False(gui.Get<Button>(button).Enabled, button);
                // Before connecting, only the connection group is shown and the property tabs stay
                // hidden.
                Assert.False(gui.Get<TabControl>("properties_TC").Visible);
            }
        }

        [Fact]
        public void InterfaceChoiceSwitchesTheListAndIsRefusedWhileConnected()
        {
            using (var gui = new Gui())
            {
                Assert.Equal(Usb, gui.ListCameras());
                gui.Cameras.SelectedIndex = 0;
                gui.Get<RadioButton>("gigeRB").Checked = true;
                // Changing the interface clears the selected entry and lists the other interface's
                // cameras.
                Assert.Equal("", gui.Cameras.Text);
                Assert.Equal(new[] { "Lw070 Series --> S/N: 20001", "Unknowned --> S/N: 20002" }, gui.ListCameras());

                gui.Get<RadioButton>("usb2RB").Checked = true;
                gui.Connect(0);
                gui.Answer(() => gui.Get<RadioButton>("gigeRB").Checked = true);
                // the handler runs for the button cleared and for the one set, so the box may come twice
                Assert.Equal(new[] { "ERROR: Cannot Change to GiGe 2.0 Interface." }, gui.Dialogs.Distinct());
                // The camera list is still the USB one, so the refused switch left the interface
                // unchanged.
                Assert.Equal(new[] { 10001, 10002 }, CameraApi.GetCameras().Select(v => v.SerialNumber));
            }
        }

        [Fact]
        public void DropDownWithNoCameraSaysSo()
        {
            string empty = Path.GetTempFileName();
            using (var gui = new Gui())
            {
                // Pointing the camera list variable at an empty temp file leaves no cameras to
                // list.
                Environment.SetEnvironmentVariable("LUCAMAPI_CAMERAS", empty);
                Assert.Empty(gui.ListCameras());
                gui.Answer(() => gui.Cameras.DroppedDown = true);
                Assert.Equal(new[] { "ERROR: No Cammera Connected" }, gui.Dialogs);
            }
            File.Delete(empty);
        }

        [Fact]
        public void ConnectOpensTheSelectedCameraAndDisconnectClosesIt()
        {
            using (var gui = new Gui())
            {
                gui.ListCameras();
                gui.Answer(() => gui.Click("ConnectionBtn"));
                // Connecting with nothing selected only shows a message.
                Assert.Equal(new[] { "No Camera Selected" }, gui.Dialogs);

                gui.Connect(1);
                int h = gui.CameraHandle;
                Assert.Equal(10002, CameraApi.GetSerialNumber(h));
                Assert.Equal("&Disconnect", gui.Get<Button>("ConnectionBtn").Text);
                Assert.False(gui.Cameras.Enabled);
                Assert.True(gui.Get<TabControl>("properties_TC").Visible);
                Assert.True(gui.Get<Button>("AboutBtn").Enabled);

                gui.Click("ConnectionBtn");
                Assert.False(CameraApi.IsCameraValid(h));
                Assert.Equal("&Connect", gui.Get<Button>("ConnectionBtn").Text);
                Assert.True(gui.Cameras.Enabled);
                Assert.False(gui.Get<TabControl>("properties_TC").Visible);
                Assert.False(gui.Get<Button>("AboutBtn").Enabled);
                // Disconnecting shrinks the window back to 127 pixels high.
                Assert.Equal(127, gui.Form.Height);
            }
        }

        [Fact]
        public void GetRangesFillsFiveTabsFromTheCamera()
        {
            using (var gui = new Gui())
            {
                gui.Connect(0);
                CameraApi.SetProperty(gui.CameraHandle, P.LUCAM_PROP_GAIN, 3);
                gui.Click("GetRangesBtn");

                var tabs = gui.Get<TabControl>("properties_TC").TabPages.Cast<TabPage>();
                Assert.Equal(new[] { "Common Properties", "Video Properties", "Snapshot Properties", "General P.1", "General P.2" }, tabs.Select(t => t.Text));
                // The columns are Value, Min, Default and Max: gain is set to 3, with a range of
                // 0.5 to 16 and a default of 1, and its box can be edited.
                Assert.Equal(new[] { "3", "0.5", "1", "16" }, Row(gui, P.LUCAM_PROP_GAIN));
                Assert.True(gui.Current(P.LUCAM_PROP_GAIN).Enabled);
                // An unsupported property shows four dashes and a disabled box.
                Assert.Equal(new[] { "----", "----", "----", "----" }, Row(gui, P.LUCAM_PROP_IRIS));
                Assert.False(gui.Current(P.LUCAM_PROP_IRIS).Enabled);
                // Read-only max width shows 1280 in every column and cannot be edited.
                Assert.Equal(new[] { "1280", "1280", "1280", "1280" }, Row(gui, P.LUCAM_PROP_MAX_WIDTH));
                Assert.False(gui.Current(P.LUCAM_PROP_MAX_WIDTH).Enabled);
            }
        }

        static string[] Row(Gui gui, P property)
        {
            // Finds each label named property_column_LBL anywhere in the form; Single fails unless
            // exactly one label matches.
            return new[] { "Value", "Min", "Default", "Max" }
                .Select(column => gui.Form.Controls.Find(property + "_" + column + "_LBL", true).Single().Text).ToArray();
        }

        [Fact]
        public void UpdateWritesTheBoxesAndReportsARefusedValueOrText()
        {
            using (var gui = new Gui())
            {
                gui.Connect(0);
                gui.Current(P.LUCAM_PROP_EXPOSURE).Text = "ten";
                gui.Current(P.LUCAM_PROP_BRIGHTNESS).Text = "9";
                gui.Current(P.LUCAM_PROP_GAMMA).Text = "2";
                gui.Answer(() => gui.Click("UpdateBtn"));

                // Text that is not a number and a value the camera refuses each raise their own
                // message, and the update still goes on to gamma, which is written. The two
                // refused properties keep 10 and 1.
                Assert.Equal(new[] { "\"ten\" is not a number, cannot write LUCAM_PROP_EXPOSURE to camera",
                                     "Error #OutOfRange, Cannot write LUCAM_PROP_BRIGHTNESS to camera" }, gui.Dialogs);
                Assert.Equal(10, CameraApi.GetProperty(gui.CameraHandle, P.LUCAM_PROP_EXPOSURE));
                Assert.Equal(1, CameraApi.GetProperty(gui.CameraHandle, P.LUCAM_PROP_BRIGHTNESS));
                Assert.Equal(2, CameraApi.GetProperty(gui.CameraHandle, P.LUCAM_PROP_GAMMA));
                // The cursor is back to Default once the update ends.
                Assert.Equal(Cursors.Default, gui.Form.Cursor);
            }
        }

        [Fact]
        public void SaveReportWritesTheRowsAsCsv()
        {
            string report = Path.Combine(Path.GetTempPath(), "GetRangesReport.csv");
            File.Delete(report);
            using (var gui = new Gui())
            {
                gui.Connect(0);
                gui.Answer(() => gui.Click("ReportSaveBtn"), dialog => Gui.SaveAs(dialog, report));
            }
            string[] lines = File.ReadAllLines(report);
            File.Delete(report);
            // The header has a space after each comma, while the data rows have none.
            Assert.Equal("Property, Current, Min, Default, Max", lines[0]);
            // Each row gives name, current value, min, default and max.
            Assert.Equal("LUCAM_PROP_EXPOSURE,10,0.05,10,1000", lines[1]);
            Assert.Contains("LUCAM_PROP_IRIS,----,----,----,----", lines);
            // One header line plus 65 property rows: 12 + 13 + 13 + 13 + 14.
            Assert.Equal(1 + 12 + 13 + 13 + 13 + 14, lines.Length);
        }

        [Fact]
        public void AboutShowsTheConnectedCamera()
        {
            using (var gui = new Gui())
            {
                gui.Connect(1);
                gui.Click("AboutBtn");
                Form about = Application.OpenForms.Cast<Form>().Single(f => f is global::GetRanges.AboutForm);
                // Camera 2's id, 152, and serial, 10002, match its enumerated record.
                Assert.Equal("152", about.Controls["CameraIdValueLBL"].Text);
                Assert.Equal("10002", about.Controls["SerialNumberValueLBL"].Text);
            }
        }
    }
}
