/*
 * Drives the program's windows, translation system, settings, local database and custom controls
 * through their public members and named child controls. It checks what a user would see or what
 * gets stored. LoadProgramData resets the static LocalDB and MainWindow.TranSystem to one known
 * state: two tags and three stations. Most tests call it first, because these statics are shared
 * by every test in the process, including ServerJobsTests. Controls are reached by their designer
 * names through Find. Where the code under test opens message boxes, a WinForms timer closes every
 * other open form while messages are being pumped.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Radio_Stream_Player;
using Radio_Stream_Player.EditStationList;
using RSP_Shared;
using RSP_Shared.Lists;
using SolreRen.Controls;
using SolreRen.GlobalHotKeys;
using Xunit;

namespace Tests
{
    public class ProgramTests
    {
        /// <summary>
        /// This is one new folder under the temp path for the whole process, so every
        /// LoadProgramData call writes into the same place.
        /// </summary>
        private static readonly string gDataFolder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());

        /// <summary>
        /// The translations and a station list as the program has them after a start
        /// </summary>
        internal static void LoadProgramData()
        {
            Directory.CreateDirectory(gDataFolder);
            string Translations = gDataFolder + "\\RadioStreamPlayer_Translations.dat";
            // The translations are copied from the test output folder into the data folder, so
            // that whatever the translation system writes beside its file stays out of the build
            // output.
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "RadioStreamPlayer_Translations.dat"), Translations, true);
            MainWindow.TranSystem.TranslationFile = Translations;
            // This fails the calling test at once if the copied file has no English section.
            Assert.True(MainWindow.TranSystem.SetLanguage("English"));
            if (MainWindow.gWMPWrapper == null)
            {
                // The wrapper is created only on the first call and then reused by every later
                // test.
                MainWindow.gWMPWrapper = new RSP_Shared.WMPlayer.WMPWrapper();
            }
            LocalDB.SetDefaultSettings();
            LocalDB.StationList.Clear();
            LocalDB.TagList.Clear();
            // The tag indices follow the order they are added: Rock is 0 (content) and English is
            // 1 (language). The station tag lists below refer to these numbers.
            LocalDB.TagList.AddItem("Rock", TagsList.eTagType.Content);
            LocalDB.TagList.AddItem("English", TagsList.eTagType.Language);
            // Station's arguments after the status are the usage and then the tags. Here "Rock
            // radio" gets usage 3 and tags {0, 1}, and "My radio" below gets usage 1 and tag {1}.
            stRadioStation Rock = RSP_SharedTests.Station("Rock radio", "http://www.vendor.example/Stations/Rock.pls", eStationStatus.Orginal, 3, 0, 1);
            Rock.Folder = "Rock";
            LocalDB.StationList.AddItem(Rock);
            LocalDB.StationList.AddItem(RSP_SharedTests.Station("My radio", "http://www.vendor.example/Streams/Mine", eStationStatus.UnOriginal, 1, 1));
            LocalDB.StationList.AddItem(RSP_SharedTests.Station("Temporary", "http://www.vendor.example/Streams/Temp", eStationStatus.TempStation));
            // The top list is built from the stations just added, so windows that show it have
            // data.
            LocalDB.TopXList = LocalDB.StationList.GenerateTopXList(3);
        }

        [Fact]
        public void TheLocalDatabaseIsWrittenAndReadBack()
        {
            LoadProgramData();
            LocalDB.FileName = gDataFolder + "\\RadioStations.dat";
            LocalDB.AppSettings.TopXCount = 7;
            LocalDB.AppSettings.PreferedStreamQuality = ePrefedStationQuality.Low;
            LocalDB.AppSettings.FilterContent = new List<short> { 0 };
            // These settings are set to values other than their defaults, so a read that fell back
            // to SetDefaultSettings would fail the asserts below.
            LocalDB.WriteFile();

            LocalDB.StationList.Clear();
            // The list and settings are cleared before ReadFile, so every value checked afterwards
            // must have come from the file.
            LocalDB.SetDefaultSettings();
            LocalDB.ReadFile();
            Assert.False(LocalDB.ErrorInList);
            Assert.Equal(2, LocalDB.StationList.Count);
            // The TempStation entry is expected to be left out of the file, which is why the count
            // is 2 and not 3.
            Assert.Equal(-1, LocalDB.StationList.GetItemIndex("Temporary"));
            stRadioStation Rock = LocalDB.StationList.GetItem("Rock radio");
            Assert.Equal("Rock", Rock.Folder);
            Assert.Equal(3UL, Rock.Usage);
            Assert.Equal(new List<short> { 0, 1 }, Rock.Tags);
            Assert.Equal(eStationStatus.UnOriginal, LocalDB.StationList.GetItem("My radio").StationStatus);
            Assert.Equal(7, LocalDB.AppSettings.TopXCount);
            Assert.Equal(ePrefedStationQuality.Low, LocalDB.AppSettings.PreferedStreamQuality);
            Assert.Equal(new List<short> { 0 }, LocalDB.AppSettings.FilterContent);
        }

        [Fact]
        public void TheWindowsAndDialogsOpen()
        {
            LoadProgramData();
            // Each form is shown, given one message pump to process its Load, checked for
            // visibility, then closed and disposed before the next one.
            Form[] Forms = { new Settings(), new TagEditor(), new FilterSelectors(), new MainEditStationList(), new FindStation(),
                new AboutBox(), new SubmiterInformation(), new DesktopForm(40), new MiniVolumeChanger(40) };
            foreach (Form Dialog in Forms)
            {
                Dialog.Show();
                Application.DoEvents();
                Assert.True(Dialog.Visible, Dialog.GetType().Name);
                Dialog.Close();
                Dialog.Dispose();
            }
            Assert.Equal("About Radio Stream Player", new AboutBox().Text);
        }

        [Fact]
        public void EveryTextTheCodeAsksForIsTranslated()
        {
            LoadProgramData();
            // The source tree is found four folders above the test output folder. Only calls with
            // a literal key are matched, optionally with a single space inside the brackets, so
            // keys built at run time are not checked.
            string Sources = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../src"));
            IEnumerable<string> Keys = Directory.GetFiles(Sources, "*.cs", SearchOption.AllDirectories)
                .SelectMany(File => Regex.Matches(System.IO.File.ReadAllText(File), @"GetTranslation\( ?""([^""]*)"" ?\)").Cast<Match>())
                .Select(Found => Found.Groups[1].Value).Distinct();
            // This guards against a wrong path or pattern, which would otherwise find nothing and
            // let the loop pass without checking anything.
            Assert.NotEmpty(Keys);
            foreach (string Key in Keys)
            {
                Assert.DoesNotContain("No translation found", MainWindow.TranSystem.GetTranslation(Key));
            }
        }

        [Fact]
        public void ATranslationKeepsItsLinesOnTheNextStart()
        {
            LoadProgramData();
            string FirstRun = MainWindow.TranSystem.GetTranslation("FirstRunMessage");
            // This makes sure the text really has a line break, so the comparison below tests that
            // the break survives the second start.
            Assert.Contains(Environment.NewLine, FirstRun);
            //A later start reads the fast translation file the first one wrote
            TranslationSystem Later = new TranslationSystem();
            Later.TranslationFile = MainWindow.TranSystem.TranslationFile;
            Assert.True(Later.SetLanguage("English"));
            Assert.Equal(FirstRun, Later.GetTranslation("FirstRunMessage"));
        }

        private static T Find<T>(Form Window, string Name) where T : Control
        {
            // Searches the whole control tree and takes the first match. The test fails with an
            // exception if the name is missing or the type differs.
            return (T)Window.Controls.Find(Name, true)[0];
        }

        [Fact]
        public void TheHotKeyOfTheCheckedActionIsSavedWhenTheSettingsClose()
        {
            LoadProgramData();
            Settings Window = new Settings();
            Window.Show();
            // The checked radio button picks the action that the hot key selector is editing, here
            // the mute action.
            Find<RadioButton>(Window, "rbMute").Checked = true;
            Find<ShortcutKeySelector>(Window, "skHotKey").SelectedHotKey = new SolreRen.GlobalHotKeys.Constants.stHotKey(Keys.P, SolreRen.GlobalHotKeys.Constants.eKeyModifiers.Alt);
            // The values are read only after Close, because the test expects the selector's key to
            // be stored when the window closes.
            Window.Close();
            Assert.Equal(Keys.P, LocalDB.AppSettings.HotKeyMute.Key);
            Assert.Equal(SolreRen.GlobalHotKeys.Constants.eKeyModifiers.Alt, LocalDB.AppSettings.HotKeyMute.Modifier);
        }

        [Fact]
        public void TheStationEditorAddsStationsOnceAndRemovesOnlyEmptyFolders()
        {
            LoadProgramData();
            MainEditStationList Editor = new MainEditStationList();
            Editor.Show();
            TreeView Tree = Find<TreeView>(Editor, "tvStationList");
            // The editor's messages are closed as soon as they are open
            Timer CloseMessages = new Timer { Interval = 100 };
            CloseMessages.Tick += (sender, e) =>
            {
                foreach (Form Open in Application.OpenForms.Cast<Form>().Where(Open => Open != Editor).ToList())
                {
                    Open.Close();
                }
            };
            // WinForms timer ticks only run while messages are pumped, for example inside a modal
            // box opened by PerformClick or in DoEvents.
            CloseMessages.Start();
            // The first name is new. The second is already used by a station from LoadProgramData,
            // so it exercises the duplicate case.
            foreach (string Name in new[] { "New radio", "My radio" })
            {
                // With no node selected, the new station starts outside any folder.
                Tree.SelectedNode = null;
                Find<Button>(Editor, "bAddStation").PerformClick();
                Find<TextBox>(Editor, "tbStationName").Text = Name;
                Find<TextBox>(Editor, "tbStationUrlHigh").Text = "http://www.vendor.example/Streams/New";
                // One content tag is selected before saving, with the same choice for both names.
                Find<ListBox>(Editor, "lbTagsContent").SelectedIndex = 0;
                Find<Button>(Editor, "bSaveStation").PerformClick();
                Application.DoEvents();
            }
            CloseMessages.Dispose();
            Assert.Equal("http://www.vendor.example/Streams/New", LocalDB.StationList.GetItem("New radio").StationUrlHigh.URL);
            // a name already in the list is refused, not written over the station that has it
            Assert.Equal("http://www.vendor.example/Streams/Mine", LocalDB.StationList.GetItem("My radio").StationUrlHigh.URL);
            Assert.Equal(1, Tree.Nodes.Cast<TreeNode>().Count(Node => Node.Text == "My radio"));

            // Single also checks that exactly one top-level node is the Rock folder. That folder
            // holds "Rock radio".
            StationTreeNode Rock = Tree.Nodes.Cast<StationTreeNode>().Single(Node => Node.Text == "Rock");
            StationTreeNode Empty = new StationTreeNode { Text = "Empty", IsFolder = true };
            // A folder whose only child is the placeholder item counts as empty. The Rock folder
            // still holds a real station.
            Empty.Nodes.Add(new StationTreeNode { Text = "Empty Folder", IsEmtyItem = true });
            Tree.Nodes.Add(Empty);
            foreach (StationTreeNode Folder in new[] { Rock, Empty })
            {
                Tree.SelectedNode = Folder;
                Find<Button>(Editor, "bRemoveFolder").PerformClick();
            }
            Assert.Contains(Rock, Tree.Nodes.Cast<TreeNode>());
            Assert.DoesNotContain(Empty, Tree.Nodes.Cast<TreeNode>());
            Editor.Close();
            Editor.Dispose();
        }

        [Fact]
        public void ALanguageIsFoundInAnyLetterCaseAndAMissingOneLeavesTheTexts()
        {
            LoadProgramData();
            string Folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(Folder);
            // The test works on its own copy of the translation file in a new folder, apart from
            // the one MainWindow.TranSystem uses.
            File.Copy(MainWindow.TranSystem.TranslationFile, Folder + "\\Translations.dat");
            TranslationSystem Translations = new TranslationSystem();
            Translations.TranslationFile = Folder + "\\Translations.dat";
            // The lowercase name must still match the "English" section.
            Assert.True(Translations.SetLanguage("english"));
            Assert.Equal("Add station", Translations.GetTranslation("AddStation"));
            // GetLanguageList is called between the two SetLanguage calls, so the failed lookup
            // below runs after it.
            Translations.GetLanguageList();
            // An unknown language returns false, and the texts loaded for English are expected to
            // stay in use.
            Assert.False(Translations.SetLanguage("Klingon"));
            Assert.Equal("Add station", Translations.GetTranslation("AddStation"));
        }

        [Fact]
        public void TheStationsMenuFilterFollowsTheChosenTags()
        {
            LoadProgramData();
            // German becomes tag 2 (language), after Rock = 0 and English = 1 from
            // LoadProgramData. As the test fills them, the second list holds content tags to show
            // and the third holds language tags.
            LocalDB.TagList.AddItem("German", TagsList.eTagType.Language);
            List<short> English = new List<short> { 1 };
            List<short> German = new List<short> { 2 };
            List<short> None = new List<short>();
            List<short> Rock = new List<short> { 0 };
            List<short> StationTags = new List<short> { 0, 1 };
            // Empty filters show every station.
            Assert.True(RSPUtils.ShouldShowStation(ref StationTags, ref None, ref None, ref LocalDB.TagList));
            Assert.True(RSPUtils.ShouldShowStation(ref StationTags, ref Rock, ref English, ref LocalDB.TagList));
            // The station's only language is English (1), so a German-only filter hides it.
            Assert.False(RSPUtils.ShouldShowStation(ref StationTags, ref None, ref German, ref LocalDB.TagList));
            //A station without language tags is not filtered by language
            List<short> OnlyContent = new List<short> { 0 };
            Assert.True(RSPUtils.ShouldShowStation(ref OnlyContent, ref Rock, ref German, ref LocalDB.TagList));
        }

        private class TestTrackBar : ColorTrackBar
        {
            /// <summary>
            /// The test calls the protected OnMouseDown directly, standing in for a left-button
            /// press at (X, Y).
            /// </summary>
            public void Press(int X, int Y) { OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, X, Y, 0)); }
        }

        [Fact]
        public void TheVolumeBarMovesOnlyWhenTheUserMovesIt()
        {
            TestTrackBar Bar = new TestTrackBar { Size = new Size(108, 10), TrackerSize = 8, Minimum = 0, Maximum = 100 };
            int Changes = 0;
            Bar.ValueChanged += (sender, e) => Changes++;
            // Values set in code are clamped to Minimum and Maximum without raising ValueChanged,
            // as Changes staying 0 shows.
            Bar.Value = 150;
            Assert.Equal(100, Bar.Value);
            Bar.Value = -3;
            Assert.Equal(0, Bar.Value);
            Assert.Equal(0, Changes);

            // Pressing at x = 107, the right edge of the 108-wide bar, gives 100. Pressing at x =
            // 54, the middle, gives 50. Each press that changes the value raises ValueChanged
            // once.
            Bar.Press(107, 5);
            Assert.Equal(100, Bar.Value);
            Bar.Press(54, 5);
            Assert.Equal(50, Bar.Value);
            Assert.Equal(2, Changes);
            // Pressing again at the same place leaves the value unchanged and raises no event.
            Bar.Press(54, 5);
            Assert.Equal(2, Changes);

            // With the maximum at the top, y = 0 gives 100 and y = 107 gives 0. This checks that
            // the vertical direction is reversed.
            TestTrackBar Vertical = new TestTrackBar { Size = new Size(10, 108), TrackerSize = 8, BarOrientation = Orientations.Vertical, MaximumValueSide = Poles.Top };
            Vertical.Press(5, 0);
            Assert.Equal(100, Vertical.Value);
            Vertical.Press(5, 107);
            Assert.Equal(0, Vertical.Value);
        }

        private class TestHotkeys : GlobalHotkeys
        {
            public void Press(int ID)
            {
                // Builds a message on the instance's window handle with the ID as WParam and
                // passes it straight to the protected WndProc, so no real key press is needed.
                Message Hotkey = Message.Create(Handle, 0x0312, (IntPtr)ID, IntPtr.Zero);
                WndProc(ref Hotkey);
            }
        }

        [Fact]
        public void AHotKeyCallsItsCallback()
        {
            TestHotkeys Hotkeys = new TestHotkeys();
            List<string> Pressed = new List<string>();
            Assert.True(Hotkeys.RegisterHotKey(new Constants.stHotKey(Keys.M, Constants.eKeyModifiers.Control), () => Pressed.Add("mute")));
            Assert.True(Hotkeys.RegisterHotKey(new Constants.stHotKey(Keys.S, Constants.eKeyModifiers.Control), () => Pressed.Add("stop")));
            // IDs follow registration order: 1 is Ctrl+M (mute) and 2 is Ctrl+S (stop). ID 9 was
            // never registered and must call nothing, so the expected order is stop, then mute.
            Hotkeys.Press(2);
            Hotkeys.Press(1);
            Hotkeys.Press(9);
            Assert.Equal(new[] { "stop", "mute" }, Pressed);
            Hotkeys.Dispose();
        }

        [Fact]
        public void AWindowSticksToTheScreenEdge()
        {
            Form Window = new Form { StartPosition = FormStartPosition.Manual, Location = new Point(300, 300), Size = new Size(200, 100) };
            Window.Show();
            // The object is not kept in a variable. The test relies on it continuing to react to
            // the window's moves after construction.
            new StickyWindow(Window) { StickOnMove = true, StickToScreen = true };
            Rectangle Screen = System.Windows.Forms.Screen.FromControl(Window).WorkingArea;
            // A window 8 pixels from the working area's left edge is expected to snap to that
            // edge. One 50 pixels from the right edge is expected to stay where it was put.
            Window.Location = new Point(Screen.Left + 8, 300);
            Assert.Equal(Screen.Left, Window.Left);
            Window.Location = new Point(Screen.Right - Window.Width - 50, 300);
            Assert.Equal(Screen.Right - Window.Width - 50, Window.Left);
            Window.Close();
        }
    }
}
