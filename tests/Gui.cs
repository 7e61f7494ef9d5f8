using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Quabevel.USB;

namespace Tests
{
    /// <summary>
    /// Drives the GetRanges window as Program starts it: shown, active, its controls used by name.
    /// </summary>
    public sealed class Gui : IDisposable
    {
        public readonly global::GetRanges.GetRanges Form = new global::GetRanges.GetRanges();
        /// <summary>Texts of the modal dialogs that the last Answer closed</summary>
        public readonly List<string> Dialogs = new List<string>();

        public Gui()
        {
            StandIn.Reset();
            // The camera box lists the cameras when it gets the focus, and uses Form.ActiveForm to do so.
            // Only the first window of a process is active that early, so the focus starts on Connect.
            Form.ActiveControl = Get<Button>("ConnectionBtn");
            Form.Show();
            Form.Activate();
            Pump(() => System.Windows.Forms.Form.ActiveForm == Form);
        }

        public T Get<T>(string name) where T : Control
        {
            return (T)Form.Controls.Find(name, true).Single();
        }

        public void Click(string button)
        {
            Get<Button>(button).PerformClick();
            Pump(() => false, 100);
        }

        public ComboBox Cameras
        {
            get { return Get<ComboBox>("CameraSelectionCB"); }
        }

        /// <summary>Moves the focus to the camera box, which lists the cameras</summary>
        public string[] ListCameras()
        {
            Get<Button>("ConnectionBtn").Focus();
            Pump(() => false, 100);
            Cameras.Focus();
            Pump(() => Cameras.Focused);
            return Cameras.Items.Cast<string>().ToArray();
        }

        public void Connect(int entry)
        {
            ListCameras();
            Cameras.SelectedIndex = entry;
            Click("ConnectionBtn");
        }

        /// <summary>The open camera's handle, zero when none is</summary>
        public int CameraHandle
        {
            get { return (int)Form.GetType().GetField("hcam", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Form); }
        }

        /// <summary>Types a path into a file dialog and presses Save</summary>
        public static void SaveAs(Form dialog, string path)
        {
            var controls = Descendants(dialog).ToList();
            controls.OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
            controls.OfType<Button>().First(b => b.Text.Replace("&", "") == "Save").PerformClick();
        }

        static IEnumerable<Control> Descendants(Control parent)
        {
            return parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(Descendants(c)));
        }

        /// <summary>The Current text box of a property on the tab pages</summary>
        public TextBox Current(dll.LucamProperty property)
        {
            return (TextBox)Form.Controls.Find(property + "_Value_LBL", true)[0];
        }

        /// <summary>
        /// Runs an action; each modal dialog it opens is recorded in Dialogs and handed to answer, or closed.
        /// </summary>
        public void Answer(Action action, Action<Form> answer = null)
        {
            Dialogs.Clear();
            var timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                foreach (Form dialog in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible).ToList())
                {
                    FieldInfo message = dialog.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
                    Dialogs.Add(message != null ? (string)message.GetValue(dialog) : dialog.Text);
                    if (answer != null) answer(dialog); else dialog.Close();
                }
            };
            timer.Start();
            try { action(); }
            finally { timer.Dispose(); }
        }

        public static void Pump(Func<bool> until, int milliseconds = 5000)
        {
            var watch = Stopwatch.StartNew();
            do
            {
                Application.DoEvents();
                Thread.Sleep(10);
            } while (!until() && watch.ElapsedMilliseconds < milliseconds);
        }

        public void Dispose()
        {
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                form.Close();
            // lets the window manager take the focus away before the next window opens
            Pump(() => false, 300);
            StandIn.Reset();
        }
    }
}
