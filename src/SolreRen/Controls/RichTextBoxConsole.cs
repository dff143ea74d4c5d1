/*
 * Shows log lines in a read-only RichTextBox by keeping the whole document as RTF source in a
 * StringBuilder and reassigning the box's Rtf after every change. AddLine escapes the text,
 * optionally stamps and logs it, and prefixes every line after the first with a colour switch and
 * paragraph break; InternalAddLine then trims the oldest line once the count reaches MaxLines and
 * renders. MaxLines follows the control's height through OnResize. Calls from other threads are
 * marshalled to the UI thread with Invoke, adds after Dispose are ignored, and ConsoleOverride
 * routes Console output into AddText and AddLine.
 */
using System; 
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.ComponentModel.Design;
using System.Design;
using System.Drawing.Design;
using System.Text;
using SolreRen.UtilityClasses;

namespace SolreRen.Controls
{
    /// <summary>
    /// A console that shows its lines in a RichTextBox, each line in a colour of its own.
    /// </summary>
    [ToolboxBitmap(typeof(RichTextBox))]
    [Designer(typeof(RichTextBoxConsoleDesigner))]
    [Description("A console replacement that uses a Richtextbox")]
    public class RichTextBoxConsole : System.Windows.Forms.UserControl
    {
        public delegate void NoParms();
        private delegate void dInternalAddLine(String TextLine);

        #region Globals


        /// <summary>
        /// Fixed RTF prologue: one font, a colour table whose entries 1 to 5 are what the \cf1 to
        /// \cf5 prefixes in AddLine select (\cf0 being the default colour), and a font size;
        /// trimming starts searching after it.
        /// </summary>
        private const string gRTFDocHeader = @"{\rtf1\ansi\ansicpg1252\deff0\deflang1033{\fonttbl{\f0\fnil\fcharset0 Microsoft Sans Serif;}}{\colortbl ;\red255\green0\blue0;\red0\green0\blue255;\red0\green175\blue0;\red255\green128\blue0;\red240\green210\blue210;}\fs17 ";
        /// <summary>
        /// Closes the group opened by the header; AddLine renders with this one, while AddText
        /// renders with the bare brace.
        /// </summary>
        private const string gRTFDocEnderNewLine = "}\r\n";
        private const string gRTFDocEnder = "}";

        private RichTextBox gTextBox;
        /// <summary>
        /// RTF source shown in the box, held without its closing brace, which is added at each
        /// render so more lines can be appended.
        /// </summary>
        private StringBuilder gConsoleText;
        private int gMaxLines;
        /// <summary>
        /// Lines appended since the last clear; 0 means the next line needs no leading paragraph
        /// break.
        /// </summary>
        private int gLinesAdded;
        /// <summary>
        /// Index where line text begins, equal to the header length, so trimming never touches the
        /// header.
        /// </summary>
        private int gStartSearchIndex;
        private bool gAddTimeStamp;

        private bool gWriteToFile;
        private LogFileWriter gLogFileWriter;
        /// <summary>
        /// Marked volatile because other threads read it before deciding to Invoke onto a control
        /// being disposed.
        /// </summary>
        private volatile bool gIsClosing;

        // Callbacks
        private event NoParms eventConsoleResized;
        #endregion

        #region Constructors And Component Designer generated code

        // ¨¨¨¨¨¨¨¨¨¨¨¨¨¨¨¨¨¨¨¨¨¨¨¨¨¨¨¨¨¨¨¨¨¨¨¨¨¨¨¨¨¨¨¨¨¨¨¨¨¨¨¨¨¨¨¨¨¨¨¨¨¨
        //  Constructors
        // ¨¨¨¨¨¨¨¨¨¨¨¨¨¨¨¨¨¨¨¨¨¨¨¨¨¨¨¨¨¨¨¨¨¨¨¨¨¨¨¨¨¨¨¨¨¨¨¨¨¨¨¨¨¨¨¨¨¨¨¨¨¨¨
        public RichTextBoxConsole()
        {
            // This call is required by the Windows.Forms Form Designer.
            InitializeComponent();

            gConsoleText = new StringBuilder();
            // Initial value; the first OnResize replaces it with the real line capacity from the
            // height.
            gMaxLines = 10;
            gTextBox.WordWrap = false;
            gTextBox.Multiline = true;
            gAddTimeStamp = false;
            gIsClosing = false;
            ClearText();

        } // Consrtuctor



