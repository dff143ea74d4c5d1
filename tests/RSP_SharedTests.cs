/*
 * Tests the shared station-list code and the player wrapper. The shared code covered is export and
 * import with merge rules and tag renumbering, the exported text and the top list. Station builds
 * a station with only a high-quality URL; the program and server tests use it as well.
 * StreamServer and PumpUntil are shared helpers. The first serves a playlist and a slow
 * endless-looking stream from a loopback server. The second pumps window messages until a
 * condition holds, so player events and WinForms timers can fire on the test thread.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using RSP_Shared;
using RSP_Shared.Lists;
using RSP_Shared.WMPlayer;
using Xunit;

namespace Tests
{
    public class RSP_SharedTests
    {
        internal static stRadioStation Station(string Name, string Url, eStationStatus Status, ulong Usage = 0, params short[] Tags)
        {
            stRadioStation lStation = new stRadioStation();
            lStation.StationName = Name;
            // Medium and low URLs come from empty strings, so only the high URL makes the station
            // playable unless a test sets another.
            lStation.StationUrlHigh = RSPUtils.GetStationUrlInformation(Url);
            lStation.StationUrlMedium = RSPUtils.GetStationUrlInformation("");
            lStation.StationUrlLow = RSPUtils.GetStationUrlInformation("");
            lStation.StationHomePage = "";
            lStation.Folder = "";
            lStation.StationStatus = Status;
            lStation.Usage = Usage;
            // The params array is copied into a new list, so no tags gives an empty list rather
            // than null.
            lStation.Tags = new List<short>(Tags);
            return lStation;
        }

        [Fact]
        public void AStationListIsExportedAndMergedIntoOtherLists()
        {
            TagsList lServerTags = new TagsList();
            lServerTags.AddItem("Rock", TagsList.eTagType.Content);
            lServerTags.AddItem("English", TagsList.eTagType.Language);
            RadioStations lServerList = new RadioStations();
            // Server tags are numbered 0 = Rock and 1 = English. Station "New" carries {0, 1}, and
            // "Changed" carries {1} with a different URL.
            lServerList.AddItem(Station("New", "http://a/new", eStationStatus.Orginal, 0, 0, 1));
            lServerList.AddItem(Station("Changed", "http://a/changed2", eStationStatus.Orginal, 0, 1));
            lServerList.AddItem(Station("Same", "http://a/same", eStationStatus.Orginal));
            lServerList.AddItem(Station("Mine", "http://a/theirs", eStationStatus.Orginal));
            lServerList.AddItem(Station("Temp", "http://a/temp", eStationStatus.TempStation));
            string lFile = Path.GetTempFileName();
            // The last argument is true, and the export is expected to leave out the TempStation,
            // as the check on "Temp" after import shows.
            new StationExportImporter().WriteCurrentListToFile(lFile, ref lServerList, ref lServerTags, true);

            TagsList lTags = new TagsList();
            // The local list already has English, as a content tag at index 0. Import should turn
            // it into a language tag (TagsUpdated 1) and append Rock at index 1 (TagsAdded 1).
            lTags.AddItem("English", TagsList.eTagType.Content);
            RadioStations lList = new RadioStations();
            // The local copy has a usage count, a folder and a hidden status. These must survive
            // the server update, as checked below.
            stRadioStation lChanged = Station("Changed", "http://a/changed", eStationStatus.OrignalHidden, 12);
            lChanged.Folder = "Favourites";
            lList.AddItem(lChanged);
            lList.AddItem(Station("Same", "http://a/same", eStationStatus.Orginal));
            lList.AddItem(Station("Mine", "http://a/mine", eStationStatus.UnOriginal));
            lList.AddItem(Station("Gone", "http://a/gone", eStationStatus.Orginal));
            // The revision is saved before the import, so the test can check that the import
            // raises it.
            int lRevision = lList.RevisionNumber;

            StationExportImporter.stStationListImporter lStats = new StationExportImporter().ReadListFromFile(lFile, ref lList, ref lTags);
            File.Delete(lFile);

            // New is added, Changed is updated, and Gone (original, but no longer on the server)
            // is removed. Same is unchanged, and Mine is the user's own station, so neither
            // counts.
            Assert.Equal(1, lStats.StationsAdded);
            Assert.Equal(1, lStats.StationsUpdated);
            Assert.Equal(1, lStats.StationsRemoved);
            Assert.Equal(1, lStats.TagsAdded);
            Assert.Equal(1, lStats.TagsUpdated);
            Assert.True(lList.RevisionNumber > lRevision);
            Assert.Equal(-1, lList.GetItemIndex("Gone"));
            Assert.Equal(-1, lList.GetItemIndex("Temp"));
            Assert.Equal("http://a/mine", lList.GetItem("Mine").StationUrlHigh.URL);
            Assert.Equal(eStationStatus.UnOriginal, lList.GetItem("Mine").StationStatus);

            stRadioStation lUpdated = lList.GetItem("Changed");
            Assert.Equal("http://a/changed2", lUpdated.StationUrlHigh.URL);
            Assert.Equal(12UL, lUpdated.Usage);
            Assert.Equal("Favourites", lUpdated.Folder);
            Assert.Equal(eStationStatus.OrignalHidden, lUpdated.StationStatus);
            //English is the first local tag, Rock was added after it
            Assert.Equal(new List<short> { 0 }, lUpdated.Tags);
            Assert.Equal(TagsList.eTagType.Language, lTags.GetItemType(0));
            stRadioStation lNew = lList.GetItem("New");
            Assert.Equal(eStationStatus.Orginal, lNew.StationStatus);
            // Server tags {0, 1} (Rock, English) become local {1, 0}, because Rock was appended at
            // index 1 and English kept index 0.
            Assert.Equal(new List<short> { 1, 0 }, lNew.Tags);
            Assert.Equal("Rock", lTags.GetItem(1).TagName);
        }

        [Fact]
        public void TheExportedTextLeavesOutUserStationsWhenAsked()
        {
            TagsList lTags = new TagsList();
            RadioStations lList = new RadioStations();
            lList.AddItem(Station("Theirs", "http://a/1", eStationStatus.Orginal));
            lList.AddItem(Station("Mine", "http://a/2", eStationStatus.UnOriginal));
            StationExportImporter lExporter = new StationExportImporter();
            // The first argument decides whether UnOriginal stations are included: true keeps
            // "Mine", false drops it.
            string lAll = lExporter.ExportCurrentList(true, false, ref lList, ref lTags);
            Assert.Contains("Mine", lAll);
            Assert.Contains("Theirs", lAll);
            Assert.DoesNotContain("Mine", lExporter.ExportCurrentList(false, false, ref lList, ref lTags));
        }

        [Fact]
        public void TheTopListHasTheMostUsedPlayableStations()
        {
            RadioStations lList = new RadioStations();
            lList.AddItem(Station("Little", "http://a/1", eStationStatus.Orginal, 1));
            lList.AddItem(Station("Most", "http://a/2", eStationStatus.UnOriginal, 9));
            lList.AddItem(Station("Hidden", "http://a/3", eStationStatus.OrignalHidden, 50));
            lList.AddItem(Station("Temp", "http://a/4", eStationStatus.TempStation, 40));
            lList.AddItem(Station("Some", "http://a/5", eStationStatus.Orginal, 5));
            // Hidden (50) and Temp (40) have the highest usage but are left out. Most (9) and Some
            // (5) remain, and Little (1) comes third, so asking for 10 returns only 3.
            List<stRadioStation> lTop = lList.GenerateTopXList(2);
            Assert.Equal(new[] { "Most", "Some" }, lTop.ConvertAll(S => S.StationName).ToArray());
            Assert.Equal(3, lList.GenerateTopXList(10).Count);

            // With an empty high URL and empty medium and low URLs the station is invalid. Any one
            // playable URL, here the low one, is enough to make it valid.
            stRadioStation lNoUrl = Station("None", "", eStationStatus.Orginal);
            Assert.False(RadioStations.IsValidStation(ref lNoUrl));
            lNoUrl.StationUrlLow = RSPUtils.GetStationUrlInformation("http://a/low.pls");
            Assert.True(RadioStations.IsValidStation(ref lNoUrl));
        }

        internal static LoopbackHttpServer StreamServer()
        {
            // Set to null first so the handler can capture the variable. By the time a request
            // arrives, the constructor has returned and lServer holds the server.
            LoopbackHttpServer lServer = null;
            lServer = new LoopbackHttpServer(Context =>
            {
                if (Context.Request.Url.AbsolutePath.EndsWith(".pls"))
                {
                    // This is a one-entry playlist pointing back to this server's /stream, with
                    // the title "Test radio". The player test expects that title as the station
                    // name.
                    LoopbackHttpServer.Answer(Context, "[playlist]\r\nNumberOfEntries=1\r\nFile1=" + lServer.Url("/stream") + "\r\nTitle1=Test radio\r\n");
                    return;
                }
                byte[] lChunk = new byte[4096];
                // 400 zero-filled chunks of 4096 bytes, one every 25 ms, make about 1.6 MB over at
                // least 10 seconds. That is long enough for the player to report playing and
                // bandwidth before the body ends.
                for (int i = 0; i < 400; i++)
                {
                    Context.Response.OutputStream.Write(lChunk, 0, lChunk.Length);
                    Thread.Sleep(25);
                }
                Context.Response.Close();
            });
            return lServer;
        }

        internal static bool PumpUntil(Func<bool> Condition, int Milliseconds)
        {
            // The deadline uses wall-clock time, and the loop sleeps 10 ms between message pumps.
            DateTime lEnd = DateTime.Now.AddMilliseconds(Milliseconds);
            while (!Condition() && DateTime.Now < lEnd)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
            // The condition is checked once more, so one that becomes true at the deadline still
            // counts. With a condition that is always false, the call is simply a pumped wait.
            return Condition();
        }

        [Fact]
        public void PlayingReportsTheStatusesTheMainWindowShows()
        {
            using (LoopbackHttpServer lServer = StreamServer())
            {
                //The player's events come through the window messages of this thread, as in the program
                SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
                WMPWrapper lPlayer = new WMPWrapper();
                List<WMPWrapper.eWMPPlayerStatus> lStatuses = new List<WMPWrapper.eWMPPlayerStatus>();
                lPlayer.eventWMPlayerStatusChanged += Status =>
                {
                    lStatuses.Add(Status);
                    //What MainWindow does when the player says it stopped or failed
                    if (Status == WMPWrapper.eWMPPlayerStatus.Stopped || Status == WMPWrapper.eWMPPlayerStatus.Error)
                    {
                        lPlayer.Stop();
                    }
                };

                // A bare URL with true is expected to play as a TempStation. The wait ends once
                // bandwidth has been reported, which happens after the start and playing statuses.
                lPlayer.PlayStation(lServer.Url("/stream"), true);
                Assert.True(PumpUntil(() => lStatuses.Contains(WMPWrapper.eWMPPlayerStatus.BandwithChange), 15000), string.Join(",", lStatuses));
                Assert.Contains(WMPWrapper.eWMPPlayerStatus.StartPlaying, lStatuses);
                Assert.Contains(WMPWrapper.eWMPPlayerStatus.Playing, lStatuses);
                Assert.True(lPlayer.BandWidth > 0);
                Assert.Equal(eStationStatus.TempStation, lPlayer.CurrentStation.StationStatus);

                //Another station picked while this one plays, as from the buttons: the new one keeps playing
                lStatuses.Clear();
                lPlayer.PlayStation(Station("Listed radio", lServer.Url("/station.pls"), eStationStatus.Orginal));
                // This is checked right after the call without pumping, so the status must be
                // raised synchronously when a playlist station is chosen.
                Assert.Contains(WMPWrapper.eWMPPlayerStatus.GettingStationInformation, lStatuses);
                Assert.True(PumpUntil(() => lStatuses.Contains(WMPWrapper.eWMPPlayerStatus.Playing), 15000), string.Join(",", lStatuses));
                // The test waits one more second so that a late Stopped or Error from the first
                // station would already have changed CurrentStatus.
                PumpUntil(() => false, 1000);
                Assert.Equal(WMPWrapper.eWMPPlayerStatus.Playing, lPlayer.CurrentStatus);
                Assert.Equal("Listed radio", lPlayer.CurrentStation.StationName);
                //One timer reports the playing, once a second: the first station's timer was stopped
                lStatuses.Clear();
                PumpUntil(() => false, 2500);
                // A 2.5-second window at one report per second allows 1 to 3 Playing events. Two
                // running timers would roughly double that.
                Assert.InRange(lStatuses.Count(Status => Status == WMPWrapper.eWMPPlayerStatus.Playing), 1, 3);
                lPlayer.Stop();
                // Stop is expected to set Stopped at once, without pumping.
                Assert.Equal(WMPWrapper.eWMPPlayerStatus.Stopped, lPlayer.CurrentStatus);
                PumpUntil(() => false, 300);

                lStatuses.Clear();
                lPlayer.PlayStation(lServer.Url("/station.pls"), true);
                // The first status raised must be GettingStationInformation, before any pumping.
                Assert.Equal(WMPWrapper.eWMPPlayerStatus.GettingStationInformation, lStatuses[0]);
                Assert.True(PumpUntil(() => lStatuses.Contains(WMPWrapper.eWMPPlayerStatus.Playing), 15000), string.Join(",", lStatuses));
                // The name comes from Title1 in the served playlist.
                Assert.Equal("Test radio", lPlayer.CurrentStation.StationName);
                lPlayer.Stop();
                PumpUntil(() => false, 300);

                lStatuses.Clear();
                // A port from DataTransferTests.FreePort with nothing listening must end in Error
                // within 15 seconds.
                lPlayer.PlayStation("http://127.0.0.1:" + DataTransferTests.FreePort() + "/dead", true);
                Assert.True(PumpUntil(() => lStatuses.Contains(WMPWrapper.eWMPPlayerStatus.Error), 15000), string.Join(",", lStatuses));
                lPlayer.Dispose();
            }
        }
    }
}
