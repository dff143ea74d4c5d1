/*
 * Exercises the update check, the file downloader, string parsing, the download speed measure, the
 * simple XML record, the hot key selector, version parsing and the two console controls. The
 * network tests answer from a LoopbackHttpServer or a raw TcpListener on the loopback address.
 * Small helpers turn the asynchronous classes into blocking calls by waiting on an event that a
 * callback sets, with a 20 second limit. The console test redirects Console.Out and puts the real
 * writer back in a finally block.
 */
using System;
using System.Threading;
using System.IO;
using SolreRen.AutomaticUpdateSystems;
using SolreRen.Controls;
using SolreRen.UtilityClasses;
using Xunit;

namespace Tests
{
    public class SolreRenTests
    {
        /// <summary>
        /// Runs one update check against the given addresses and returns the status that
        /// cbDoneWithCheck reported; a timeout fails the Assert instead of hanging the test.
        /// </summary>
        private static WebUpdateCheck.UpdateCheckDone CheckForUpdate(string Current, params string[] UpdateUrls)
        {
            WebUpdateCheck lCheck = new WebUpdateCheck();
            // Holds -1 cast to the enum until the callback replaces it.
            WebUpdateCheck.UpdateCheckDone lResult = (WebUpdateCheck.UpdateCheckDone)(-1);
            ManualResetEvent lDone = new ManualResetEvent(false);
            lCheck.CurrentVersionNumber = new ExVersion(new Version(Current), false);
            lCheck.UpdateURLs = UpdateUrls;
            // The status is stored before Set, so the waiting thread reads it only after the
            // callback has written it.
            lCheck.cbDoneWithCheck = (Status, Check) => { lResult = Status; lDone.Set(); };
            lCheck.StartUpdateCheck();
            Assert.True(lDone.WaitOne(20000));
            lCheck.Dispose();
            return lResult;
        }

        [Fact]
        public void UpdateCheckDecidesFromTheServersVersions()
        {
            using (LoopbackHttpServer lServer = new LoopbackHttpServer(Context =>
            {
                string lPath = Context.Request.Url.AbsolutePath;
                string lStable = lPath.Contains("stable") ? "2.0.0.0" : lPath.Contains("bad") ? "2.0" : "1.0.0.0";
                string lBeta = lPath.Contains("beta") ? "1.5.0.0" : "1.0.0.0";
                LoopbackHttpServer.Answer(Context, "Program Version: " + lStable + "\r\nBeta Program Version: " + lBeta +
                    "\r\nNormal URL: http://example.invalid/normal\r\nBeta URL: http://example.invalid/beta\r\n");
            }))
            {
                Assert.Equal(WebUpdateCheck.UpdateCheckDone.NewExeUpdate, CheckForUpdate("1.0.0.0", lServer.Url("/stable.txt")));
                Assert.Equal(WebUpdateCheck.UpdateCheckDone.NewBetaExeUpdate, CheckForUpdate("1.0.0.0", lServer.Url("/beta.txt")));
                Assert.Equal(WebUpdateCheck.UpdateCheckDone.NoUpdates, CheckForUpdate("1.0.0.0", lServer.Url("/none.txt")));
                Assert.Equal(WebUpdateCheck.UpdateCheckDone.NoUpdates, CheckForUpdate("3.0.0.0", lServer.Url("/stablebeta.txt")));
                Assert.Equal(WebUpdateCheck.UpdateCheckDone.ErrorCheckForUpdate, CheckForUpdate("1.0.0.0", lServer.Url("/bad.txt")));
                //A dead first address moves on to the next one
                string lDead = "http://127.0.0.1:" + DataTransferTests.FreePort() + "/x.txt";
                // The dead address is a port from DataTransferTests.FreePort.
                Assert.Equal(WebUpdateCheck.UpdateCheckDone.NewExeUpdate, CheckForUpdate("1.0.0.0", lDead, lServer.Url("/stable.txt")));
                Assert.Equal(WebUpdateCheck.UpdateCheckDone.ErrorCheckForUpdate, CheckForUpdate("1.0.0.0", lDead));
                //The same check object started a second time
                WebUpdateCheck lAgain = new WebUpdateCheck { CurrentVersionNumber = new ExVersion(new Version("1.0.0.0"), false), UpdateURLs = new[] { lServer.Url("/stable.txt") } };
                WebUpdateCheck.UpdateCheckDone lAgainResult = WebUpdateCheck.UpdateCheckDone.ErrorCheckForUpdate;
                // An AutoResetEvent clears itself after each WaitOne, so the second round waits
                // for a fresh callback; a ManualResetEvent would stay set and the second wait
                // would pass at once.
                AutoResetEvent lAgainDone = new AutoResetEvent(false);
                lAgain.cbDoneWithCheck = (Status, Check) => { lAgainResult = Status; lAgainDone.Set(); };
                for (int i = 0; i < 2; i++)
                {
                    // Resetting to the error value each round keeps the first round's result from
                    // satisfying the second Assert.
                    lAgainResult = WebUpdateCheck.UpdateCheckDone.ErrorCheckForUpdate;
                    lAgain.StartUpdateCheck();
                    Assert.True(lAgainDone.WaitOne(20000));
                    Assert.Equal(WebUpdateCheck.UpdateCheckDone.NewExeUpdate, lAgainResult);
                }
                lAgain.Dispose();
            }
        }

