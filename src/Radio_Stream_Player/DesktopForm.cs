/*
 * Builds a small fixed-size window with one button per station in LocalDB.TopXList, stacked above
 * a panel that holds a volume slider, a stay-on-top check box and a stop button. User actions are
 * not acted on here; they are passed to callbacks that the owner assigns through the cb
 * properties. A station click hands over the station caption, a slider move sends the new volume,
 * a wheel turn asks for a one-step change and shows the returned volume, and Stop asks for
 * playback to stop. The layout is built once in the constructor by ConfigureDesktopForm, which
 * relies on CreateButtons to report where the buttons end.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Xml.Serialization;


using RSP_Shared.Lists;

namespace Radio_Stream_Player
{
    public partial class DesktopForm : Form
    {

        /// <summary>
        /// Height of each station button, and also the vertical step between one button and the
        /// next.
        /// </summary>
        const int ButtonHight = 23;
        const int StartPlaceLoc = 0;

        /// <summary>
        /// Win32 SetWindowPos, used by SetTopmost to move the window into or out of the topmost
        /// z-order band.
        /// </summary>
        [DllImport("user32", EntryPoint = "SetWindowPos")]
        public static extern int SetWindowPos(int hwnd, int hWndInsertAfter,
        int x, int y, int cx, int cy, int wFlags);


        public DesktopForm(int CurrentVolume)
        {
            InitializeComponent();

            cbAllwaysOnTop.Text = MainWindow.TranSystem.GetTranslation("StayOnTop");
            bStop.Text = MainWindow.TranSystem.GetTranslation("Stop");

            // Wheel turns over the form adjust the volume one step at a time through
            // cbVolumeChangedOne.
            MouseWheel += new MouseEventHandler(DesktopForm_MouseWheel);

            gStickyWindow = new SolreRen.Controls.StickyWindow(this);
            gStickyWindow.StickOnMove = true;
            gStickyWindow.StickOnResize = true;
            gStickyWindow.StickToOther = true;
            gStickyWindow.StickToScreen = true;

            ctVolumeTrack.Value = CurrentVolume;

            // Must exist before ConfigureDesktopForm runs, because CreateButtons reads its Count.
            gTopXButtons = new ArrayList();


            ConfigureDesktopForm();

        }

        /// <summary>
        /// Replaces any earlier station buttons with one button per LocalDB.TopXList entry, placed
        /// at ButtonHight intervals from the top. Returns the Y just below the last button: 4
        /// stations give 4 * 23 = 92, and an empty list gives 0.
        /// </summary>
        int CreateButtons(int SmallestWidth)
        {
            int TopXCount = LocalDB.TopXList.Count;
            int Y = 0;


            if (gTopXButtons.Count != 0)
            {
                // Disposing a control also removes it from the form's Controls, so the old buttons
                // are gone before the new ones are added.
                foreach (ButtonRadioStation rs in gTopXButtons)
                    rs.Dispose();

                gTopXButtons.Clear();
            }


            for (int i = 0; i < TopXCount; i++)
            {

                ButtonRadioStation StationButton = new ButtonRadioStation();
                StationButton.Station = LocalDB.TopXList[i];
                StationButton.AutoSize = true;
                // Each button starts at SmallestWidth and may grow to fit a long station name, but
                // it never shrinks below the panel's width.
                StationButton.AutoSizeMode = AutoSizeMode.GrowOnly;
                StationButton.Location = new Point(0, Y);
                StationButton.Name = "bTop" + i + "Station";
                StationButton.Size = new Size(SmallestWidth, ButtonHight);
                StationButton.TabIndex = i;
                StationButton.Text = LocalDB.TopXList[i].StationName;
                StationButton.UseVisualStyleBackColor = true;
                StationButton.Visible = true;
                // All station buttons share one handler, which works out the station from the
                // button's text.
                StationButton.Click += new EventHandler(bPlayStation_Click);

                Y = Y + ButtonHight;

                gTopXButtons.Add(StationButton);
                Controls.Add(StationButton);

            }

            return Y;
        }

        void ConfigureDesktopForm()
        {
            int SmallestWidth = pVolumeStayOnTopPanel.Width;
            // Reserves one row per configured TopX slot, plus the panel and a 6-pixel margin. With
            // 5 slots and the 34-pixel panel: 5 * 23 + 34 + 6 = 155.
            int TemporaryHeight = ButtonHight * LocalDB.AppSettings.TopXCount + pVolumeStayOnTopPanel.Height;

            TemporaryHeight = TemporaryHeight + 6;

            Height = TemporaryHeight;

            int PlayerButtonY = CreateButtons(SmallestWidth);



            // Places the panel directly under the last station button.
            pVolumeStayOnTopPanel.Location = new Point(StartPlaceLoc, PlayerButtonY);
            pVolumeStayOnTopPanel.AutoSize = false;

        }


        /// <summary>
        /// Each cb property exposes its private event as a plain delegate, so assigning it replaces
        /// any handler already set. Each must be assigned before its control is used, because the
        /// handlers invoke them without a null check.
        /// </summary>
        public ParmBool cbVolumeChangedOne
        {
            get { return eVolumeChangedOne; }
            set { eVolumeChangedOne = value; }
        }
        private event ParmBool eVolumeChangedOne;

        public Parms1Int cbVolumeChanged
        {
            get { return eVolumeChanged; }
            set { eVolumeChanged = value; }
        }
        private event Parms1Int eVolumeChanged;

        public Parms1String cbPlayNewStation
        {
            get { return ePlayStation; }
            set { ePlayStation = value; }
        }
        private event Parms1String ePlayStation;

        public VoidParm cbStationStop
        {
            get { return eStationStop; }
            set { eStationStop = value; }
        }
        private event VoidParm eStationStop;


        public bool StayOnTop
        {
            get { return cbAllwaysOnTop.Checked; }
            // Setting Checked raises CheckedChanged only when the value actually changes, so
            // SetTopmost is also called directly to apply the state in either case.
            set { cbAllwaysOnTop.Checked = value;
                SetTopmost(this.Handle, value);
            }
        }

        public delegate void Parms1Int(int Num1);        
        /// <summary>
        /// Receives the wheel direction (true for an upward turn) and returns the volume to show.
        /// </summary>
        public delegate int ParmBool(bool Num1);
        public delegate void Parms1String(string String1);
        public delegate void VoidParm();



        SolreRen.Controls.StickyWindow gStickyWindow;

        ArrayList gTopXButtons;
        
        
        
        void DesktopForm_MouseWheel(object sender, MouseEventArgs e)
        {
            // A negative Delta means the wheel turned toward the user, so false is passed;
            // otherwise true. The callback's returned volume is written back to the slider.
            if (e.Delta < 0)
                ctVolumeTrack.Value = eVolumeChangedOne.Invoke(false);
            else
                ctVolumeTrack.Value = eVolumeChangedOne.Invoke(true);
        }


        private void bPlayStation_Click(Object sender, EventArgs e)
        {

            string titleString = sender.ToString();


            // Keeps whatever follows the last "Text:" in the sender's string form, trimmed. A
            // string ending ", Text: Classic Hits" gives "Classic Hits". If "Text:" is absent,
            // LastIndexOf gives -1 and the cut starts at index 4.
            titleString = titleString.Substring(titleString.LastIndexOf("Text:") + "Text:".Length).Trim();

            ePlayStation.Invoke(titleString);

        }
        private void cbAllwaysOnTop_CheckedChanged(object sender, EventArgs e)
        {
            SetTopmost(this.Handle, cbAllwaysOnTop.Checked);
        }

        /// <summary>
        /// Passes the current location and size with flags 0, so position and size are re-applied
        /// unchanged and only the z-order band changes: topmost when bTopmost is true, normal
        /// otherwise.
        /// </summary>
        public void SetTopmost(IntPtr hwnd, bool bTopmost)
        {
            if (bTopmost)
            {
                SetWindowPos(
                  (int)hwnd,
                  -1,
                  DesktopLocation.X,
                  DesktopLocation.Y,
                  this.Width,
                  this.Height,
                  0);
                return;
            }

            SetWindowPos(
                    (int)hwnd,
                    -2,
                    DesktopLocation.X,
                    DesktopLocation.Y,
                    this.Width,
                    this.Height,
                    0);

        }

        private void ctVolumeTrack_ValueChanged(object sender, EventArgs e)
        {
            // Forwards the slider's new value to cbVolumeChanged.
            eVolumeChanged.Invoke(ctVolumeTrack.Value);
        }

        private void bStop_Click(object sender, EventArgs e)
        {
            // Resets the caption to the translated "Stop" before handing the stop request to
            // cbStationStop.
            bStop.Text = MainWindow.TranSystem.GetTranslation("Stop");
            eStationStop.Invoke();
        }

    }


}
