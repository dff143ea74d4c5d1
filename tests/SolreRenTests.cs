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
        private static WebUpdateCheck.UpdateCheckDone CheckForUpdate(string Current, params string[] UpdateUrls)
        {
            WebUpdateCheck lCheck = new WebUpdateCheck();
            WebUpdateCheck.UpdateCheckDone lResult = (WebUpdateCheck.UpdateCheckDone)(-1);
            ManualResetEvent lDone = new ManualResetEvent(false);
            lCheck.CurrentVersionNumber = new ExVersion(new Version(Current), false);
            lCheck.UpdateURLs = UpdateUrls;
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
                Assert.Equal(WebUpdateCheck.UpdateCheckDone.NewExeUpdate, CheckForUpdate("1.0.0.0", lDead, lServer.Url("/stable.txt")));
                Assert.Equal(WebUpdateCheck.UpdateCheckDone.ErrorCheckForUpdate, CheckForUpdate("1.0.0.0", lDead));
            }
        }

        [Fact]
        public void StringParsingFallsBackToTheDefault()
        {
            Assert.Equal(42, UtilsString.GetIntFromString("42", 7));
            Assert.Equal(7, UtilsString.GetIntFromString("-42", 7));
            Assert.Equal(7, UtilsString.GetIntFromString("", 7));
            Assert.Equal(7, UtilsString.GetIntFromString(null, 7));
            Assert.Equal(5000000000L, UtilsString.GetLongFromString("5000000000", 7));
            Assert.Equal(7L, UtilsString.GetLongFromString("5e9", 7));
            Assert.True(UtilsString.GetBoolFromString("True", false));
            Assert.False(UtilsString.GetBoolFromString("False", true));
            Assert.True(UtilsString.GetBoolFromString("yes", true));
            Assert.Equal(2.5f, UtilsString.GetFloatFromString(2.5f.ToString(), 1f));
            Assert.Equal(1f, UtilsString.GetFloatFromString("abc", 1f));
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
        }
    
        [Fact]
        public void TheConsolesTakeTheConsoleOutputAndLogIt()
        {
            TextWriter lRealConsole = Console.Out;
            string lFolder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            try
            {
                RichTextBoxConsole lRich = new RichTextBoxConsole();
                lRich.ConsoleOverride = true;
                Console.WriteLine("first line");
                lRich.AddLine("in red", System.Drawing.Color.Red);

                TextBoxConsole lText = new TextBoxConsole();
                lText.LogFile = new LogFileWriter(lFolder, "Test");
                lText.LogToFile = true;
                lText.ConsoleOverride = true;
                Console.WriteLine("second line");
                Assert.Contains("second line", lText.Controls[0].Text);
                Assert.NotNull(lText.Font);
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