        /// <summary>
        /// Both the done and the error callback release the wait, and the outcome is read from
        /// DownloadStatus afterwards rather than from which callback fired.
        /// </summary>
        private static HttpDownloader.eDownloadStatus DownloadToFile(string Url, string File)
        {
            HttpDownloader lDownloader = new HttpDownloader();
            ManualResetEvent lDone = new ManualResetEvent(false);
            lDownloader.cbOnDoneWorking = ID => lDone.Set();
            lDownloader.cbOnError = (ID, Error) => lDone.Set();
            lDownloader.DownloadFile(Url, File);
            Assert.True(lDone.WaitOne(20000));
            return lDownloader.DownloadStatus;
        }

        [Fact]
        public void AFileDownloadHoldsAnAnswerWithoutLengthAndFailsOnAShortOne()
        {
            // GetTempFileName creates an empty file that both downloads write into, and it is
            // deleted at the end.
            string lFile = Path.GetTempFileName();
            using (LoopbackHttpServer lServer = new LoopbackHttpServer(Context => LoopbackHttpServer.Answer(Context, "the station list")))
            {
                //HttpListener sends an answer of unset length in chunks, with no Content-Length
                Assert.Equal(HttpDownloader.eDownloadStatus.SuccesfullDownloaded, DownloadToFile(lServer.Url("/list.dat"), lFile));
                Assert.Equal("the station list", File.ReadAllText(lFile));
            }
            //A server that promises more than it sends before it closes
            System.Net.Sockets.TcpListener lShort = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            // Port 0 lets the system pick a free port, which is read back from LocalEndpoint for
            // the address.
            lShort.Start();
            new Thread(() =>
            {
                using (System.Net.Sockets.TcpClient lClient = lShort.AcceptTcpClient())
                {
                    System.Net.Sockets.NetworkStream lStream = lClient.GetStream();
                    // The request is read before the answer is written, so the answer goes out
                    // only after the request has arrived.
                    lStream.Read(new byte[4096], 0, 4096);
                    // The header promises 100 bytes but the body "only this" is 9 bytes, and the
                    // connection closes after them, leaving 91 bytes the download never gets.
                    byte[] lAnswer = System.Text.Encoding.ASCII.GetBytes("HTTP/1.0 200 OK\r\nContent-Length: 100\r\n\r\nonly this");
                    lStream.Write(lAnswer, 0, lAnswer.Length);
                }
            }) { IsBackground = true }.Start();
            Assert.Equal(HttpDownloader.eDownloadStatus.FailedToReadFromRemoteSite, DownloadToFile("http://127.0.0.1:" + ((System.Net.IPEndPoint)lShort.LocalEndpoint).Port + "/list.dat", lFile));
            lShort.Stop();
            File.Delete(lFile);
        }

        [Fact]
        public void StringParsingFallsBackToTheDefault()
        {
            Assert.Equal(42, UtilsString.GetIntFromString("42", 7));
            // A negative number is expected to give the default.
            Assert.Equal(7, UtilsString.GetIntFromString("-42", 7));
            Assert.Equal(7, UtilsString.GetIntFromString("", 7));
            Assert.Equal(7, UtilsString.GetIntFromString(null, 7));
            Assert.Equal(5000000000L, UtilsString.GetLongFromString("5000000000", 7));
            // Exponent notation is expected to give the default rather than 5000000000.
            Assert.Equal(7L, UtilsString.GetLongFromString("5e9", 7));
            Assert.True(UtilsString.GetBoolFromString("True", false));
            Assert.False(UtilsString.GetBoolFromString("False", true));
            // "yes" is neither "True" nor "False", and the expected result equals the default
            // true.
            Assert.True(UtilsString.GetBoolFromString("yes", true));
            // ToString formats with the current culture, so the string carries the local decimal
            // separator.
            Assert.Equal(2.5f, UtilsString.GetFloatFromString(2.5f.ToString(), 1f));
            Assert.Equal(1f, UtilsString.GetFloatFromString("abc", 1f));
        }

