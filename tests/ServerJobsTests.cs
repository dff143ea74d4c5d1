/*
 * Runs the program's network jobs end to end against local servers and the folders named by
 * StandIns. The jobs are the update check, list download and merge, ListUpdater, crash report
 * submission, station sharing and the site crawler. Each job is started through its own class, and
 * completion is awaited by pumping window messages until its callback or status says it is done.
 * Checks are then made on the returned data or on the newest file written under a StandIns folder.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using AppErrorReport;
using Radio_Stream_Player;
using Radio_Stream_Player.EditStationList;
using RSP_Shared.Lists;
using SolreRen.AutomaticUpdateSystems;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The jobs that reach the servers, against the stand-ins, through the program's own classes
    /// </summary>
    public class ServerJobsTests
    {
        /// <summary>
        /// xUnit creates a new instance for each test, so every test waits here for
        /// StandIns.WaitUntilListening before it runs.
        /// </summary>
        public ServerJobsTests()
        {
            StandIns.WaitUntilListening();
        }

        private static void WaitFor(Func<bool> Condition, int Milliseconds = 20000)
        {
            // The default wait is 20 seconds. A timeout fails the test here instead of letting it
            // go on with missing data.
            Assert.True(RSP_SharedTests.PumpUntil(Condition, Milliseconds));
        }

        private static byte[] Download(string Url)
        {
            HttpDownloader Downloader = new HttpDownloader();
            bool Done = false;
            // Both the done and the error callbacks end the wait, so a failed download shows up in
            // the status assert rather than as a timeout.
            Downloader.cbOnDoneWorking = ID => Done = true;
            Downloader.cbOnError = (ID, Error) => Done = true;
            Downloader.Download(Url);
            WaitFor(() => Done);
            Assert.Equal(HttpDownloader.eDownloadStatus.SuccesfullDownloaded, Downloader.DownloadStatus);
            return Downloader.DownloadedContent;
        }

        private static WebUpdateCheck CheckForUpdates()
        {
            WebUpdateCheck Check = new WebUpdateCheck();
            WebUpdateCheck.UpdateCheckDone Result = WebUpdateCheck.UpdateCheckDone.ErrorCheckForUpdate;
            bool Done = false;
            Check.UpdateURLs = new[] { "http://www.vendor.example/AutoUpdateFiles/RadioStreamPlayer_Update_v6.txt" };
            Check.CurrentVersionNumber = new ExVersion(new Version("6.0.0.0"), false);
            Check.cbDoneWithCheck = (Status, iCheck) => { Result = Status; Done = true; };
            Check.StartUpdateCheck();
            WaitFor(() => Done);
            Assert.Equal(WebUpdateCheck.UpdateCheckDone.NoUpdates, Result);
            return Check;
        }

        [Fact]
        public void TheUpdateCheckLeadsToTheStationAndTranslationLists()
        {
            WebUpdateCheck Check = CheckForUpdates();

            // What ListUpdater does with the answer: the station list merged, the translation list unpacked
            string ListFile = Path.GetTempFileName();
            // The list URL item can hold several addresses separated by '|'. Only the first one is
            // downloaded here.
            File.WriteAllBytes(ListFile, Download(Check.GetExtraItemString("StationListDownloadUrl").Split('|')[0]));
            RadioStations Stations = new RadioStations();
            TagsList Tags = new TagsList();
            StationExportImporter.stStationListImporter Stats = new StationExportImporter().ReadListFromFile(ListFile, ref Stations, ref Tags);
            File.Delete(ListFile);
            Assert.Equal(8, Stats.StationsAdded);
            // The local lists start empty, so every station in the file counts as added: 8 for the
            // served list.
            Assert.Equal(Stations.Count, Stats.StationsAdded);
            Assert.True(Stats.TagsAdded > 0);

            // The translation list is downloaded gzip-compressed and read as text after
            // decompressing it in memory.
            using (GZipStream Unzip = new GZipStream(new MemoryStream(Download(Check.GetExtraItemString("TranslationListUrl"))), CompressionMode.Decompress))
            using (StreamReader Reader = new StreamReader(Unzip))
            {
                string Translations = Reader.ReadToEnd();
                // The version inside the file must match the version the update information
                // announces.
                Assert.Contains("ListVersion=" + Check.GetExtraItemString("TranslationListVersion"), Translations);
                Assert.Contains("[English]", Translations);
            }
        }

        [Fact]
        public void TheListUpdaterClearsTheListErrorOnceTheStationListIsMerged()
        {
            ProgramTests.LoadProgramData();
            LocalDB.StationList.Clear();
            // The list error is set first, so the final assert shows that the merge cleared it.
            LocalDB.ErrorInList = true;
            // Update information whose first station list address doesn't answer: the stand-in's comes next
            string Information = Encoding.UTF8.GetString(Download("http://www.vendor.example/AutoUpdateFiles/RadioStreamPlayer_Update_v6.txt"))
                .Replace("StationListDownloadUrl: ", "StationListDownloadUrl: http://127.0.0.1:" + DataTransferTests.FreePort() + "/StationList.zip|");
            WebUpdateCheck Check = new WebUpdateCheck { CurrentVersionNumber = new ExVersion(new Version("6.0.0.0"), false) };
            // This server returns the edited update information for every path. The check finishes
            // inside the using block, so the server is closed before ListUpdater starts its
            // downloads.
            using (LoopbackHttpServer Server = new LoopbackHttpServer(Context => LoopbackHttpServer.Answer(Context, Information)))
            {
                bool Checked = false;
                Check.UpdateURLs = new[] { Server.Url("/update.txt") };
                Check.cbDoneWithCheck = (Status, iCheck) => Checked = true;
                Check.StartUpdateCheck();
                WaitFor(() => Checked);
            }
            // The forced update makes the updater fetch the station list even though the version
            // is current.
            ListUpdater Updater = new ListUpdater(Check) { ForceRadioListUpdate = true };
            // The updater ends with a message box: closed as soon as it is open
            System.Windows.Forms.Timer CloseMessages = new System.Windows.Forms.Timer { Interval = 100 };
            CloseMessages.Tick += (sender, e) =>
            {
                foreach (Form Open in Application.OpenForms.Cast<Form>().Where(Open => Open != Updater).ToList())
                {
                    Open.Close();
                }
            };
            CloseMessages.Start();
            Updater.Show();
            // The test expects the updater to dispose itself when it has finished, which ends the
            // wait.
            WaitFor(() => Updater.IsDisposed);
            CloseMessages.Dispose();
            // The station list was cleared above, so 8 stations means the list from the second
            // address was merged.
            Assert.Equal(8, LocalDB.StationList.Count);
            Assert.False(LocalDB.ErrorInList);
        }

        [Fact]
        public void ACrashReportIsSubmittedAndTheOldReportsDeleted()
        {
            string AppData = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(AppData);
            // Files already in the crash folder from earlier runs are counted, so the check below
            // compares against that number rather than zero.
            int Kept = Directory.Exists(StandIns.Folder("crash")) ? Directory.GetFiles(StandIns.Folder("crash")).Length : 0;
            SubmitError Submit = new SubmitError();
            Submit.HostApplicationDataFolder = AppData;
            Submit.ApplicationName = "Radio_Stream_Player";
            Submit.ApplicationVersion = "6.0.0.0";
            Submit.BackgroundCheckForOldFiles(); // none yet
            Submit.AddExeception(new InvalidOperationException("test crash"), "from the tests");
            string Reports = AppData + "\\ErrorReports";
            // AddExeception is expected to store exactly one report file under ErrorReports in the
            // data folder.
            Assert.Single(Directory.GetFiles(Reports));

            // A second instance on the same folder finds the stored report and sends it. The wait
            // ends when the report folder is empty again.
            new SubmitError { HostApplicationDataFolder = AppData, ApplicationName = "Radio_Stream_Player", ApplicationVersion = "6.0.0.0" }.BackgroundCheckForOldFiles();
            WaitFor(() => Directory.GetFiles(Reports).Length == 0);
            // The newest file by last write time is taken as the report just received.
            string Newest = Directory.GetFiles(StandIns.Folder("crash")).OrderBy(File.GetLastWriteTime).Last();
            Assert.True(Directory.GetFiles(StandIns.Folder("crash")).Length > Kept);
            Assert.Contains("test crash", File.ReadAllText(Newest));

            // the instance that checked before its report was added sends that report as well
            Submit.AddExeception(new InvalidOperationException("second crash"), "from the tests");
            Submit.SendErrorReport(false);
            WaitFor(() => Directory.GetFiles(Reports).Length == 0);
            Newest = Directory.GetFiles(StandIns.Folder("crash")).OrderBy(File.GetLastWriteTime).Last();
            Assert.Contains("second crash", File.ReadAllText(Newest));
        }

        [Fact]
        public void SharedStationsReachTheServer()
        {
            RadioStations Stations = new RadioStations();
            TagsList Tags = new TagsList();
            Stations.AddItem(RSP_SharedTests.Station("My shared station", "http://www.vendor.example/Streams/Mine", eStationStatus.UnOriginal));
            StationSyncer Syncer = new StationSyncer("6.0.0.0", "hash", "Tester", "http://tester.example");
            // Connecting is the starting value, so the wait ends only at Done or Error. The assert
            // after it then tells the two apart.
            StationSyncer.eSyncerStatus Last = StationSyncer.eSyncerStatus.Connecting;
            Syncer.cbSyncStatus = (Status, Details) => Last = Status;
            Syncer.StartListSync(ref Stations, ref Tags, StationSyncer.eSyncType.SendFullList);
            WaitFor(() => Last == StationSyncer.eSyncerStatus.Done || Last == StationSyncer.eSyncerStatus.Error);
            Assert.Equal(StationSyncer.eSyncerStatus.Done, Last);
            string Newest = Directory.GetFiles(StandIns.Folder("share")).OrderBy(File.GetLastWriteTime).Last();
            Assert.Contains("My shared station", File.ReadAllText(Newest));
        }

        [Theory]
        [InlineData("www.vendor.example/Site/")]
        [InlineData("errorreport.example/Site/")] // a host name without www, on this machine as well
        public void FindStationsCrawlsTheSiteForPlaylists(string Site)
        {
            WebSpider Spider = new WebSpider();
            System.Collections.Generic.List<string> Found = new System.Collections.Generic.List<string>();
            // The lock allows the crawler's callbacks to add to the list from more than one
            // thread.
            Spider.cbNewStationFound = Url => { lock (Found) Found.Add(Url); };
            Spider.UrlsEndingWeAreLookingFor = new string[] { ".asx", ".pls", ".m3u" };
            bool Done = false;
            Spider.cbSearchingFinnished = () => Done = true;
            Spider.SearchWebsiteForStations(Site);
            WaitFor(() => Done);
            // Dispose runs before the asserts, so the crawler has stopped before the list is read.
            Spider.Dispose();
            Assert.Contains(Found, Url => Url.EndsWith("SiteRock.pls"));
            Assert.Contains(Found, Url => Url.EndsWith("SiteJazz.m3u"));
            Assert.Contains(Found, Url => Url.EndsWith("SitePop.asx"));
            // The secure playlist must be reported with its full https address, not changed to
            // http.
            Assert.Contains("https://www.vendor.example/Stations/SiteSecure.pls", Found);
            // linked from the fourth page, whose end is cut off inside an image tag
            Assert.Contains(Found, Url => Url.EndsWith("SiteDeep.pls"));
        }
    }
}