        private void InitializeComponent()
        {
            this.gTextBox = new RichTextBox();
            this.SuspendLayout();
            // 
            // g_TextBox
            // 
            this.gTextBox.Dock = DockStyle.Fill;
            this.gTextBox.Location = new System.Drawing.Point(0, 0);
            this.gTextBox.Name = "g_TextBox";
            this.gTextBox.Size = new System.Drawing.Size(504, 20);
            this.gTextBox.TabIndex = 1;
            this.gTextBox.Multiline = true;
            this.gTextBox.ReadOnly = true;
            // 
            // TextBoxConsole
            // 
            this.Controls.Add(this.gTextBox);
            this.Name = "TextBoxConsole";
            this.Size = new System.Drawing.Size(504, 224);
            this.ResumeLayout(false);
            this.PerformLayout();

        } // InitializeComponent(), Component Designer generated code.

        protected override void Dispose(bool disposing)
        {
            // Releases the console redirection first, then sets gIsClosing so later adds from
            // other threads return instead of invoking on the disposed control.
            if (gUseConsoleOverride)
            {
                gConsoleOverrider.Dispose();
            }
            gIsClosing = true;
            base.Dispose(disposing);
            
        } // Dispose
        #endregion

        #region Properties
        /// <summary>
        /// An notification will be sent back when a resize have been done.
        /// </summary>
        public NoParms ConsoleResized
        {
            get { return eventConsoleResized; }
            set { eventConsoleResized = value; }
        }

        private bool gUseConsoleOverride;
        private ConsoleOutputOverride gConsoleOverrider;
        /// <summary>
        /// Setting true installs a new writer as Console.Out, sending Console.Write to AddText and
        /// Console.WriteLine to AddLine in black; setting false disposes that writer.
        /// </summary>
        public bool ConsoleOverride
        {
            get { return gUseConsoleOverride; }
            set
            {
                if (value)
                {
                    this.gUseConsoleOverride = true;
                    gConsoleOverrider = new ConsoleOutputOverride();
                    gConsoleOverrider.cbWrite = AddText;
                    gConsoleOverrider.cbWriteLine = AddLine;
                }
                else
                {
                    this.gUseConsoleOverride = false;
                    if (gConsoleOverrider != null)
                    {
                        gConsoleOverrider.Dispose();
                    }
                }
            }
        }

