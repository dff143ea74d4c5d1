/*
 * A user control that wraps a read-only multiline text box and uses it as a scrolling log. AddLine
 * appends a line, optionally time-stamped, and once the number of added lines reaches the visible
 * capacity it drops the oldest line first. Calls from other threads are marshalled onto the UI
 * thread with Invoke. Text can also be copied to a LogFileWriter, and console output can be
 * captured through ConsoleOutputOverride. OnResize recomputes how many lines fit and adjusts the
 * counter so trimming follows the new height.
 */
using System;
using System.Collections.Generic;

using SolreRen.UtilityClasses;

namespace SolreRen.Controls
{
    public class TextBoxConsole : System.Windows.Forms.UserControl
    {
        private System.Windows.Forms.TextBox gTextBox;

        private delegate void NoParms();
        private delegate void dInternalAddLine(string TextLine);

        private const string gNewLine = "\r\n";

        /// <summary>
        /// Set when disposal begins; after that, AddText and AddLine return without doing anything.
        /// </summary>
        private bool gDisposing; //to avoid problems if uninited
        private int gMaxLines;
        /// <summary>
        /// Counts AddLine calls since the last clear. AddText never changes it.
        /// </summary>
        private int gLinesAdded;
        private bool gAddTimeStamp;
        private bool gWriteToFile;
        private LogFileWriter gLogFileWriter;

        private bool gUseConsoleOverride;
        private ConsoleOutputOverride gConsoleOverrider;
       

        public TextBoxConsole()
        {
            InitializeComponent();
            // Capacity stays at 10 until a resize measures the real line count.
            gMaxLines = 10;
            gDisposing = false;
            gAddTimeStamp = false;

            gTextBox.WordWrap = false;
        }


        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.gTextBox = new System.Windows.Forms.TextBox();
            this.SuspendLayout();

            this.gTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gTextBox.Location = new System.Drawing.Point(0, 0);
            this.gTextBox.Name = "g_TextBox";
            this.gTextBox.Size = new System.Drawing.Size(504, 20);
            this.gTextBox.TabIndex = 1;
            this.gTextBox.Multiline = true;
            this.gTextBox.ReadOnly = true;
            this.Controls.Add(this.gTextBox);
            this.Name = "TextBoxConsole";
            this.Size = new System.Drawing.Size(504, 224);
            this.ResumeLayout(false);

        }

        #region Properties

        public override System.Drawing.Font Font
        {
            get { return base.Font; }
            set { base.Font = value; gTextBox.Font = value; }
        }
    
        public bool ShowTimeStamp
        {
            get { return gAddTimeStamp; }
            set { gAddTimeStamp = value; }
        }

        public bool LogToFile
        {
            get { return gWriteToFile; }
            set { gWriteToFile = value; }
        }

        /// <summary>
        /// Must be set whenever LogToFile is true, because AddText and AddLine write to it without
        /// checking.
        /// </summary>
        public LogFileWriter LogFile
        {
            get { return gLogFileWriter; }
            set { gLogFileWriter = value; }
        }

        #endregion Properties 

        #endregion

        #region Exports
        public bool ConsoleOverride
        {
            get { return gUseConsoleOverride; }
            set
            {
                if (value)
                {
                    gUseConsoleOverride = true;
                    // Each time the override is enabled, a new overrider is created, with Write
                    // output routed to AddText and WriteLine output routed to AddLine.
                    gConsoleOverrider = new ConsoleOutputOverride();
                    gConsoleOverrider.cbWrite = new ConsoleOutputOverride.ParmString(AddText);
                    gConsoleOverrider.cbWriteLine = new ConsoleOutputOverride.ParmString(AddLine);
                }
                else
                {
                    gUseConsoleOverride = false;
                    if (gConsoleOverrider != null)
                        gConsoleOverrider.Close();
                }
            }
        }
        #endregion Exports

        protected override void Dispose(bool disposing)
        {
            // The flag is set before base disposal so that calls arriving during teardown are
            // ignored.
            gDisposing = true;
            base.Dispose(disposing);

            if (gLogFileWriter != null )
                gLogFileWriter.Dispose();

        }

        public void AddText(String NewLine)
        {
            if (gDisposing)
                return;

            if (this.InvokeRequired)
            {
                // Re-runs this same method on the UI thread; Invoke blocks the caller until it
                // finishes.
                dInternalAddLine tmp = AddText;
                this.Invoke(tmp, new object[] { NewLine });
                return;
            }

            if (gAddTimeStamp)
                NewLine = DateTime.Now.ToShortTimeString() + ":" + DateTime.Now.Second + " - " + NewLine;

            // No line is counted and nothing is trimmed here, so text from AddText accumulates
            // without limit.
            gTextBox.Text += NewLine;
            
            if (gWriteToFile)
                gLogFileWriter.Write(NewLine);

        }


        public void AddLine(String NewLine)
        {
            if (gDisposing)
                return;

            if (this.InvokeRequired)
            {
                dInternalAddLine tmp = AddLine;
                this.Invoke(tmp, new object[] { NewLine });
                return;
            }


            if (gAddTimeStamp)         
                NewLine = DateTime.Now.ToShortTimeString() + ":" + DateTime.Now.Second + " - " + NewLine;

            gLinesAdded++;

            // Trace with a capacity of 10: the tenth call raises the counter to 10 and removes
            // everything up to and including the first newline before appending. Every later call
            // trims one line as well, because the counter keeps growing.
            if (gLinesAdded >= gMaxLines)
            {
                int pos = gTextBox.Text.IndexOf('\n');
                if (pos != -1)
                    gTextBox.Text = gTextBox.Text.Remove(0, pos + 1);

            }

            // Each line is stored with a CRLF ending, and the next trim finds the first line's end
            // by searching for its LF.
            gTextBox.Text += NewLine + gNewLine;

            if (gWriteToFile)
                gLogFileWriter.WriteLine(NewLine);

        }

        public void ClearText()
        {
            if (this.InvokeRequired)
            {
                NoParms tmp = ClearText;
                this.Invoke(tmp, null);
                return;
            }

            gTextBox.Text = "";
            // The counter is reset so trimming starts again only after the box refills.
            gLinesAdded = 0;
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            
            System.Drawing.Graphics Gfx = this.CreateGraphics();
            // Measures the height of one line in the text box's font, since the Font property
            // forwards to it.
            System.Drawing.SizeF MStr = Gfx.MeasureString("abcdefhilklmonpqstøæå012346789", Font);
            Gfx.Dispose();

            int LineHeight = (int)MStr.Height;
            // For example, a height of 224 and a line height of 15 gives 14 lines.
            int Linecnt = this.Height / LineHeight;

            // Shrinking below the previous capacity clears the whole box. Otherwise, a counter
            // above the old capacity, which the box holds at most, is set back to it so the new
            // room fills.
            if (Linecnt < gMaxLines)
                ClearText();
            else if (gLinesAdded > gMaxLines)
                gLinesAdded = gMaxLines;

            gMaxLines = Linecnt;
        }
    }
}