        [Fact]
        public void ADownloadSpeedIsMeasuredFromAStartAtZeroBytes()
        {
            TimeLeft lDownload = new TimeLeft();
            lDownload.AddSample(0);
            Thread.Sleep(2100);
            lDownload.AddSample(200000);
            // The expected 100000 equals 200000 bytes over 2 seconds; 200000 over the full 2.1
            // seconds slept would be about 95238.
            Assert.Equal(100000, lDownload.GetBytesPrSec());
        }

        [Fact]
        public void ASimpleXmlRecordKeepsAQuoteInItsText()
        {
            SimpleXML lRecord = new SimpleXML();
            // The new line is read back as row 0 in the second record.
            lRecord.SetItemString(lRecord.AddLine(), "Title", "The \"best\" radio");
            SimpleXML lReadBack = new SimpleXML();
            lReadBack.FromString(lRecord.ToString());
            Assert.Equal("The \"best\" radio", lReadBack.GetItemString(0, "Title"));
        }

        [Fact]
        public void AHotKeyCanUseEveryKey()
        {
            SolreRen.GlobalHotKeys.ShortcutKeySelector lSelector = new SolreRen.GlobalHotKeys.ShortcutKeySelector();
            // OemOpenBrackets is a punctuation key, used here with Control.
            SolreRen.GlobalHotKeys.Constants.stHotKey lKey = new SolreRen.GlobalHotKeys.Constants.stHotKey(System.Windows.Forms.Keys.OemOpenBrackets, SolreRen.GlobalHotKeys.Constants.eKeyModifiers.Control);
            lSelector.SelectedHotKey = lKey;
            Assert.Equal(lKey.Key, lSelector.SelectedHotKey.Key);
            Assert.Equal(lKey.Modifier, lSelector.SelectedHotKey.Modifier);
        }

        [Fact]
        public void VersionNumbersNeedFourNumericParts()
        {
            Assert.True(UtilFunctions.IsValidVersionNumber("1.2.3.4"));
            Assert.False(UtilFunctions.IsValidVersionNumber("1.2.3"));
            Assert.False(UtilFunctions.IsValidVersionNumber("1.2.x.4"));
            Assert.Equal(new Version(0, 0, 0, 1), UtilFunctions.GetVersionFromString("1.2"));
            Assert.Equal("a.mp3", UtilFunctions.GetFileNameShort("C:\\music\\a.mp3"));
            ExVersion lStable = UtilFunctions.GetExVersionFromString("1.2.3.4 stable");
            Assert.False(lStable.IsBeta);
            Assert.True(UtilFunctions.GetExVersionFromString("1.2.3.4 beta").IsBeta);
            Assert.True(new ExVersion("1.2.3.5", false) > lStable);
            ExVersion lNone = null;
            // Comparing a null ExVersion with == and != must give plain answers without throwing.
            Assert.True(lNone == null);
            Assert.True(lStable != null);
        }
    
        [Fact]
        public void TheConsolesTakeTheConsoleOutputAndLogIt()
        {
            TextWriter lRealConsole = Console.Out;
            // A new GUID folder keeps this test's log the only file in it, so GetFiles(lFolder)[0]
            // finds it.
            string lFolder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            try
            {
                RichTextBoxConsole lRich = new RichTextBoxConsole();
                // With ConsoleOverride set, Console output is expected to land in the control's
                // first child.
                lRich.ConsoleOverride = true;
                Console.WriteLine("first line");
                lRich.AddLine("in red", System.Drawing.Color.Red);
                //Braces and backslashes are text, not rich text markup
                Console.Write("{written} ");
                lRich.AddLine("{\"folder\": \"C:\\music\"}");
                Assert.Contains("{written}", lRich.Controls[0].Text);
                Assert.Contains("{\"folder\": \"C:\\music\"}", lRich.Controls[0].Text);
                //Lines past the box's room push out whole lines
                lRich.ClearText();
                // Adds thirty lines, line10 to line39, more than the box is expected to hold.
                for (int i = 10; i < 40; i++)
                {
                    lRich.AddLine("line" + i);
                }
                Assert.Contains("line39", lRich.Controls[0].Text);
                // Every line left must be a whole "lineNN" between line10 and line39, so no
                // cut-off part of a line survives.
                Assert.All(lRich.Controls[0].Text.Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries), Line => Assert.Matches("^line[1-3][0-9]$", Line.Trim()));

                TextBoxConsole lText = new TextBoxConsole();
                lText.LogFile = new LogFileWriter(lFolder, "Test");
                lText.LogToFile = true;
                lText.ConsoleOverride = true;
                Console.WriteLine("second line");
                Assert.Contains("second line", lText.Controls[0].Text);
                Assert.NotNull(lText.Font);
                // The log file is read only after Dispose.
                lText.Dispose();
                Assert.Contains("second line", File.ReadAllText(Directory.GetFiles(lFolder)[0]));
            }
            finally
            {
                Console.SetOut(lRealConsole);
            }
        }
    }
}
