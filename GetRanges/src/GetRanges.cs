//====================================================================
//
// Module Name:
//		GetRanges.cs		
// Abstract:
//		Sample prgramm that find the connected camera and list 
//		their available parameters in a tab format controled by a tab control.
//	
//====================================================================

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Quabevel.USB;
using LucamProperty = Quabevel.USB.dll.LucamProperty;
using LucamPropertyFlag = Quabevel.USB.dll.LucamPropertyFlag;
using LucamVersion = Quabevel.USB.dll.LucamVersion;
using api = Quabevel.USB.CameraApi;

namespace GetRanges
{
    public partial class GetRanges : Form
    {
        // ************************** START ******************************
        //
        // Constructor
        // 
        // ***************************************************************
        public GetRanges()
        {
            // Builds the controls and wires their events. The starting enabled and visible state
            // and the five property tables are set later, in GetRanges_Load.
            InitializeComponent();
        }

        #region Supporting Functions

        // **********************************************************
        // void connectionBtn_Click(object sender, EventArgs e)
        // **********************************************************
        // DESCR: This function configure the camera.  Perform the tasks
        // 		required if the camera is connected or not, process is done
        // 		in the module
        //
		// INPUT: 
		//		sender : Generic object
		//		e : generic event
		//		
		// Uses a global variable : hcam
		//
        // ***************************************************************
        private void connectionBtn_Click(object sender, EventArgs e)
        {
            // The button caption holds the connection state: "&Connect" takes the open branch and
            // anything else takes the close branch. The test includes the ampersand, so the
            // caption set in InitializeComponent and in the close branch must match this literal
            // exactly, or every click would take the close branch.
            if (this.ConnectionBtn.Text == "&Connect")
            {
                try
                {
                    // The list is zero-based and the open call takes a one-based camera number,
                    // hence the + 1: the second entry (index 1) opens camera 2. With nothing
                    // selected SelectedIndex is -1, so 0 is passed. If the open throws, the catch
                    // below reports it as no camera selected.
                    hcam = api.CameraOpen(this.CameraSelectionCB.SelectedIndex + 1);
                    // The caption flips only after the open has returned, so the next click takes
                    // the close branch and releases this handle.
                    this.ConnectionBtn.Text = "&Disconnect";
                    this.GetRangesBtn.Enabled = true;
                    // About needs an open handle, so it is enabled here. Update and Save Report
                    // stay disabled until GetRangesBtn_Click has filled every tab.
                    this.AboutBtn.Enabled = true;
                    
                    // The list stays locked while a camera is open. Only the close branch unlocks
                    // it.
                    this.CameraSelectionCB.Enabled = false;

                    // Shows the tab control that GetRanges_Load hid. Its pages are built by the
                    // fill call below.
                    this.properties_TC.Visible = true;

                    // Height covers the tab control and the space above it. Its top is 92, both
                    // from the designer and after GetRangesBtn_Click moves it (12 + 45 + 35), and
                    // GetRanges_Load set its height to 405, so this gives 92 + 405 + 12 + 35 = 544
                    // at a width of 564.
                    this.Size = new System.Drawing.Size(564, this.properties_TC.Location.Y + this.properties_TC.Height + this.InterfaceGB.Location.Y + 35);

                    // Fills the tabs at once instead of waiting for a click on Get Ranges. The
                    // event argument is null, which that handler never reads. The call also
                    // rebuilds reportBuffer and sets the window width to 564.
                    GetRangesBtn_Click(this, null);
                }
                catch
                {
                    // Any exception thrown inside the try, whether by the open or by the fill
                    // call, ends up here with this same message.
                    MessageBox.Show("No Camera Selected", "Get Ranges", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                }
            }
            else
            {
                try
                {
                    // Close branch: the handle from the open branch is released before the window
                    // goes back to its unconnected layout.
                    api.CameraClose(hcam);
                    // Zero marks "not connected". GetRangesBtn_Click, UpdateBtn_Click,
                    // AboutBtn_Click and ReportSaveBtn_Click all test for it before touching the
                    // camera.
                    hcam = 0;
                    // These steps restore the state GetRanges_Load sets before any connection,
                    // leaving only Connect, the interface buttons and the list usable.
                    this.ConnectionBtn.Text = "&Connect";
                    this.GetRangesBtn.Enabled = false;
                    this.UpdateBtn.Enabled = false;
                    this.AboutBtn.Enabled = false;
                    this.ReportSaveBtn.Enabled = false;
                    this.InterfaceGB.Enabled = true;

                    this.CameraSelectionCB.Enabled = true;

                    // Hides the tabs but keeps their pages. The next fill disposes of them and
                    // builds new ones.
                    this.properties_TC.Visible = false;

                    // Collapses the window to a fixed 564 by 127. That keeps the connection group
                    // and the button row in view while the hidden tab control takes no space.
                    this.Size = new System.Drawing.Size(564, 127);
                }
                catch
                {
                    // Reached when the close call or any later step in the try throws. The steps
                    // after the one that threw are not run.
                    MessageBox.Show("Error while trying to close Camera", "Get Ranges", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                }
            }
        }

        // **********************************************
        /// <summary>
        /// Event to handle the USB2 / Gige selection
        /// </summary>
        // **********************************************
        private void interface_CheckedChanged(object sender, EventArgs e)
        {
            // Both radio buttons share this handler and sit in one group box, so a single switch
            // raises CheckedChanged on each of them. Each if reads the current Checked state, so
            // whichever call runs selects the interface of the button that is checked at that
            // moment.
            if (usb2RB.Checked)
            {
                // The interface choice goes to the library before any camera is listed. On success
                // only the list's shown text is cleared; its items are rebuilt the next time the
                // list gets focus, in CameraSelectionCB_Enter.
                if (dll.LucamSelectExternInterface(dll.LucamExternalInterface.LUCAM_EXTERN_INTERFACE_USB_2))
                {
                    // Setting Checked to the value it already has raises no event, so this line
                    // does not start the handler again when gigeRB is already clear.
                    gigeRB.Checked = false;
                    CameraSelectionCB.ResetText();
                }
                else
                {
                    // On failure the message is shown, and the return skips the GigE test below.
                    MessageBox.Show("ERROR: Cannot Change to USB 2.0 Interface.");
                    return;
                }
            }

            // Reached after a successful USB selection or when usb2RB is clear. The GigE selection
            // runs whenever gigeRB is checked at this point.
            if (gigeRB.Checked)
            {
                if (dll.LucamSelectExternInterface(dll.LucamExternalInterface.LUCAM_EXTERN_INTERFACE_GIGE))
                {
                    usb2RB.Checked = false;
                    CameraSelectionCB.ResetText();
                }
                else
                {
                    MessageBox.Show("ERROR: Cannot Change to GiGe 2.0 Interface.");
                    return;
                }
            }
        }

        /// <summary>
        /// The items are filled in CameraSelectionCB_Enter, which clears them first. An empty list
        /// here therefore means that enumeration found no camera. The list still drops down after
        /// the message.
        /// </summary>
        private void CameraSelectionCB_DropDown(object sender, EventArgs e)
        {
            // Count is never negative, so this test is simply the empty case.
            if (CameraSelectionCB.Items.Count <= 0)
            {
                MessageBox.Show("ERROR: No Cammera Connected", "Camera Connection", MessageBoxButtons.OK, MessageBoxIcon.Stop, MessageBoxDefaultButton.Button1);
            }
        }

        // **********************************************************
        // void GetRanges_Load(object sender, EventArgs e)
        // **********************************************************
        // DESCR: This function execute when the windows is loaded,
        //		it is different at load time vs construction time
        //		where the size of some components needs to be known.
        //
		// INPUT: 
		//		sender : Generic object
		//		e : generic event
		//		
        // ***************************************************************
        private void GetRanges_Load(object sender, EventArgs e)
        {
            // At start only Connect, the interface buttons and the list are usable. Every button
            // that needs a handle stays disabled until a camera opens and the tabs are filled.
            this.GetRangesBtn.Enabled = false;
            this.UpdateBtn.Enabled = false;
            this.AboutBtn.Enabled = false;
            this.ReportSaveBtn.Enabled = false;
            // Kept hidden until a camera is open, because its pages are built only by
            // GetRangesBtn_Click.
            this.properties_TC.Visible = false;
            // Each entry pairs a property code with its row label. Array order gives the row order
            // on the tab and the line order in the report, and the array length feeds the page
            // height computed below.
            this.CommonProperties = new CameraPropertiesRanges[]{
                        new CameraPropertiesRanges(LucamProperty.LUCAM_PROP_EXPOSURE,"Exposure"),
                        new CameraPropertiesRanges(LucamProperty.LUCAM_PROP_BRIGHTNESS,"Brightness"),
                        new CameraPropertiesRanges(LucamProperty.LUCAM_PROP_CONTRAST,"Contrast"),
                        new CameraPropertiesRanges(LucamProperty.LUCAM_PROP_GAMMA,"Gamma"),
                        new CameraPropertiesRanges(LucamProperty.LUCAM_PROP_HUE,"Hue"),
                        new CameraPropertiesRanges(LucamProperty.LUCAM_PROP_SATURATION,"Saturation"),
                        new CameraPropertiesRanges(LucamProperty.LUCAM_PROP_DIGITAL_GAIN,"Digital Gain"),
                        new CameraPropertiesRanges(LucamProperty.LUCAM_PROP_DIGITAL_RED_GAIN,"Digital Red Gain"),
                        new CameraPropertiesRanges(LucamProperty.LUCAM_PROP_DIGITAL_GREEN_GAIN,"Digital Green Gain"),
                        new CameraPropertiesRanges(LucamProperty.LUCAM_PROP_DIGITAL_BLUE_GAIN,"Digital Blue Gain"),
                        new CameraPropertiesRanges(LucamProperty.LUCAM_PROP_MAX_WIDTH,"Max Width"),
                        new CameraPropertiesRanges(LucamProperty.LUCAM_PROP_MAX_HEIGHT,"Max Height")
                        };

            // Video tab table with 13 entries. UpdateBtn_Click later finds each row's box by the
            // property code, not by the label.
            this.VideoProperties = new CameraPropertiesRanges[]{
                        new CameraPropertiesRanges(LucamProperty.LUCAM_PROP_GAIN,"Global Gain"),
                        new CameraPropertiesRanges(LucamProperty.LUCAM_PROP_RED_GAIN,"Red Gain"),
                        new CameraPropertiesRanges(LucamProperty.LUCAM_PROP_GREEN1_GAIN,"Green1 Gain"),
                        new CameraPropertiesRanges(LucamProperty.LUCAM_PROP_GREEN2_GAIN,"Green2 Gain"),
                        new CameraPropertiesRanges(LucamProperty.LUCAM_PROP_BLUE_GAIN,"Blue Gain"),
                        new CameraPropertiesRanges(LucamProperty.LUCAM_PROP_VIDEO_KNEE,"Video Knee"),
                        new CameraPropertiesRanges(LucamProperty.LUCAM_PROP_VIDEO_KNEE,"Knee1 Level"),
                        new CameraPropertiesRanges(LucamProperty.LUCAM_PROP_VIDEO_KNEE2,"Knee2 Level"),
                        new CameraPropertiesRanges(LucamProperty.LUCAM_PROP_VIDEO_TRIGGER,"Video Trigger"),
                        new CameraPropertiesRanges(LucamProperty.LUCAM_PROP_THRESHOLD,"Threshold"),
                        new CameraPropertiesRanges(LucamProperty.LUCAM_PROP_THRESHOLD_HIGH,"Threshold High"),
                        new CameraPropertiesRanges(LucamProperty.LUCAM_PROP_THRESHOLD_LOW,"Threshold Low"),
                        new CameraPropertiesRanges(LucamProperty.LUCAM_PROP_BLACK_LEVEL,"Black Level")
                        };

            // Snapshot tab table with 13 entries, laid out by the same rules as the tables above.
            this.StillProperties = new CameraPropertiesRanges[]{
                        new CameraPropertiesRanges(LucamProperty.LUCAM_PROP_SNAPSHOT_EXPOSURE,"Snapshot Exposure"),
                        new CameraPropertiesRanges(LucamProperty.LUCAM_PROP_SNAPSHOT_GAIN,"Snapshot Gain"),
                        new CameraPropertiesRanges(LucamProperty.LUCAM_PROP_SNAPSHOT_RED_GAIN,"Snapshot Red Gain"),
                        new CameraPropertiesRanges(LucamProperty.LUCAM_PROP_SNAPSHOT_GREEN1_GAIN,"Snapshot Green1 Gain"),
                        new CameraPropertiesRanges(LucamProperty.LUCAM_PROP_SNAPSHOT_GREEN2_GAIN,"Snapshot Green2 Gain"),
                        new CameraPropertiesRanges(LucamProperty.LUCAM_PROP_SNAPSHOT_BLUE_GAIN,"Snapshot Blue Gain"),
                        new CameraPropertiesRanges(LucamProperty.LUCAM_PROP_SNAPSHOT_DELAY,"Snapshot Delay"),
                        new CameraPropertiesRanges(LucamProperty.LUCAM_PROP_TRIGGER,"Trigger"),
                        new CameraPropertiesRanges(LucamProperty.LUCAM_PROP_STROBE_HI_DUR,"Strobe Duration"),
                        new CameraPropertiesRanges(LucamProperty.LUCAM_PROP_SHUTTER_TYPE,"Snapshot Clock Speed"),
                        new CameraPropertiesRanges(LucamProperty.LUCAM_PROP_SNAPSHOT_EXPOSURE0,"Snapshot Knee1 Exposure"),
                        new CameraPropertiesRanges(LucamProperty.LUCAM_PROP_SNAPSHOT_EXPOSURE1,"Snapshot Knee2 Exposure"),
                        new CameraPropertiesRanges(LucamProperty.LUCAM_PROP_SNAPSHOT_EXPOSURE2,"Snapshot Knee3 Exposure Gain")
                        };

            // Table for the General P.1 tab, with 13 entries.
            this.GeneralProperties = new CameraPropertiesRanges[]{
                        new CameraPropertiesRanges(LucamProperty.LUCAM_PROP_SHARPNESS,"Sharpness"),
                        new CameraPropertiesRanges(LucamProperty.LUCAM_PROP_IRIS,"Iris"),
                        new CameraPropertiesRanges(LucamProperty.LUCAM_PROP_FOCUS,"Focus"),
                        new CameraPropertiesRanges(LucamProperty.LUCAM_PROP_DEMOSAIC_METHOD,"Demosaicing"),
                        new CameraPropertiesRanges(LucamProperty.LUCAM_PROP_COLOR_CORRECTION_MATRIX,"Color Correction Matrix"),
                        new CameraPropertiesRanges(LucamProperty.LUCAM_PROP_COLOR_FORMAT,"Color Format"),
                        new CameraPropertiesRanges(LucamProperty.LUCAM_PROP_ABS_FOCUS,"ABS Focus"),
                        new CameraPropertiesRanges(LucamProperty.LUCAM_PROP_AE_TARGET,"Auto Exposure target"),
                        new CameraPropertiesRanges(LucamProperty.LUCAM_PROP_AE_MAX_EXP_TIME,"Auto Exposure Max"),
                        new CameraPropertiesRanges(LucamProperty.LUCAM_PROP_AE_MAX_GAIN_VALUE,"Auto Gain Max"),
                        new CameraPropertiesRanges(LucamProperty.LUCAM_PROP_TIME_STAMP,"Time Stamps"),
                        new CameraPropertiesRanges(LucamProperty.LUCAM_PROP_TEMPERATURE,"Temperature"),
                        new CameraPropertiesRanges(LucamProperty.LUCAM_PROP_TEMPERATURE2,"Temperature 2")
                        };

            // Table for the General P.2 tab. At 14 entries it is the longest table, so it alone
            // sets maxPageHeight.
            this.General2Properties = new CameraPropertiesRanges[]{
                        new CameraPropertiesRanges(LucamProperty.LUCAM_PROP_LIGHT_FREQUENCY,"Ligth Frequency"),
                        new CameraPropertiesRanges(LucamProperty.LUCAM_PROP_LUMINANCE,"Luminance"),
                        new CameraPropertiesRanges(LucamProperty.LUCAM_PROP_JPEG_QUALITY,"JPEG Quality"),
                        new CameraPropertiesRanges(LucamProperty.LUCAM_PROP_MEMORY_STORE,"Memory"),
                        new CameraPropertiesRanges(LucamProperty.LUCAM_PROP_FAN,"Fan"),
                        new CameraPropertiesRanges(LucamProperty.LUCAM_PROP_SYNC_MODE,"Sync mode"),
                        new CameraPropertiesRanges(LucamProperty.LUCAM_PROP_LSC_X,"LSC_X"),
                        new CameraPropertiesRanges(LucamProperty.LUCAM_PROP_LSC_Y,"LSC_Y"),
                        new CameraPropertiesRanges(LucamProperty.LUCAM_PROP_AUTO_IRIS_MAX,"Auto Iris Max"),
                        new CameraPropertiesRanges(LucamProperty.LUCAM_PROP_LENS_STABILISATION,"Lens Stabilisation"),
                        new CameraPropertiesRanges(LucamProperty.LUCAM_PROP_AUTO_SHARPNESS_GAIN_THRESHOLD_HIGH,"Auto Sharpness Gain Threshold High"),
                        new CameraPropertiesRanges(LucamProperty.LUCAM_PROP_AUTO_SHARPNESS_GAIN_THRESHOLD_LOW,"Auto Sharpness Gain Threshold Low"),
                        new CameraPropertiesRanges(LucamProperty.LUCAM_PROP_AUTO_SHARPNESS_HIGH,"Auto Sharpness High"),
                        new CameraPropertiesRanges(LucamProperty.LUCAM_PROP_AUTO_SHARPNESS_LOW,"Auto Sharpness Low")
                        };

            // Takes the largest table length. The five tables hold 12, 13, 13, 13 and 14 entries,
            // so the result is 14.
            maxPageHeight = CommonProperties.Length;
            if (maxPageHeight < VideoProperties.Length) maxPageHeight = VideoProperties.Length;
            if (maxPageHeight < StillProperties.Length) maxPageHeight = StillProperties.Length;
            if (maxPageHeight < GeneralProperties.Length) maxPageHeight = GeneralProperties.Length;
            if (maxPageHeight < General2Properties.Length) maxPageHeight = General2Properties.Length;
            // One 25-pixel row per property plus one header row, the same step as _H in
            // fillRanges, then 30 more: (14 + 1) * 25 + 30 = 405.
            maxPageHeight = (maxPageHeight + 1) * 25 + 30;

            // The width starts at the group box's 535. fillRanges sets it again from its column
            // layout, which also comes to 535.
            this.properties_TC.Size = new Size(InterfaceGB.Width, maxPageHeight);
            this.Padding = new Padding(0);

            //make the tab pages
            this.MytabPages = new CameraPropertyPages[]{
                new CameraPropertyPages("Common Properties",CommonProperties),
                new CameraPropertyPages("Video Properties",VideoProperties),
                new CameraPropertyPages("Snapshot Properties",StillProperties),
                new CameraPropertyPages("General P.1",GeneralProperties),
                new CameraPropertyPages("General P.2",General2Properties)
            };
        }

        #endregion

        #region Camera Functions

        /// <summary>
        /// Get the property limit from the camera
        /// </summary>
        /// <param name="camera">camera Handle</param>
        /// <param name="propUP">Propery code</param>
        /// <param name="value">return value of the property</param>
        /// <param name="valueMin">return value the property minimal value</param>
        /// <param name="valueMax">return value the property maximal value</param>
        /// <param name="valueDefault">return value the property defautl value</param>
        /// <param name="temp">The string buffer used to report in the report dialog.</param>
        /// <returns>true if the property value could be written to the camera.</returns>
        private bool GetProperty(int camera, LucamProperty propUP, out float value, out float valueMin, out float valueMax, out float valueDefault, out string temp)
        {
            // Tests whether a property can be written by nudging it. It reads the current value,
            // tries writing it 0.5 higher and then 0.5 lower, and writes the reading back after
            // each trial the library accepts. For a reading of 10 the trials are 10.5 and 9.5, and
            // either one succeeding makes the result true.
            bool prop_status = false;
            // The locals start at 0, so the report text built at the end shows 0 for any value the
            // calls did not fill, including all of them after a failed read.
            float pf = 0, p1 = 0, p2 = 0, p3 = 0;
            LucamPropertyFlag pfg = 0;

            // C# requires every out parameter to be assigned on every path, including the failed
            // read, so all four are cleared first.
            value = 0;
            valueDefault = 0;
            valueMax = 0;
            valueMin = 0;

            // The flags read here are passed to each trial write, so every trial uses the flags
            // the property already had.
            if (dll.LucamGetProperty(hcam, propUP, out pf, out pfg))
            {
                // A rejected trial leaves prop_status unchanged. A property that accepts neither
                // 10.5 nor 9.5, for a reading of 10, therefore returns false.
                if (dll.LucamSetProperty(camera, propUP, (float)(pf + 0.5), pfg))
                {
                    prop_status = true;
                    // Writes the reading back right after an accepted trial. The result of this
                    // write-back is not checked.
                    dll.LucamSetProperty(camera, propUP, pf, pfg);
                }
                // The lower trial runs even when the higher one has already succeeded.
                if (dll.LucamSetProperty(camera, propUP, (float)(pf - 0.5), pfg))
                {
			        prop_status = true;
			        dll.LucamSetProperty(camera, propUP, pf, pfg);
                }

                // value is the reading taken before the trials, not a value read back afterwards.
                value = pf;
                // The range call reuses pfg for its flags output. If the call fails, min, max and
                // default are set to 0 in the else branch.
                if (dll.LucamPropertyRange(camera, propUP, out p1, out p2, out p3, out pfg))
                {
                    valueDefault = p3;
                    valueMax = p2;
                    valueMin = p1;
                }
                else
                {
                    valueDefault = 0;
                    valueMax = 0;
                    valueMin = 0;
                }
            }
            else
            {
                pf = 0;
                value = 0;
            }

            // The report line gives the value, then Min, Max and Default, which differs from the
            // table's column order of Min, Default, Max. A reading of 10 with a range of 0 to 100
            // and a default of 50 gives "<code>: 10\tMin: 0\tMax: 100\tDefault: 50", where the
            // code part is the enum member's name.
            temp = propUP.ToString() + ": " + pf.ToString() + "\tMin: " + p1.ToString() + "\tMax: " + p2.ToString() + "\tDefault: " + p3.ToString();
            // True means at least one trial write was accepted. A failed range call does not
            // change it.
            return prop_status;
        }

        /// <summary>
        /// Write a property value to the camera
        /// without verification.
        /// </summary>
        /// <param name="camera">Camera Handle.</param>
        /// <param name="propUP">Camera property</param>
        /// <param name="tempTb">Textbox used to get the value</param>
        private void SetProperty(int camera, LucamProperty propUP, ref TextBox tempTb)
        {
            // Parses the box text and writes it with the flags at 0. A handle of 0 or less only
            // shows a message. Empty or non-numeric text fails the parse and is reported, not
            // written.
            float valeur = 0;
            LucamPropertyFlag flags = 0;

            if (camera > 0)
            {
                // Disabled boxes, the ones fillRanges found unreadable or whose write-back threw,
                // are skipped with no message.
                if (tempTb.Enabled)
                {
                    // Text that is not a number in the current culture is reported and not written.
                    if (!float.TryParse(tempTb.Text, out valeur))
                    {
                        MessageBox.Show("\"" + tempTb.Text + "\" is not a number, cannot write the " + propUP.ToString() + " property");
                        return;
                    }
                    // The flags are 0 here, so no flag from an earlier read goes with this write.
                    if (!dll.LucamSetProperty(camera, propUP, valeur, flags))
                    {
                        MessageBox.Show("Cannot Write the " + propUP.ToString() + " property");
                    }
                }
            }
            else
            {
                MessageBox.Show("The camera handle is not valid.");
            }
        }

        #endregion

        #region Windows Forms

        // *********************************************************************************
        // void fillRanges(ref CameraPropertiesRanges[] table, TabPage page)
        // *********************************************************************************
        // DESCR: This function receive a property table reference and a page reference,
        // 		The current value and range of each property are read from the camera,
        // 		then the position and automatic size of teh child objects are calculated and
        // 		initialised in the component.
        //
		// INPUT: 
		//		table : The program's table
		//		page  : The tab control TabPage reference that will be used to display then
		//				controles.
		//		
		// Uses Variables : hcam
		//
        // *********************************************************************************
        private void fillRanges(ref CameraPropertiesRanges[] table, TabPage page)
        {
            //for the positions
            Point pName, pCurrent, valeurMin, valeurDefault, valeurMax;
            
            //for the obejct size
            int valueWidth = 75, _H = 25, nameWidth = 200;

            //to store temporally the return values.
            bool prop_get_b = false, prop_range = false;
            LucamPropertyFlag pfg = 0;
            
            // The columns sit side by side with a 5-pixel gap (pName.X). The name column is at x 5
            // and 200 wide, Current at 5 + 200 + 5 = 210, Min at 210 + 75 + 5 = 290, Default at
            // 370 and Max at 450. The tab width set below is then 450 + 75 + 10 = 535.
            pName = new Point(5, 5);
            pCurrent = new Point(pName.X + nameWidth + pName.X, 5);
            valeurMin = new Point(pCurrent.X + valueWidth + pName.X, 5);
            valeurDefault = new Point(valeurMin.X + valueWidth + pName.X, 5);
            valeurMax = new Point(valeurDefault.X + valueWidth + pName.X, 5);

            //Set the property width to fit the object size.
            properties_TC.Width = valeurMax.X + valueWidth + pName.X * 2;

            // Make the columns titles
            Label temp = new Label();
            // The header row sits at y 5, with one label per column at the same x and width as the
            // boxes beneath it. Each header label's Name is its own text.
            temp.Width = nameWidth;
            temp.Text = "Property";
            temp.Name = temp.Text;
            temp.Location = pName;
            temp.TextAlign = ContentAlignment.MiddleCenter;
            // The bold underlined font is built from the label's current font, so it keeps that
            // font's family and size.
            temp.Font = new Font(temp.Font, FontStyle.Bold | FontStyle.Underline);
            page.Controls.Add(temp);
            temp.Visible = true;

            temp = new Label();
            temp.Width = valueWidth;
            temp.Text = "Current";
            temp.Name = temp.Text;
            temp.Location = pCurrent;
            temp.TextAlign = ContentAlignment.MiddleCenter;
            temp.Font = new Font(temp.Font, FontStyle.Bold | FontStyle.Underline);
            page.Controls.Add(temp);
            temp.Visible = true;

            temp = new Label();
            temp.Width = valueWidth;
            temp.Text = "Min";
            temp.Name = temp.Text;
            temp.Location = valeurMin;
            temp.TextAlign = ContentAlignment.MiddleCenter;
            temp.Font = new Font(temp.Font, FontStyle.Bold | FontStyle.Underline);
            page.Controls.Add(temp);
            temp.Visible = true;

            temp = new Label();
            temp.Width = valueWidth;
            temp.Text = "Default";
            temp.Name = temp.Text;
            temp.Location = valeurDefault;
            temp.TextAlign = ContentAlignment.MiddleCenter;
            temp.Font = new Font(temp.Font, FontStyle.Bold | FontStyle.Underline);
            page.Controls.Add(temp);
            temp.Visible = true;

            temp = new Label();
            temp.Width = valueWidth;
            temp.Text = "Max";
            temp.Name = temp.Text;
            temp.Location = valeurMax;
            temp.TextAlign = ContentAlignment.MiddleCenter;
            temp.Font = new Font(temp.Font, FontStyle.Bold | FontStyle.Underline);
            page.Controls.Add(temp);
            temp.Visible = true;

            // One row per table entry. Row i sits at y = i * 25 + 30, just under the header, so
            // row 0 is at 30 and row 13 at 355.
            for (int i = 0; i < table.Length; i++)
            {
                // The out arguments write straight into the fields of table[i], so the table
                // itself holds the value, min, max and default that the boxes below display. The
                // two boolean results decide which boxes show "----".
                prop_get_b = dll.LucamGetProperty(hcam, table[i].Property, out table[i].Value, out pfg);
                // When the range call fails, the Min, Default and Max boxes show "----" instead of
                // whatever their fields hold.
                prop_range = dll.LucamPropertyRange(hcam, table[i].Property, out table[i].MinMax.Min,
                                                out table[i].MinMax.Max, out table[i].DefaultValue, out pfg);

                temp = new Label();
                temp.Width = nameWidth;
                temp.Text = table[i].Name;
                // Control names come from the property code alone, with a suffix per column.
                // UpdateBtn_Click looks up the Current box by the "_Value_LBL" suffix built below,
                // so that suffix must stay in step with the name used there, even though these
                // controls are text boxes.
                temp.Name = table[i].Property.ToString() + "_Name_LBL";
                // Uses the same y formula as every box in this row, so the label lines up with
                // them.
                temp.Location = new Point(pName.X, i * _H + (pName.Y + _H));
                page.Controls.Add(temp);
                temp.Visible = true;
                // Each report row begins with the property code's name, not the display label. One
                // comma-separated field per box follows, in column order.
                reportBuffer += table[i].Property.ToString() + ",";

                // The Current box is the only box in a row left enabled and in the tab order, and
                // UpdateBtn_Click writes from it.
                TextBox tff = new TextBox();
                tff.Width = valueWidth;
                // ToString uses the current culture, which is the culture float.TryParse in
                // UpdateBtn_Click reads with, so an untouched value passes that parse.
                tff.Text = table[i].Value.ToString();
                tff.Name = table[i].Property.ToString() + "_Value_LBL";
                tff.Location = new Point(pCurrent.X, i * _H + (pCurrent.Y + _H));
                page.Controls.Add(tff);
                // A failed read shows "----" and disables the box, so UpdateBtn_Click will not write
                // it. The same "----" text goes into the report.
                if (!prop_get_b)
                {
                    tff.Enabled = false;
                    tff.TabStop = false;
                    tff.Text = "----";
                }
                try
                {
                    // Writes back the value just read. A property that throws on this write gets a
                    // disabled Current box, and UpdateBtn_Click skips disabled boxes. This write is
                    // what separates editable rows from read-only ones on the page.
                    api.SetProperty(hcam, table[i].Property, table[i].Value);
                }
                catch
                {
                    // Only Enabled is cleared here. TabStop stays on unless the read has also
                    // failed.
                    tff.Enabled = false;
                }
                // This appends the text left after the checks above, so an unreadable property
                // shows "----" in its Current field of the report.
                reportBuffer += tff.Text + ",";

                // The Min box is for display only: always disabled and out of the tab order, like
                // the Default and Max boxes.
                tff = new TextBox();
                tff.Width = valueWidth;
                tff.Text = table[i].MinMax.Min.ToString();
                tff.Name = table[i].Property.ToString() + "_Min_LBL";
                tff.Location = new Point(valeurMin.X, i * _H + (valeurMin.Y + _H));
                page.Controls.Add(tff);
                tff.TabStop = false;
                tff.Enabled = false;
                // A failed range call blanks all three range boxes the same way, and the report
                // gets "----" for each.
                if (!prop_range)
                {
                    tff.Text = "----";
                }
                reportBuffer += tff.Text + ",";

                // The Default box sits between Min and Max, matching both the header row and the
                // report's column order.
                tff = new TextBox();
                tff.Width = valueWidth ;
                tff.Text = table[i].DefaultValue.ToString();
                tff.Name = table[i].Property.ToString() + "_Default_LBL";
                tff.Location = new Point(valeurDefault.X, i * _H + (valeurDefault.Y + _H));
                page.Controls.Add(tff);
                tff.TabStop = false;
                tff.Enabled = false;
                if (!prop_range)
                {
                    tff.Text = "----";
                }
                reportBuffer += tff.Text + ",";

                tff = new TextBox();
                tff.Width = valueWidth ;
                tff.Text = table[i].MinMax.Max.ToString();
                tff.Name = table[i].Property.ToString() + "_Max_LBL";
                tff.Location = new Point(valeurMax.X, i * _H + (valeurMax.Y + _H));
                page.Controls.Add(tff);
                tff.TabStop = false; 
                tff.Enabled = false;
                if (!prop_range)
                {
                    tff.Text = "----";
                }
                // The newline closes this property's report row. A value of 10 with min 0, default
                // 50 and max 100 gives "<code>,10,0,50,100" followed by "\n".
                reportBuffer += tff.Text + "\n";
            }
        }

        // **********************************************************
        // void GetRangesBtn_Click(object sender, EventArgs e)
        // **********************************************************
        // DESCR: Get the camera ranges on the differents TAB controles
		// INPUT: 
		//		sender : Generic object
		//		e : generic event
		//
		// Uses a global variable : hcam, MytabPages, reportBuffer
		//
        // ***************************************************************
        private void GetRangesBtn_Click(object sender, EventArgs e)
        {
            // The buffer is reset before the handle test, so each click starts a new report with
            // only the header row. fillRanges then appends one row per property on every tab.
            reportBuffer = "Property, Current, Min, Default, Max\n";
            // hcam is 0 both before the first open and after a close, so there would be no handle
            // to read from.
            if (hcam == 0)
            {
                MessageBox.Show("The Camera handle is not valid.  Did you connect to the camera?");
                return;
            }
            // The wait cursor goes on the active form for the whole fill and is put back at the
            // end.
            Form.ActiveForm.Cursor = Cursors.WaitCursor;
            // Removes and disposes the pages from the last run, so repeated clicks do not add a
            // second set of tabs nor keep the old controls' handles.
            for (int p = this.properties_TC.TabPages.Count - 1; p >= 0; p--)
                this.properties_TC.TabPages[p].Dispose();
            this.properties_TC.TabPages.Clear();
            // Resets the width and places the tabs 35 pixels below the group box, at x 12 and y 12
            // + 45 + 35 = 92.
            this.properties_TC.Width = this.InterfaceGB.Width;
            this.properties_TC.Location = new Point(InterfaceGB.Location.X, InterfaceGB.Location.Y + InterfaceGB.Height +35);
            // One tab per MytabPages entry, in array order. Each page is added to the tab control
            // before fillRanges puts its rows on it.
            foreach (CameraPropertyPages temp in MytabPages)
            {
                TabPage page = new TabPage(temp.Name);
                this.properties_TC.TabPages.Add(page);
                // A ref argument needs an assignable variable, so the page's table goes through
                // this local first.
                CameraPropertiesRanges[] Itable = temp.Arrays;
                fillRanges(ref Itable, page);
            }
            // The window width comes from the tab width fillRanges set: 535 + 12 * 2 + 5 = 564.
            this.Width = this.properties_TC.Width + (this.properties_TC.Location.X * 2) + 5;
            // Update and Save Report are enabled only after every tab has been filled, so the
            // report buffer holds all rows by the time it can be saved.
            UpdateBtn.Enabled = true;
            ReportSaveBtn.Enabled = true;
            Form.ActiveForm.Cursor = Cursors.Default;
        }

        // **********************************************************
        // void UpdateBtn_Click(object sender, EventArgs e)
        // **********************************************************
        // DESCR: Write the values defined in the different fields
        // 		to the camera properties.
        //
		// INPUT: 
		//		sender : Generic object
		//		e : generic event
		//		
        // ***************************************************************
        private void UpdateBtn_Click(object sender, EventArgs e)
        {
            // pfg stays 0, so every write below goes with no flags set.
            float valeur = 0;
            string ObjName = "";
            Control[] tabListe;
            TextBox temp;
            LucamPropertyFlag pfg= 0;
            if (hcam == 0)
            {
                MessageBox.Show("The Camera handle is not valid.  Did you connect to the camera?");
                return;
            }
            Form.ActiveForm.Cursor = Cursors.WaitCursor;
            // Walks the same tables that built the tabs and visits each property's Current box by
            // name.
            foreach (CameraPropertyPages tab_temp in MytabPages)
            {
                foreach (CameraPropertiesRanges table_temp in tab_temp.Arrays)
                {
                    ObjName = table_temp.Property.ToString() + "_Value_LBL";
                    // Searches this form and all nested controls, tab pages included, for the name
                    // fillRanges gave the Current box. The first match found is used.
                    tabListe = this.Controls.Find(ObjName, true);
                    // The cast holds because fillRanges gives this suffix only to the Current text
                    // box.
                    temp = (TextBox)tabListe[0];

                    // Disabled boxes belong to properties fillRanges could not read or whose
                    // write-back threw. They are left untouched.
                    if (temp.Enabled)
                    {
                        // The text must parse as a float in the current culture. A box that does
                        // not is named in a message and skipped; the other boxes are still written.
                        if (!float.TryParse(temp.Text, out valeur))
                        {
                            MessageBox.Show("\"" + temp.Text + "\" is not a number, cannot write " + table_temp.Property.ToString() + " to camera");
                            continue;
                        }
                        // A rejected write shows the library's last error number and leaves the
                        // box text as typed.
                        if (!dll.LucamSetProperty(hcam, table_temp.Property, valeur, pfg))
                        {
                             MessageBox.Show("Error #" + api.LastError() + ", Cannot write " + table_temp.Property.ToString() + " to camera");
                        }
                        else
                        {
                            // After an accepted write the box is refreshed with the value read
                            // back from the camera, which may differ from the typed text.
                            valeur = api.GetProperty(hcam, table_temp.Property);
                            temp.Text = valeur.ToString();
                        }
                    }
                }
            }           
            // Restored after every tab has been processed, including when some writes failed or
            // were skipped.
            Form.ActiveForm.Cursor = Cursors.Default;
        }

        // **********************************************************
        // void AboutBtn_Click(object sender, EventArgs e)
        // **********************************************************
        // DESCR: Show the About form in the windows.
		// INPUT: 
		//		sender : Generic object
		//		e : generic event
		//
		// Uses a global variable : hcam
		//
        // ***************************************************************
        private void AboutBtn_Click(object sender, EventArgs e)
        {
            // The same handle test as the other buttons. Without an open camera no About form is
            // created.
            if (hcam == 0)
            {
                MessageBox.Show("The camera don't seems to be connected and cannot open the About Form");
                return;
            }
            // Each click creates a new form and shows it without blocking this one. The form gets
            // the open handle through its cameraHandle member.
            AboutForm temp = new AboutForm();
            temp.cameraHandle = hcam;
            temp.Show();
        }

        // **********************************************************
        // void ReportSaveBtn_Click(object sender, EventArgs e)
        // **********************************************************
        // DESCR: Generate a report of the found values.
		// INPUT: 
		//		sender : Generic object
		//		e : generic event
		//
		// Uses a global variable : hcam, reportBuffer
		//
        // ***************************************************************
        private void ReportSaveBtn_Click(object sender, EventArgs e)
        {
            // Without an open handle, saving stops here with a message and the buffer is not
            // written.
            if (hcam == 0)
            {
                MessageBox.Show("The camera don't seems to be connected and cannot open the About Form");
                return;
            }
            // Offers ReportLog.csv in the user's Documents folder as the starting choice.
            SaveFileDialog saveCSV = new SaveFileDialog();
            saveCSV.FileName = "ReportLog.csv";
            saveCSV.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
            saveCSV.SupportMultiDottedExtensions = true;
            // The filter has two entries. FilterIndex keeps its default of 1, so All Files is
            // selected at first.
            saveCSV.Filter = "All Files (*.*)|*.*|" + "CSV Files (*.csv)|*.csv";
            saveCSV.AddExtension = true;
            // Only OK writes anything. Cancelling leaves any existing file as it was.
            if (saveCSV.ShowDialog() == DialogResult.OK)
            {
                // OpenFile creates the chosen file, replacing any earlier content.
                System.IO.Stream fileReport = saveCSV.OpenFile();
                System.IO.StreamWriter file = new System.IO.StreamWriter(fileReport);
                // Writes the buffer as the last fill built it: the header line, then one
                // comma-separated row per property, each ended by "\n".
                file.Write(reportBuffer);
                // Closing the writer flushes it and also closes the stream from OpenFile.
                file.Close();
            }
        }

        /// <summary>
        /// Rebuilds the camera list each time the list gets focus, so it reflects the cameras
        /// present at that moment.
        /// </summary>
        private void CameraSelectionCB_Enter(object sender, EventArgs e)
        {
            int numCam = 0;

            // Cleared first, so a count of zero leaves an empty list, which
            // CameraSelectionCB_DropDown then reports.
            CameraSelectionCB.Items.Clear();

            Form.ActiveForm.Cursor = Cursors.WaitCursor;
            
            // The loop below runs this many times over the descriptions returned by GetCameras.
            numCam = dll.LucamNumCameras(); 

            if (numCam > 0)
            {
                string CName;
                // One description per camera, each carrying the CameraId and SerialNumber used to
                // build that camera's entry.
                LucamVersion[] dumArray = api.GetCameras();

                this.CameraSelectionCB.Items.Clear();
                
                // Item i describes camera i + 1, the number connectionBtn_Click opens from that
                // list position.
                for (int i = 0; i < numCam; i++)
                {
                    // Maps CameraId to a series label and appends the serial number as text.
                    // Stacked case labels let several ids share one label, so 145 and 149 give the
                    // same text. Entries with the same label differ only by the serial number.
                    switch (dumArray[i].CameraId)
                    {
                        #region Switch

                        #region LU050_SERIES
                        // **** LU050 SERIES ****
                        case 145:
                        case 149:
                            CName = "LU050 Series --> S/N: " + Convert.ToString(dumArray[i].SerialNumber);
                            break;
                        #endregion 

                        #region LU056_SERIES
                        // **** LU056 SERIES ****
                        case 144:
                        case 147:
                            CName = "LU056 Series --> S/N: " + Convert.ToString(dumArray[i].SerialNumber);
                            break;
                        #endregion 

                        #region LU070_SERIES
                        // **** LU070 SERIES ****
                        case 108:
                        case 124:
                        case 140:
                            CName = "LU070 Series --> S/N: " + Convert.ToString(dumArray[i].SerialNumber);
                            break;
                        #endregion   

                        #region LU080_SERIES
                        // **** LU080 SERIES ****
                        case 133:
                            CName = "LU080 Series --> S/N: " + Convert.ToString(dumArray[i].SerialNumber);
                            break;
                        #endregion 

                        #region LU100_SERIES
                        // **** LU100 SERIES ****
                        case 18:
                        case 82:
                        case 146:
                        case 157:
                            CName = "LU100 Sereis --> S/N: " + Convert.ToString(dumArray[i].SerialNumber);
                            break;
                        #endregion

                        #region LU110_SERIES
                        // **** LU110 SERIES ****
                        case 148:
                            CName = "LU110 Series --> S/N: " + Convert.ToString(dumArray[i].SerialNumber);
                            break;
                        #endregion

                        #region LU120_SERIES
                        // **** LU120 SERIES ****
                        case 150:
                            CName = "LU120 Series --> S/N: " + Convert.ToString(dumArray[i].SerialNumber);
                            break;
                        #endregion 
                                                
                        #region LU130_SERIES
                        // **** LU130 SERIES ****
                        case 122:
                        case 154:
                            CName = "LU130 Series --> S/N: " + Convert.ToString(dumArray[i].SerialNumber);
                            break;
                        #endregion

                        #region LU150_SERIES
                        // **** LU150 SERIES ****
                        case 152:
                            CName = "LU150 Series --> S/N: " + Convert.ToString(dumArray[i].SerialNumber);
                            break;
                        #endregion

                        #region  LU160_SERIES
                        // **** LU160 SERIES ****
                        case 138:
                            CName = "LU160 Series --> S/N: " + Convert.ToString(dumArray[i].SerialNumber);
                            break;
                        #endregion

                        #region LU170_SERIES
                        // **** LU170 SERIES ****
                        case 78:
                        case 94:
                        case 110:
                        case 153:
                        case 158:
                            CName = "LU170 Series --> S/N: " + Convert.ToString(dumArray[i].SerialNumber);
                            break;
                        #endregion  
                        
                        #region LU176_SERIES
                        // **** LU176 SERIES ****
                        case 98:
                        case 114:
                        case 130:
                            CName = "LU176 Series --> S/N: " + Convert.ToString(dumArray[i].SerialNumber);
                            break;
                        #endregion

                        #region LU200_SERIES
                        // **** LU200 SERIES ****
                        case 23:
                        case 151:
                        case 156:
                            CName = "LU200 Series --> S/N: " + Convert.ToString(dumArray[i].SerialNumber);
                            break;
                        #endregion
                        
                        #region LU270_SERIES  
                        // **** LU270 SERIES ****
                        case 141:
                            CName = "LU270 Series --> S/N: " + Convert.ToString(dumArray[i].SerialNumber);
                            break;
                        #endregion

                        #region LU300_SERIES
                        // **** LU300 SERIES ****
                        case 135:
                            CName = "LU300 Series --> S/N: " + Convert.ToString(dumArray[i].SerialNumber);
                            break;
                        #endregion

                        #region LU330_SERIES  
                        // **** LU330 SERIES ****
                        case 155:
                            CName = "LU330 Series --> S/N: " + Convert.ToString(dumArray[i].SerialNumber);
                            break;
                        #endregion

                        #region LU370_SERIES  
                        // **** LU370 SERIES ****
                        case 91:
                        case 123:
                        case 139:
                            CName = "LU370 Series --> S/N: " + Convert.ToString(dumArray[i].SerialNumber);
                            break;
                        #endregion

                        #region LU500_SERIES 
                        // **** LU500 SERIES ****
                        case 129:
                            CName = "LU500 Series --> S/N: " + Convert.ToString(dumArray[i].SerialNumber);
                            break;
                        #endregion

                        #region LU620_SERIES 
                        // **** LU620 SERIES ****
                        case 134:
                            CName = "LU620 Series --> S/N: " + Convert.ToString(dumArray[i].SerialNumber);
                            break;
                        #endregion 

                        #region LW015_SERIES 
                        // **** LW015 SERIES ****
                        case 393:
                            CName = "Lw015 Series --> S/N: " + Convert.ToString(dumArray[i].SerialNumber);
                            break;
                        #endregion
                        
                        #region LW070_SERIES  
                        // **** LW070 SERIES ****
                        case 396:
                            CName = "Lw070 Series --> S/N: " + Convert.ToString(dumArray[i].SerialNumber);
                            break;
                        #endregion 
                        
                        #region LW080_SERIES  
                        // **** LW080 SERIES ****
                        case 388:
                            CName = "Lw080 Series --> S/N: " + Convert.ToString(dumArray[i].SerialNumber);
                            break;
                        #endregion 

                        #region LW120_SERIES 
                        // **** LW120 SERIES ****
                        case 406:
                            CName = "Lw120 Series --> S/N: " + Convert.ToString(dumArray[i].SerialNumber);
                            break;
                        #endregion 

                        #region LW130_SERIES 
                        // **** LW130 SERIES ****
                        case 282:
                        case 410:
                            CName = "Lw130 Series --> S/N: " + Convert.ToString(dumArray[i].SerialNumber);
                            break;
                        #endregion 

                        #region LW160_SERIES  
                        // **** LW160 SERIES ****
                        case 266:
                        case 394:
                            CName = "Lw160 Series --> S/N: " + Convert.ToString(dumArray[i].SerialNumber);
                            break;
                        #endregion

                        #region LW170_SERIES  
                        // **** LW170 SERIES ****
                        case 414:
                            CName = "Lw170 Series --> S/N: " + Convert.ToString(dumArray[i].SerialNumber);
                            break;
                        #endregion 

                        #region LW175_SERIES  
                        // **** LW175 SERIES ****
                        case 350:
                            CName = "Lw175 Series --> S/N: " + Convert.ToString(dumArray[i].SerialNumber);
                            break;
                        #endregion 

                        #region LW230_SERIES 
                        // **** LW230 SERIES ****
                        case 272:
                        case 384:
                        case 448:
                            CName = "Lw230 Series --> S/N: " + Convert.ToString(dumArray[i].SerialNumber);
                            break;
                        #endregion

                        #region LW250_SERIES
                        // **** LW250 SERIES ****
                        case 454:
                            CName = "Lw250 Series --> S/N: " + Convert.ToString(dumArray[i].SerialNumber);
                            break;
                        #endregion

                        #region LW290_SERIES  
                        // **** LW290 SERIES ****
                        case 365:
                        case 461:
                            CName = "Lw290 Series --> S/N: " + Convert.ToString(dumArray[i].SerialNumber);
                            break;
                        #endregion 

                        #region LW330_SERIES 
                        // **** LW330 SERIES ****
                        case 411:
                            CName = "Lw330 Series --> S/N: " + Convert.ToString(dumArray[i].SerialNumber);
                            break;
                        #endregion

                        #region LW450_SERIES  
                        // **** LW450 SERIES ****
                        case 455:
                            CName = "Lw450 Series --> S/N: " + Convert.ToString(dumArray[i].SerialNumber);
                            break;
                        #endregion 

                        #region LW530_SERIES  
                        // **** LW530 SERIES ****
                        case 462:
                            CName = "Lw530 Series --> S/N: " + Convert.ToString(dumArray[i].SerialNumber);
                            break;
                        #endregion 

                        #region LW570_SERIES  
                        // **** LW570 SERIES ****
                        case 277:
                        case 453:
                            CName = "Lw570 Series --> S/N: " + Convert.ToString(dumArray[i].SerialNumber);
                            break;
                        #endregion

                        #region LW620_SERIES  
                        // **** LW620 SERIES ****
                        case 390:
                            CName = "Lw620 Series --> S/N: " + Convert.ToString(dumArray[i].SerialNumber);
                            break;
                        #endregion 

                        #region LW11050_SERIES  
                        // **** LW11050 SERIES ****
                        case 456:
                        case 458:
                            CName = "Lw11050 Series --> S/N: " + Convert.ToString(dumArray[i].SerialNumber);
                            break;
                        #endregion 

                        #region LW16050_SERIES 
                        // **** LW16050 SERIES ****
                        case 457:
                            CName = "Lw16050 Series --> S/N: " + Convert.ToString(dumArray[i].SerialNumber);
                            break;
                        #endregion 

                        #region INFINITY1_SERIES  
                        // **** INFINITY1_SERIES ****
                        case 30:
                        case 49:
                        case 161:
                        case 177:
                        case 225:
                        case 422:
                        case 428:
                        case 485:
                            CName = "INFINITY1 Series --> S/N: " + Convert.ToString(dumArray[i].SerialNumber);
                            break;
                        #endregion 

                        #region INFINITY2_SERIES 
                        // **** INFINITY2_SERIES ****
                        case 162:
                        case 178:
                        case 306:
                        case 324:
                        case 345:
                        case 423:
                        case 434:
                        case 439:
                            CName = "INFINITY2 Series --> S/N: " + Convert.ToString(dumArray[i].SerialNumber);
                            break;
                        #endregion 

                        #region INFINITY3_SERIES  
                        // **** INFINITY3_SERIES ****
                        case 27:
                        case 51:
                        case 163:
                        case 179:
                        case 227:
                        case 309:
                        case 346:
                        case 431:
                        case 437:
                            CName = "INFINITY3 Series --> S/N: " + Convert.ToString(dumArray[i].SerialNumber);
                            break;
                        #endregion 

                        #region INFINITY4_SERIES 
                        // **** INFINITY4_SERIES ****
                        case 68:
                        case 164:
                        case 180:
                        case 360:
                        case 424:
                        case 426:
                        case 427:
                        case 505:
                            CName = "INFINITY4 Series --> S/N: " + Convert.ToString(dumArray[i].SerialNumber);
                            break;
                        #endregion 

                        #region INFINITY5_SERIES
                        // **** INFINITY5_SERIES ****
                        case 165:
                        case 181:
                        case 186:
                            CName = "INFINITY5 Series --> S/N: " + Convert.ToString(dumArray[i].SerialNumber);
                            break;
                        #endregion

                        #region INFINITYX_SERIES  
                        // **** INFINITYX_SERIES ****
                        case 32:
                        case 64:
                        case 160:
                        case 176:
                        case 224:
                        case 297:
                        case 425:
                        case 441:
                            CName = "INFINITYX Series --> S/N: " + Convert.ToString(dumArray[i].SerialNumber);
                            break;
                        #endregion 

                        #region Other Camera
                        // **** OTHER CAMERAS ****
                        case 1132:
                            // From here most labels name a single model, and some take two or
                            // three ids through stacked cases.
                            CName = "Lu070 --> S/N: " + Convert.ToString(dumArray[i].SerialNumber);
                            break;
                        case 1178:
                            CName = "Lv130 --> S/N: " + Convert.ToString(dumArray[i].SerialNumber);
                            break;
                        case 46:
                        case 1182:
                            CName = "Lv170 --> S/N: " + Convert.ToString(dumArray[i].SerialNumber);
                            break;
                        case 1152:
                            CName = "Lv230 --> S/N: " + Convert.ToString(dumArray[i].SerialNumber);
                            break;
                        case 1159:
                            CName = "Lv900 --> S/N: " + Convert.ToString(dumArray[i].SerialNumber);
                            break;
                        case 1183:
                            CName = "Lw110 --> S/N: " + Convert.ToString(dumArray[i].SerialNumber);
                            break;
                        case 1167:
                            CName = "Lw310 --> S/N: " + Convert.ToString(dumArray[i].SerialNumber);
                            break;
                        case 1230:
                            CName = "Lw560 --> S/N: " + Convert.ToString(dumArray[i].SerialNumber);
                            break;
                        case 1074:
                        case 1186:
                        case 1201:
                            CName = "INFINITY1 --> S/N: " + Convert.ToString(dumArray[i].SerialNumber);
                            break;
                        case 1120:
                        case 1122:
                        case 1198:
                            CName = "INFINITY2 --> S/N: " + Convert.ToString(dumArray[i].SerialNumber);
                            break;
                        case 1124:
                        case 1125:
                            CName = "INFINITY3 --> S/N: " + Convert.ToString(dumArray[i].SerialNumber);
                            break;
                        case 1121:
                            CName = "INFINITY Lite --> S/N: " + Convert.ToString(dumArray[i].SerialNumber);
                            break;
                        case 1123:
                            CName = "INFINITYX --> S/N: " + Convert.ToString(dumArray[i].SerialNumber);
                            break;
                        case 131:
                            CName = "Photoid Series --> S/N: " + Convert.ToString(dumArray[i].SerialNumber);
                            break;
                        case 476:
                            CName = "SKYnyx 2-0 Series --> S/N: " + Convert.ToString(dumArray[i].SerialNumber);
                            break;
                        case 464:
                            CName = "SKYnyx 2-2 Series --> S/N: " + Convert.ToString(dumArray[i].SerialNumber);
                            break;
                        case 474:
                            CName = "SKYnyx 2-1 Series --> S/N: " + Convert.ToString(dumArray[i].SerialNumber);
                            break;
                        case 636:
                        case 652:
                            CName = "LM070 --> S/N: " + Convert.ToString(dumArray[i].SerialNumber);
                            break;
                        case 612:
                        case 644:
                            CName = "LM080 --> S/N: " + Convert.ToString(dumArray[i].SerialNumber);
                            break;
                        case 633:
                        case 634:
                        case 666:
                            CName = "LM130 --> S/N: " + Convert.ToString(dumArray[i].SerialNumber);
                            break;
                        case 617:
                        case 618:
                        case 650:
                            CName = "LM160 --> S/N: " + Convert.ToString(dumArray[i].SerialNumber);
                            break;
                        case 709:
                            CName = "LM570 --> S/N: " + Convert.ToString(dumArray[i].SerialNumber);
                            break;
                        case 712:
                            CName = "LM11050 --> S/N: " + Convert.ToString(dumArray[i].SerialNumber);
                            break;
                        case 900:
                            CName = "LC080 --> S/N: " + Convert.ToString(dumArray[i].SerialNumber);
                            break;
                        case 878:
                        case 926:
                            CName = "LC170 --> S/N: " + Convert.ToString(dumArray[i].SerialNumber);
                            break;
                        case 909:
                            CName = "LC270 --> S/N: " + Convert.ToString(dumArray[i].SerialNumber);
                            break;
                        case 907:
                            CName = "LC370 --> S/N: " + Convert.ToString(dumArray[i].SerialNumber);
                            break;
                        case 941:
                            CName = "INFINITY Lite --> S/N: " + Convert.ToString(dumArray[i].SerialNumber);
                            break;
                        // Large ids are matched exactly like the small ones. No range or bit test
                        // is applied.
                        case 262144:
                            CName = "LG unprogrammed id --> S/N: " + Convert.ToString(dumArray[i].SerialNumber);
                            break;
                        case 262272:
                            CName = "Lg230ii --> S/N: " + Convert.ToString(dumArray[i].SerialNumber);
                            break;
                        case 262344:
                            CName = "Lg11050 --> S/N: " + Convert.ToString(dumArray[i].SerialNumber);
                            break;
                        case 262346:
                            CName = "Lg11050ii --> S/N: " + Convert.ToString(dumArray[i].SerialNumber);
                            break;
                        default:
                            // Any id without a case gets the generic label, so every camera still
                            // gets one list entry.
                            CName = "Unknowned --> S/N: " + Convert.ToString(dumArray[i].SerialNumber);
                            break;
                    }
                        #endregion
#endregion
                    // Items are added in loop order, which keeps list position and camera number
                    // in step for the + 1 at open time.
                    CameraSelectionCB.Items.Add(CName);
                }
            }
            // The cursor is restored once the list is rebuilt, whether or not any camera was
            // found.
            Form.ActiveForm.Cursor = Cursors.Default;
        }

        private void textBox1_BorderStyleChanged(object sender, EventArgs e)
        {

        }
        #endregion
    }
}
