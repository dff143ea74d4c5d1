// Example for SolreRen: console controls that take the Console output, with time stamps and a daily
// log file, TimeLeft's speed and time left through the formatters, and a SimpleXML record.
// Argument: the seconds after which the window closes itself (default: stays open).
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using SolreRen.Controls;
using SolreRen.UtilityClasses;

static class Program
{
    /// <summary>
    /// Windows Forms needs the single-threaded apartment on the UI thread.
    /// </summary>
    [STAThread]
    static void Main(string[] Args)
    {
        // The real console writer is kept here so the log can still be printed to it after the
        // window closes, when Console.Out may still point at a console control.
        TextWriter RealConsole = Console.Out;
        Form Window = new Form { Text = "SolreRen example", Size = new Size(640, 480) };
        TextBoxConsole TextConsole = new TextBoxConsole { Dock = DockStyle.Top, Height = 200 };
        RichTextBoxConsole RichConsole = new RichTextBoxConsole { Dock = DockStyle.Fill };
        // The fill control is added before the top-docked one; Windows Forms docks controls in
        // reverse order of addition, so the text console takes the top 200 pixels first and the
        // rich console fills the rest.
        Window.Controls.Add(RichConsole);
        Window.Controls.Add(TextConsole);

        string LogFolder = Path.Combine(Path.GetTempPath(), "SolreRenExample");
        LogFileWriter Log = new LogFileWriter(LogFolder, "Example");
        TextConsole.LogFile = Log;
        TextConsole.LogToFile = true;
        TextConsole.ShowTimeStamp = true;
        RichConsole.ShowTimeStamp = true;

        Window.Shown += (sender, e) =>
        {
            RichConsole.ConsoleOverride = true;
            Console.WriteLine("The rich console takes Console.WriteLine");
            RichConsole.AddLine("and lines in colour", Color.Green);

            // From here on, Console output goes to the text console instead of the rich one, and
            // so into the log file.
            TextConsole.ConsoleOverride = true;
            Console.WriteLine("The text console takes Console.WriteLine now, and logs to " + LogFolder);

            SimpleXML Record = new SimpleXML();
            // AddLine gives the index of the new line; because it is the first line, the read-back
            // copy is looked up at index 0.
            int Line = Record.AddLine();
            Record.SetItemString(Line, "Station", "Example radio");
            Record.SetItemString(Line, "Bitrate", "128");
            SimpleXML ReadBack = new SimpleXML();
            ReadBack.FromString(Record.ToString());
            Console.WriteLine("SimpleXML record: " + Record + " read back: " + ReadBack.GetItemString(0, "Station") + ", " + ReadBack.GetItemString(0, "Bitrate"));
        };

        TimeLeft Download = new TimeLeft();
        long Bytes = 0;
        const long Size = 10 * 1000 * 1000;
        // This is the Windows Forms timer, so Tick runs on the UI thread and may write to the
        // console controls.
        Timer Tick = new Timer { Interval = 500 };
        Tick.Tick += (sender, e) =>
        {
            // 150,000 bytes every 500 ms simulates 300,000 bytes a second, so the 10,000,000-byte
            // size is passed after about 67 ticks, which is roughly 33 seconds.
            Bytes += 150000;
            Download.AddSample(Bytes);
            Console.WriteLine("Downloaded " + UtilFunctions.GetSizeString(Bytes) + " of " + UtilFunctions.GetFileSize(Size) +
                ", speed " + UtilFunctions.ConvertToSpeedString(Download.GetBytesPrSec()) +
                ", time left " + UtilFunctions.GetTimeSpanString(Download.GetTimeLeft(Size - Bytes)));
        };
        Tick.Start();

        if (Args.Length > 0)
        {
            // The argument is in seconds and the interval in milliseconds; for example, "5" closes
            // the window after 5000 ms.
            Timer Close = new Timer { Interval = int.Parse(Args[0]) * 1000 };
            Close.Tick += (sender, e) => Window.Close();
            Close.Start();
        }
        // Run blocks until the window is closed.
        Application.Run(Window);
        // The writer is disposed before the log folder is read, so it is finished with its file.
        Log.Dispose();
        foreach (string File in Directory.GetFiles(LogFolder))
        {
            RealConsole.WriteLine("Log file " + File + ":");
            RealConsole.WriteLine(System.IO.File.ReadAllText(File));
        }
    }
}