        /// <summary>
        /// Indicates how many row there can be before old lines will be deleted.
        /// </summary>
        public int MaxLines
        {
            get { return gMaxLines; }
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

        public LogFileWriter LogFile
        {
            get { return gLogFileWriter; }
            set { gLogFileWriter = value; }
        }
        #endregion

        #region Public Methods
        public void AddText(String NewText)
        {
            InternalText(RtfText(NewText));
        }

        public void AddLine(String LineText)
        {
            AddLine(LineText, Color.Black);
        }

        /// <summary>
        /// The log file gets the stamped but unescaped text, while the box gets the escaped text
        /// with a colour prefix.
        /// </summary>
        public void AddLine(String LineText, Color TextColor)
        {
            // Add's time stamp to lines

            if (gAddTimeStamp)
            {
                // Short time plus unpadded seconds, e.g. "14:05:7 - Started" in a culture whose
                // short time is 24-hour hours and minutes.
                LineText = System.DateTime.Now.ToShortTimeString()
                           + ":" + System.DateTime.Now.Second + " - " + LineText;
            }
            // Writes output to file
            if (gWriteToFile)
            {
                gLogFileWriter.WriteLine(LineText);
            }
            LineText = RtfText(LineText);

            // Colours are matched with Color's == operator, which also compares names, so
            // Color.FromArgb(255, 0, 0) does not match Color.Red and gets \cf0. Each prefix is 12
            // characters (\cfN, \par, a carriage return, the two characters \n and a space), a
            // length InternalAddLine relies on when trimming.
            if (TextColor == Color.Red)
            {
                if (gLinesAdded != 0)
                {
                    LineText = "\\cf1\\par\r\\n " + LineText;
                }
            }

            else if (TextColor == Color.Blue)
            {
                if (gLinesAdded != 0)
                {
                    LineText = "\\cf2\\par\r\\n " + LineText;
                }
            }


            else if (TextColor == Color.Green)
            {
                if (gLinesAdded != 0)
                {
                    LineText = "\\cf3\\par\r\\n " + LineText;
                }
            }


            else if (TextColor == Color.Orange)
            {
                if (gLinesAdded != 0)
                {
                    LineText = "\\cf4\\par\r\\n " + LineText;
                }
            }

            else if (TextColor == Color.Yellow)
            {
                if (gLinesAdded != 0)
                {
                    LineText = "\\cf5\\par\r\\n " + LineText;
                }
            }
            else
            {
                if (gLinesAdded != 0)
                {
                    LineText = "\\cf0\\par\r\\n " + LineText;
                }
            }

            InternalAddLine(LineText);

        }

        /// <summary>
        /// Runs on the UI thread; empties the box and resets the source to the bare header, so the
        /// next line starts without a paragraph break.
        /// </summary>
        public void ClearText()
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new NoParms(ClearText));
                return;
            }
            gLinesAdded = 0;
            gTextBox.Text = "";
            // gConsoleText is null until the constructor creates it, which happens after
            // InitializeComponent.
            if (gConsoleText != null)
            {
                gConsoleText.Remove(0, gConsoleText.Length);
                gStartSearchIndex = gRTFDocHeader.Length;
                gConsoleText.Append(gRTFDocHeader);
            }
        }
        #endregion

        #region Methods Overrides
        /// <summary>
        /// Recomputes MaxLines as the whole lines of the current font that fit the height, e.g. 224
        /// pixels with a 13-pixel line gives 17. Shrinking clears everything rather than trimming,
        /// while growing caps the added-line count at the old limit.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            Graphics g = this.CreateGraphics();
            SizeF Size = g.MeasureString("abcdefhilklmonpqstøæå012346789", this.Font);
            g.Dispose();
            int SingleLineHeigth = (int)Size.Height;
            int NewMaxLines = this.Height / SingleLineHeigth;
            if (NewMaxLines < gMaxLines)
            {
                ClearText();
            }
            else if (gLinesAdded > gMaxLines)
            {
                gLinesAdded = gMaxLines;
            }
            gMaxLines = NewMaxLines;

            if (eventConsoleResized != null)
            {
                eventConsoleResized();
            }
        } // OnResize
        #endregion

        #region Internals
        /// <summary>
        ///  This is the only thing that is allowed to actually add information to the TextBox
        /// </summary>
        /// <param name="LineText">Information you wish to add</param>
        private void InternalAddLine(String LineText)
        {
            if (gIsClosing)
            {
                return;
            }
            if (this.InvokeRequired)
            {
                dInternalAddLine Fast = new dInternalAddLine(InternalAddLine);
                this.Invoke(Fast, new object[] { LineText });
                return;
            }
            
            // Trimming starts once the count reaches MaxLines and removes one line per add, so
            // with MaxLines 10 the box holds at most 9 lines: the 10th add removes the first line
            // before appending.
            gLinesAdded++;

            // Cleanup after to many lines are added
            if (gLinesAdded >= gMaxLines)
            {
                // Finds the first colour prefix after the text start, the one opening the second
                // line; with first line "abc" at index H and that prefix at H + 3, 3 + 12 = 15
                // characters go. The bound Length - 2 keeps i + 2 in range.
                for (int i = gStartSearchIndex + 1; i < gConsoleText.Length - 2; i++)
                {
                    if (gConsoleText[i] == '\\' && gConsoleText[i+1] == 'c' && gConsoleText[i+2] == 'f')
                    {
                        // Remove the first line up to the end of the found "\cf<Number>\par\r\n " that ends it
                        int NumberOfCharsToRemove = (i + 12) - gStartSearchIndex;
                        gConsoleText.Remove(gStartSearchIndex, NumberOfCharsToRemove);
                        break;
                    }
                }
            }

            gConsoleText.Append(LineText);
            // The whole source is assigned on every line, so the box always shows the full trimmed
            // document.
            string Text = gConsoleText.ToString() + gRTFDocEnderNewLine;
            gTextBox.Rtf = Text;            

        } // InternalAddLine()


        /// <summary>
        /// The text as rich text source: a backslash or brace in it would be read as rich text markup
        /// </summary>
        private static string RtfText(String Text)
        {
            // Backslashes are doubled first so that the backslashes added before braces are not
            // doubled again: a{b}\c becomes a\{b\}\\c.
            return Text.Replace("\\", "\\\\").Replace("{", "\\{").Replace("}", "\\}");
        }

        /// <summary>
        /// Appends inline text with no paragraph break and without counting a line, so it never
        /// triggers trimming; it renders with the bare closing brace.
        /// </summary>
        private void InternalText(String LineText)
        {
            if (gIsClosing)
            {
                return;
            }
            if (this.InvokeRequired)
            {
                dInternalAddLine Fast = new dInternalAddLine(InternalText);
                this.Invoke(Fast, new object[]{LineText});
                return;
            }
            gConsoleText.Append(LineText);
            string Text = gConsoleText.ToString() + gRTFDocEnder;
            gTextBox.Rtf = Text;    

        }
        #endregion
    }
}
