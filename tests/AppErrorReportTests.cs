/*
 * Checks the error report file code: a saved report is unreadable as plain text yet loads back
 * with its fields, a file that is not a report is deleted on load and yields no reports, and an
 * encrypted string decrypts back to its text.
 */
using System;
using System.IO;
using AppErrorReport;
using Xunit;

namespace Tests
{
    public class AppErrorReportTests
    {
        [Fact]
        public void ACrashReportIsSavedEncryptedAndReadBack()
        {
            // A fresh GUID name in the temp folder keeps each run from reading another run's file.
            string lFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".Erf2");
            stErrorReport lReport = new stErrorReport();
            lReport.ApplicationName = "Radio_Stream_Player";
            lReport.ApplicationVersion = "6.0.0.0";
            lReport.Execption = "System.Exception: \"a.pls\" broken";
            lReport.ExtraInformation = "while playing";
            lReport.DateOfError = DateTime.Now.ToString();
            lReport.CultureOfMachine = "en-US";
            AppErrorReportFile.SaveFile(lFile, lReport);

            // The file text must not contain a word from the exception text, which shows the
            // fields are not written in plain form.
            Assert.DoesNotContain("broken", File.ReadAllText(lFile));
            stErrorReport[] lRead = AppErrorReportFile.LoadFile(lFile);
            Assert.Single(lRead);
            Assert.Equal("System.Exception: \"a.pls\" broken", lRead[0].Execption);
            Assert.Equal("while playing", lRead[0].ExtraInformation);
            Assert.Equal("6.0.0.0", lRead[0].ApplicationVersion);
            File.Delete(lFile);
        }

        [Fact]
        public void ABrokenReportFileIsDeleted()
        {
            string lFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".Erf2");
            File.WriteAllText(lFile, "not a report at all, not a report at all, not a report at all");
            Assert.Empty(AppErrorReportFile.LoadFile(lFile));
            Assert.False(File.Exists(lFile));
        }

        [Fact]
        public void EncryptedStringsDecryptToTheText()
        {
            string lEncrypted = AppErrorReportFile.EncryptString("A secret text");
            Assert.NotEqual("A secret text", lEncrypted);
            Assert.Equal("A secret text", AppErrorReportFile.DecryptString(lEncrypted));
        }
    }
}
