/*
 * Pops up a small always-on-top window with a vertical volume slider, and closes it again on its
 * own. Slider changes go to cbVolumeChanged, and wheel turns go to cbVolumeChangedOne, whose
 * returned volume is written back to the slider. Two flags track whether the mouse is over the
 * form or over the slider. Once the mouse has left both, a one-second timer closes the window
 * unless the mouse comes back first. A second timer is started in the constructor and never
 * restarted, so it closes the window 30 seconds after creation whatever the mouse does.
 */
using System;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Threading;
using System.Xml.Serialization;



namespace Radio_Stream_Player
{
    public partial class MiniVolumeChanger : Form
    {

        public MiniVolumeChanger(int CurrentVolume)
        {          
            InitializeComponent();

            MouseWheel += new MouseEventHandler(MiniVolumeChanger_MouseWheel);
            
            ctVolumeTrack.ValueChanged += new ColorTrackBar.ValueChangedEventHandler(MiniVolumeChanger_ValueChanged);
            ctVolumeTrack.Value = CurrentVolume;

            gVolumeControlHasFocus = false;
            gFormHasFocus = false;
            gTimer = new System.Windows.Forms.Timer();
            gTimer.Tick += new EventHandler(gTimer_Tick);
            gTimer.Enabled = false;

            gCloseFormTimer = new System.Windows.Forms.Timer();
            gCloseFormTimer.Tick += new EventHandler(gCloseFormTimer_Tick);
            // The 30-second limit, counted from construction.
            gCloseFormTimer.Interval = 30000;
            gCloseFormTimer.Start();

            MouseLeave += new EventHandler(MiniVolumeChanger_MouseLeave);
            MouseEnter += new EventHandler(MiniVolumeChanger_MouseEnter);
            
            // Moving the mouse onto a child control raises the form's MouseLeave, which may start
            // the countdown. The slider's own MouseEnter then sets its flag and stops that
            // countdown.
            ctVolumeTrack.MouseLeave += new EventHandler(ctVolumeTrack_MouseLeave);
            ctVolumeTrack.MouseEnter += new EventHandler(ctVolumeTrack_MouseEnter);

            FormClosing += new FormClosingEventHandler(MiniVolumeChanger_FormClosing);


        }

        /// <summary>
        /// Disposes both timers on closing so neither can tick against a closed form.
        /// </summary>
        void MiniVolumeChanger_FormClosing(object sender, FormClosingEventArgs e)
        {
            gTimer.Dispose();
            gCloseFormTimer.Dispose();
        }

        public ParmBool cbVolumeChangedOne
        {
            get { return eVolumeChangedOne; }
            set { eVolumeChangedOne = value; }
        }
        private event ParmBool eVolumeChangedOne;


        public ParmInt cbVolumeChanged
        {
            get { return eVolumeChanged; }
            set { eVolumeChanged = value; }
        }
        private event ParmInt eVolumeChanged;

        

        public delegate void ParmInt(int Num1);
        /// <summary>
        /// Receives true for an upward wheel turn and returns the volume to show.
        /// </summary>
        public delegate int ParmBool(bool Num1);

        bool gFormHasFocus;
        bool gVolumeControlHasFocus;
        System.Windows.Forms.Timer gTimer;
        System.Windows.Forms.Timer gCloseFormTimer;

        void gCloseFormTimer_Tick(object sender, EventArgs e)
        {
            Close();
        }

        void ctVolumeTrack_MouseEnter(object sender, EventArgs e)
        {
            gVolumeControlHasFocus = true;
            gTimer.Enabled = false;
        }

        /// <summary>
        /// Leaving the slider does not start the countdown by itself; moving back onto the form
        /// raises the form's MouseEnter instead.
        /// </summary>
        void ctVolumeTrack_MouseLeave(object sender, EventArgs e)
        {
            gVolumeControlHasFocus = false;
        }

        void MiniVolumeChanger_MouseEnter(object sender, EventArgs e)
        {
            gFormHasFocus = true;
            gTimer.Enabled = false;
        }

        void MiniVolumeChanger_MouseLeave(object sender, EventArgs e)
        {
            gFormHasFocus = false;
            CheckIfItsCloseTime();


        }

        /// <summary>
        /// Starts the close countdown only when the mouse is over neither the form nor the slider.
        /// Disabling the timer before Start makes the countdown begin again from a full second.
        /// </summary>
        private void CheckIfItsCloseTime()
        {
            if (gFormHasFocus || gVolumeControlHasFocus)
                return;

            gTimer.Interval = 1000;
            gTimer.Enabled = false;
            gTimer.Start();
        }
        void gTimer_Tick(object sender, EventArgs e)
        {
            // The mouse came back during the second, so the timer stops and the form stays open. A
            // later MouseLeave starts a fresh countdown.
            if (gFormHasFocus || gVolumeControlHasFocus)
            {
                gTimer.Enabled = false;
                return;
            }

            Close();


        }

        void MiniVolumeChanger_ValueChanged(object sender, EventArgs e)
        {
            eVolumeChanged.Invoke(ctVolumeTrack.Value);
        }

        void MiniVolumeChanger_MouseWheel(object sender, MouseEventArgs e)
        {
            if (e.Delta < 0)
                ctVolumeTrack.Value = eVolumeChangedOne.Invoke(false);
            else
                ctVolumeTrack.Value = eVolumeChangedOne.Invoke(true);
        }
    }
}
