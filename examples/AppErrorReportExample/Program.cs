// Example for AppErrorReport: an exception saved as an encrypted report, then sent by
// BackgroundCheckForOldFiles to the crash-report server (the stand-in, errorreport.example:4501),
// which deletes the report once the server answers; and EncryptString/DecryptString on a text.
using System;
using System.IO;
using System.Threading;
using AppErrorReport;

static class Program
{
    static void Main()
    {
        string DataFolder = Path.Combine(Path.GetTempPath(), "AppErrorReportExample");
        string Reports = DataFolder + "\\ErrorReports";
        SubmitError Report = new SubmitError { HostApplicationDataFolder = DataFolder, ApplicationName = "AppErrorReportExample", ApplicationVersion = "1.0.0.0" };
        try
        {
            throw new InvalidOperationException("Something went wrong in the example", new IOException("the inner cause"));
        }
        catch (Exception Ex)
        {
            Report.AddExeception(Ex, "Thrown on purpose by the example");
        }
        Console.WriteLine("Reports saved: " + Directory.GetFiles(Reports).Length);

        new SubmitError { HostApplicationDataFolder = DataFolder, ApplicationName = "AppErrorReportExample", ApplicationVersion = "1.0.0.0" }.BackgroundCheckForOldFiles();
        for (int i = 0; i < 100 && Directory.GetFiles(Reports).Length > 0; i++)
        {
            Thread.Sleep(100);
        }
        Console.WriteLine("Reports left after sending: " + Directory.GetFiles(Reports).Length);

        string Encrypted = AppErrorReportFile.EncryptString("A text to keep from a reader");
        Console.WriteLine("Encrypted: " + Encrypted);
        Console.WriteLine("Decrypted: " + AppErrorReportFile.DecryptString(Encrypted));
        Environment.Exit(0);
    }
}
