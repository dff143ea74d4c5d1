/*
 * Runs the player's main window, which ties the local station database, the translation system and
 * the media player wrapper together. The constructor finds and loads the data and translation
 * files, wires up events and creates the wrapper. The Shown handler then handles a first run after
 * an install or upgrade, builds the top-station list and the Stations menu, and starts a
 * background update check. Play requests from the top buttons, menu items, hotkeys, the tray menu
 * and the desktop form all go through PlayStation to the wrapper, and the wrapper's status events
 * come back through cbWMPWrapperStateChanged to refresh the labels, titles and tray icon.
 * Minimizing hides the window behind a tray icon whose menu borrows the Stations menu. Any list
 * change ends in ReloadStationInformation or BuildRadioStationMenu.
 */
using System.Collections.Generic;
using System;
using System.Text;
using System.Threading;
using System.Diagnostics;
using System.IO;
using System.Timers;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using System.Management;
using System.Reflection;
using SolreRen.GlobalHotKeys;
using SolreRen.UtilityClasses;
using SolreRen.AutomaticUpdateSystems;
using RSP_Shared;
using RSP_Shared.Lists;
using RSP_Shared.WMPlayer;
using AppErrorReport;

namespace Radio_Stream_Player
{
    public partial class MainWindow : Form
    {
        public const bool gIsBetaRelease = false;
        /// <summary>
        /// Title given to the form and the tray icon when playback stops, and used as the prefix
        /// while station information is being fetched.
        /// </summary>
        private const string ConstTitleText = "RadioStream Player";

        /// <summary>
        /// Set in the constructor from the executing assembly's version and written into error
        /// reports as the application version.
        /// </summary>
        internal static ExVersion gAppVersion;

        /// <summary>
        /// Shared by the whole program. GetLocalFilePaths sets its file path, and its ErrorInList
        /// flag decides whether the form is translated and whether the lists must be downloaded
        /// again.
        /// </summary>
        public static TranslationSystem TranSystem = new TranslationSystem();

        //WMP
        public static WMPWrapper gWMPWrapper;
        /// <summary>
        /// Null while global hotkeys are off. HookGlobalHotkeys fills it, and UnhookGlobalHotkeys
        /// disposes it and sets it back to null.
        /// </summary>
        private GlobalHotkeys gGlobalHotKeys;

        //Desktop form
        private DesktopForm gDesktopForm;

        //Mini Volume Changer
        private MiniVolumeChanger gMiniVolumeChanger;
        /// <summary>
        /// Set when a play request starts and again when the wrapper reports StartPlaying. The
        /// Playing status shows the time elapsed since then, and StopPlaying adds that time to the
        /// station's total play time.
        /// </summary>
        private DateTime gStationPlayStartTime;

        //Start up
        private string gStartUpArg;

        /// <summary>
        /// Tray context menu items. TranslateForm creates them with translated text, and the
        /// constructor falls back to English text when translations are unusable. They must exist
        /// before Shown runs, because Shown and the status handlers set Checked and Enabled on
        /// them.
        /// </summary>
        private ToolStripMenuItem miNoticeMenuShowMainWindow;
        private ToolStripMenuItem miNoticeMenuShowDesktopForm;
        private ToolStripMenuItem miNoticeMenuMuteSound;
        private ToolStripMenuItem miNoticeMenuStop;
        private ToolStripMenuItem miNoticeMenuExit;
        /// <summary>
        /// Blocks a second update check while one is running. It is cleared on the early return in
        /// DoBackGroundUpdateCheck or at the end of cbNewUpdateReady.
        /// </summary>
        private bool gIsDoingUpdateCheck;
        /// <summary>
        /// Set when reloading the station data fails just before a restart. After that,
        /// WriteLocalDB and the closing cleanup do nothing, so broken in-memory data is not written
        /// over the files.
        /// </summary>
        private bool gCriticalInternalError;
        /// <summary>
        /// Set at the start of FormClosing so that an update check finishing late returns before it
        /// touches the form.
        /// </summary>
        private bool gShuttingDown;
        /// <summary>
        /// Suffix added to the form title and the tray text while muted. It stays empty until
        /// TranslateForm builds it, so nothing is added in the untranslated fallback mode.
        /// </summary>
        private string gMutedText;

        public MainWindow()
        {
            // Must come first, because every later step touches the designer controls.
            InitializeComponent();

            // Sets LocalDB.FileName and TranSystem.TranslationFile, and may set their error flags.
            // LocalDB.ReadFile below depends on this path.
            GetLocalFilePaths();

            gMutedText = "";

            // Element 0 is the executable path, so element 1 is the first real argument, such as a
            // stream file opened through a file association. Shown plays it once.
            string[] lAppArgs = Environment.GetCommandLineArgs();
            if (lAppArgs != null && lAppArgs.Length > 1)
            {
                gStartUpArg = lAppArgs[1];
            }
            else
            {
                gStartUpArg = null;
            }

            gAppVersion = new ExVersion(Assembly.GetExecutingAssembly().GetName().Version, false);
            // The file is read only if a usable path was found. If reading throws, the list is
            // marked broken, the exception is added to an error report, and the data file is
            // deleted, so the next start falls back to the .bak copy in GetLocalFilePaths.
            if (!LocalDB.ErrorInList)
            {
                try
                {
                    LocalDB.ReadFile();
                }
                catch (Exception ex)
                {
                    LocalDB.ErrorInList = true;
                    SubmitError lNewError = new SubmitError();
                    lNewError.HostApplicationDataFolder = Application.CommonAppDataPath;
                    lNewError.ApplicationName = Assembly.GetExecutingAssembly().GetName().Name;
                    lNewError.ApplicationVersion = gAppVersion.ToString();
                    lNewError.CloseApplicationWhenDone = false;
                    lNewError.AddExeception(ex, "Handled exception in read local data");

                    UtilFunctions.DeleteFile(LocalDB.FileName);
                }
            }
            else
            {
                // With no usable station data the language is forced to English and the
                // translations are also marked broken, so the form keeps its designer text and
                // Shown goes straight to a forced update check.
                TranSystem.SetLanguage("English");
                TranSystem.ErrorInList = true;
            }

            // Translations are used only when the list loaded without error and its version is
            // above 1.0.0.0. Otherwise the English tray items are built here, since TranslateForm,
            // which normally creates them, is skipped.
            if (!TranSystem.ErrorInList && TranSystem.ListVersion > new Version(1, 0, 0, 0))
            {
                TranslateForm();
            }
            else
            {
                TranSystem.ErrorInList = true;
                miNoticeMenuShowMainWindow = new ToolStripMenuItem("Show main window", null, NotifyIcon_ShowWindow);
                miNoticeMenuShowDesktopForm = new ToolStripMenuItem("Show desktop window", null, FormEnableDesktopForm);
                miNoticeMenuMuteSound = new ToolStripMenuItem("Mute", null, NotifyIcon_ClickMute);
                miNoticeMenuStop = new ToolStripMenuItem("Stop", null, NotifyIcon_ClickStop);
                miNoticeMenuExit = new ToolStripMenuItem("Exit", null, NotifyIcon_ExitProgram);
            }

            // Replaces the designer icon with the one from the resource file. UpdateNoticeIcon
            // later chooses between this icon and its stopped and muted forms for the tray.
            Icon = (Icon)Radio_Stream_Player.Resources.Resource.ResourceManager.GetObject("RadioIcon");

            // Gives the UI thread a readable name, which shows up in debuggers and thread lists.
            Thread.CurrentThread.Name = "Radio Stream Player - Main thread";

            // The handlers are attached after InitializeComponent, so setting the designer slider
            // value to 50 does not call the wrapper, which does not exist yet.
            this.ctVolume.ValueChanged += new ColorTrackBar.ValueChangedEventHandler(ctVolume_ValueChanged);
            this.FormClosing += new FormClosingEventHandler(MainWindow_FormClosing);
            this.Resize += new EventHandler(MainWindow_Resize);
            this.Shown += new EventHandler(MainWindow_Shown);
            this.MouseWheel += new MouseEventHandler(MainWindow_MouseWheel);

            this.gNotifyIcon.MouseDoubleClick += new MouseEventHandler(g_NotifyIcon_MouseDoubleClick);
            this.gNotifyIcon.MouseClick += new MouseEventHandler(g_NotifyIcon_MouseClick);

            // Every status change of the player comes back through cbWMPWrapperStateChanged, which
            // updates the labels, title and tray icon.
            gWMPWrapper = new WMPWrapper();
            gWMPWrapper.eventWMPlayerStatusChanged += new WMPWrapper.WMPPlayerStatus(cbWMPWrapperStateChanged);

            // Hotkeys are registered only when the saved setting enables them. ShowSettingsForm
            // registers or removes them later when the setting changes.
            if (LocalDB.AppSettings.GlobalHotkeys)
            {
                HookGlobalHotkeys();
            }
        }

        /// <summary>
        /// A positive wheel delta means scrolling up. ChangeVolume(bool) already sets the slider
        /// and the wrapper, and the returned value is assigned to the slider again.
        /// </summary>
        private void MainWindow_MouseWheel(object sender, MouseEventArgs e)
        {
            if (e.Delta > 0)
            {
                ctVolume.Value = ChangeVolume(true);
            }
            else
            {
                ctVolume.Value = ChangeVolume(false);
            }
        }

        private void MainWindow_Shown(object sender, EventArgs e)
        {
            // The menu strip is set to the professional renderer when the reported OS name
            // contains "Windows 2000". Everywhere else it keeps the system renderer from the
            // designer.
            if (RSPUtils.GetMachineOS().Contains("Windows 2000"))
            {
                gMenuStrip.RenderMode = ToolStripRenderMode.Professional;
            }

            // If either list is broken, all normal setup is skipped and a forced update check is
            // run. Since ErrorInList is set, cbNewUpdateReady will open the list updater.
            if (LocalDB.ErrorInList || TranSystem.ErrorInList)
            {
                DoBackGroundUpdateCheck(true);
            }
            else
            {
                Version lCurrentProgramVersion = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;

                // A program version newer than the last one recorded counts as a first run after
                // an install or upgrade. The update timestamp is deleted so the check is not
                // skipped, the translation file is refreshed, the user is asked about the guide,
                // the version is recorded, and the settings dialog is shown.
                if (lCurrentProgramVersion > LocalDB.AppSettings.LastVersionSettingsShown)
                {
                    //Delete the automatic update check file
                    DeleteLastAutoUpateFile();

                    //Do check to see if this is a new install, and if the trans file is updated
                    string lTestFile = Application.StartupPath + "\\RadioStreamPlayer_Translations.dat";
                    // The copy shipped next to the executable replaces the per-user translation
                    // file only if IsLanguageFileNewer reports it as newer. Then the translations
                    // are reloaded and applied to the form.
                    if (File.Exists(lTestFile))
                    {
                        bool lCopyFile = TranSystem.IsLanguageFileNewer(TranSystem.TranslationFile, lTestFile);
                        if (lCopyFile)
                        {
                            //Update the local trans file
                            File.Copy(lTestFile, TranSystem.TranslationFile, true);

                            TranSystem.ClearAndReloadTranslations();

                            TranslateForm();
                        }
                    }

                    //First time run
                    string lCaption = TranSystem.GetTranslation("FirstRunTitle");
                    string lMessage = TranSystem.GetTranslation("FirstRunMessage");

                    bool lShowFirstRunWebPage = false;

                    if (MessageBox.Show(lMessage, lCaption, MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.Yes)
                    {
                        lShowFirstRunWebPage = true;
                    }

                    // The settings value is copied out, changed and assigned back, so the settings
                    // form opened next and later saves see the new version.
                    LocalDB.stSettings lSettings = LocalDB.AppSettings;
                    lSettings.LastVersionSettingsShown = lCurrentProgramVersion;
                    LocalDB.AppSettings = lSettings;

                    // The settings dialog opens before the browser, so the guide page only appears
                    // after the user has closed it.
                    ShowSettingsForm();

                    if (lShowFirstRunWebPage)
                    {
                        OpenOnlineHowGuidePage();
                    }

                    // Runs the database checks once after the first-run steps, before the top list
                    // is built from the station list.
                    LocalDB.DoLocalDBChecks();
                }

                //Do normal station fill
                LocalDB.TopXList = LocalDB.StationList.GenerateTopXList(LocalDB.AppSettings.TopXCount);

                // A large slider stretches from its own left edge to the column of value labels.
                // With the designer positions that is 173 - 9 = 164 pixels. Otherwise it matches
                // the Stop button width of 75. ShowSettingsForm repeats this after the settings
                // change.
                if (LocalDB.AppSettings.LargeVolumeSlider)
                {
                    ctVolume.Size = new System.Drawing.Size(lBandwithText.Location.X - ctVolume.Location.X, ctVolume.Size.Height);
                }
                else
                {
                    ctVolume.Size = new System.Drawing.Size(this.bStop.Size.Width, ctVolume.Size.Height);
                }

                //Do update check
                DoBackGroundUpdateCheck(false);

                //Build menu list
                BuildRadioStationMenu(false);

                //Set prefered quality
                gWMPWrapper.PreferedStreamQuality = LocalDB.AppSettings.PreferedStreamQuality;
            }

            //Set desktop form value
            miNoticeMenuShowDesktopForm.Checked = LocalDB.AppSettings.ShowDesktopForm;

            //All kind of stuff
            if (!TranSystem.ErrorInList && !LocalDB.ErrorInList)
            {
                // The last saved volume is restored only when both lists loaded. Otherwise the
                // slider keeps its designer value of 50.
                ctVolume.Value = LocalDB.AppSettings.LastVolumeSetting;

                if (LocalDB.AppSettings.StartMinimized)
                {
                    this.WindowState = FormWindowState.Minimized;
                }
            }

            //If started over windows explorer or file assosiation
            if (gStartUpArg != null)
            {
                gWMPWrapper.PlayStation(gStartUpArg, true);
                gStartUpArg = null;
            }
        }

        private void MainWindow_Resize(object sender, EventArgs e)
        {
            // Minimizing moves the window to the tray through ShowNoticeIcon. Going back to Normal
            // hides the tray icon if it is showing. ShowMainWindow also hides it when restoring
            // from the tray menu.
            switch (WindowState)
            {
                case FormWindowState.Minimized:
                    GC.SuppressFinalize(this);
                    ShowNoticeIcon();
                    break;
                case FormWindowState.Normal:
                    if (gNotifyIcon != null && gNotifyIcon.Visible)
                    {
                        gNotifyIcon.Visible = false;
                        GC.ReRegisterForFinalize(this);
                    }
                    break;
            }
        }

        //Hook/unhok global keys
        private void HookGlobalHotkeys()
        {
            gGlobalHotKeys = new GlobalHotkeys();

            gGlobalHotKeys.RegisterHotKey(LocalDB.AppSettings.HotKeyMute, new GlobalHotkeys.NoParms(this.cbGlobalHotKeysMute));
            gGlobalHotKeys.RegisterHotKey(LocalDB.AppSettings.HotKeyStop, new GlobalHotkeys.NoParms(this.cbGlobalHotKeysStop));
            gGlobalHotKeys.RegisterHotKey(LocalDB.AppSettings.HotKeyVolumeUp, new GlobalHotkeys.NoParms(this.cbGlobalHotKeysVolumeUp));
            gGlobalHotKeys.RegisterHotKey(LocalDB.AppSettings.HotKeyVolumeDwn, new GlobalHotkeys.NoParms(this.cbGlobalHotKeysVolumeDwn));
            gGlobalHotKeys.RegisterHotKey(LocalDB.AppSettings.HotKeyPlayTopX1, new GlobalHotkeys.NoParms(this.cbGlobalHotKeysPlayerTopX1));
            gGlobalHotKeys.RegisterHotKey(LocalDB.AppSettings.HotKeyPlayTopX2, new GlobalHotkeys.NoParms(this.cbGlobalHotKeysPlayerTopX2));
            gGlobalHotKeys.RegisterHotKey(LocalDB.AppSettings.HotKeyPlayTopX3, new GlobalHotkeys.NoParms(this.cbGlobalHotKeysPlayerTopX3));
        }

        /// <summary>
        /// Safe to call when hotkeys were never hooked, because a null field just returns.
        /// </summary>
        private void UnhookGlobalHotkeys()
        {
            if (gGlobalHotKeys == null)
            {
                return;
            }

            gGlobalHotKeys.Dispose();
            gGlobalHotKeys = null;
        }

        //Callbacks for hot keys
        private void cbGlobalHotKeysMute()
        {
            MuteSound();
        }

        private void cbGlobalHotKeysStop()
        {
            StopPlaying();
        }

        /// <summary>
        /// ChangeVolume(bool) updates the slider as well as the player, so the window stays in step
        /// with the hotkey.
        /// </summary>
        private void cbGlobalHotKeysVolumeUp()
        {
            ChangeVolume(true);
        }

        private void cbGlobalHotKeysVolumeDwn()
        {
            ChangeVolume(false);
        }

        /// <summary>
        /// Plays whatever station the first top button holds at the time. That follows the latest
        /// BuildRadioStationMenu, even when the button is hidden.
        /// </summary>
        private void cbGlobalHotKeysPlayerTopX1()
        {
            PlayStation(bTop1Station.Station);
        }

        private void cbGlobalHotKeysPlayerTopX2()
        {
            PlayStation(bTop2Station.Station);
        }

        private void cbGlobalHotKeysPlayerTopX3()
        {
            PlayStation(bTop3Station.Station);
        }

        /// <summary>
        /// Applies translated text to every caption and menu item, builds the muted suffix and
        /// creates the tray menu items. It is called from the constructor, after a newer
        /// translation file is copied in on first run, and after the language changes in settings.
        /// </summary>
        private void TranslateForm()
        {
            this.ResumeLayout(true);

            bMute.Text = TranSystem.GetTranslation("Mute");
            bStop.Text = TranSystem.GetTranslation("Stop");
            lVolume.Text = TranSystem.GetTranslation("Volume");
            lPlayingStation.Text = TranSystem.GetTranslation("StationName");
            lPlayStatus.Text = TranSystem.GetTranslation("Status");
            lBandwith.Text = TranSystem.GetTranslation("BandwithUsage");
            lPlayTime.Text = TranSystem.GetTranslation("PlayedTime");
            lTopStations.Text = TranSystem.GetTranslation("MostPlayedStation");
            miHelpToolStrip.Text = TranSystem.GetTranslation("Help");
            miVisitSolreRencomToolStrip.Text = TranSystem.GetTranslation("VistSolreRen.com");
            miUpdateCheckToolStrip.Text = TranSystem.GetTranslation("UpdateCheck");
            miAboutToolStrip.Text = TranSystem.GetTranslation("About");
            miStationsToolStrip.Text = TranSystem.GetTranslation("Station");
            miFiltersSelector.Text = TranSystem.GetTranslation("SelectFilterTags");
            miEdittaglist.Text = TranSystem.GetTranslation("TagEditor");
            miOptionToolStrip.Text = TranSystem.GetTranslation("Option");
            miEditStationListToolStrip.Text = TranSystem.GetTranslation("Editstationlist");
            miSettings.Text = TranSystem.GetTranslation("Settings");
            miExitToolStrip.Text = TranSystem.GetTranslation("Exit");
            miVisitOnlineGuideToolStrip.Text = TranSystem.GetTranslation("VisitOnlineGuide");
            // If the translation of "Muted" is "Muted", the suffix is " (Muted)", which is 8
            // characters. The unmute code removes exactly that many characters again.
            gMutedText = " (" + TranSystem.GetTranslation("Muted") + ")";

            // New item objects replace the earlier ones, so they start enabled and unchecked.
            // ShowNoticeIcon clears and adds the items again on each minimize, so the tray menu
            // picks up the new ones.
            miNoticeMenuShowMainWindow = new ToolStripMenuItem(TranSystem.GetTranslation("ShowMainWindow"), null, NotifyIcon_ShowWindow);
            miNoticeMenuShowDesktopForm = new ToolStripMenuItem(TranSystem.GetTranslation("ShowDesktopWindow"), null, FormEnableDesktopForm);
            miNoticeMenuMuteSound = new ToolStripMenuItem(TranSystem.GetTranslation("MuteSound"), null, NotifyIcon_ClickMute);
            miNoticeMenuStop = new ToolStripMenuItem(TranSystem.GetTranslation("Stop"), null, NotifyIcon_ClickStop);
            miNoticeMenuExit = new ToolStripMenuItem(TranSystem.GetTranslation("Exit"), null, NotifyIcon_ExitProgram);

            // Translated captions change the label widths, so the value labels and top buttons are
            // laid out again.
            ResizeForm();

            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Places each value label one pixel to the right of its caption. For example, a caption at
        /// x 87 that is 72 pixels wide puts its value at x 160. Then the three top buttons get one
        /// shared width: the largest of the heading label and the three auto-sized buttons.
        /// </summary>
        private void ResizeForm()
        {
            //Set this based on every label text

            //Position labels that shows the text
            lPlayingStationText.Location = new Point(lPlayingStation.Location.X + 1 + lPlayingStation.Width, lPlayingStation.Location.Y);
            lPlayStatusText.Location = new Point(lPlayStatus.Location.X + 1 + lPlayStatus.Width, lPlayStatus.Location.Y);
            lBandwithText.Location = new Point(lBandwith.Location.X + 1 + lBandwith.Width, lBandwith.Location.Y);
            lPlayTimeText.Location = new Point(lPlayTime.Location.X + 1 + lPlayTime.Width, lPlayTime.Location.Y);

            //Resize the 3 buttons
            int TopStationButtonWidth = lTopStations.Width;
            if (TopStationButtonWidth < bTop1Station.Width)
            {
                TopStationButtonWidth = bTop1Station.Width;
            }

            if (TopStationButtonWidth < bTop2Station.Width)
            {
                TopStationButtonWidth = bTop2Station.Width;
            }

            if (TopStationButtonWidth < bTop3Station.Width)
            {
                TopStationButtonWidth = bTop3Station.Width;
            }

            //set width
            bTop1Station.Width = TopStationButtonWidth;
            bTop2Station.Width = TopStationButtonWidth;
            bTop3Station.Width = TopStationButtonWidth;
        }

        /// <summary>
        /// Maps each player status onto the controls. Reconnecting and Paused change nothing.
        /// Stopped and Error both go through StopPlaying.
        /// </summary>
        private void cbWMPWrapperStateChanged(WMPWrapper.eWMPPlayerStatus NewStatus)
        {
            switch (NewStatus)
            {
                case WMPWrapper.eWMPPlayerStatus.Reconnecting:
                    {
                        break;
                    }
                // Playing is reported repeatedly. Each report refreshes the played-time label from
                // gStationPlayStartTime, so a start 90 seconds ago gives a span of 1 minute 30
                // seconds to format.
                case WMPWrapper.eWMPPlayerStatus.Playing:
                    {
                        //Get the station
                        stRadioStation lCurrentPlayingStation = gWMPWrapper.CurrentStation;

                        //What should we do
                        if (lCurrentPlayingStation.StationStatus == RSP_Shared.Lists.eStationStatus.TempStation)
                        {
                            llStationHomePage.Text = TranSystem.GetTranslation("AddStationToList");
                            llStationHomePage.Visible = true;
                        }

                        lPlayTimeText.Text = UtilFunctions.GetTimeSpanString(DateTime.Now - gStationPlayStartTime);
                        break;
                    }
                // The start time is reset here, so the played time counts from when audio actually
                // starts and not from the connect request in PlayStation.
                case WMPWrapper.eWMPPlayerStatus.StartPlaying:
                    {
                        if (!gbPlayControl.Enabled)
                        {
                            gbPlayControl.Enabled = true;
                        }

                        gStationPlayStartTime = DateTime.Now;
                        lPlayStatusText.Text = TranSystem.GetTranslation("Playing");
                        UpdateNoticeIcon();
                        break;
                    }
                case WMPWrapper.eWMPPlayerStatus.Buffering:
                    {
                        // The buffering percentage from the wrapper is appended, giving text such
                        // as the translated "Buffering" followed by " (40%)".
                        lPlayStatusText.Text = TranSystem.GetTranslation("Buffering") + " (" + gWMPWrapper.BufferingProgress + "%)";

                        break;
                    }
                case WMPWrapper.eWMPPlayerStatus.BandwithChange:
                    {
                        //get current bytes and calculated kbits
                        int lCurrentBandwithInKbits = gWMPWrapper.BandWidth / 1000;

                        lBandwithText.Text = lCurrentBandwithInKbits + " Kbps";
                        break;
                    }
                case WMPWrapper.eWMPPlayerStatus.VolumeChanged:
                    {
                        // Copies the player volume back into the slider through ChangeVolume(int).
                        // The slider handler then sees equal values and does not call the player
                        // again.
                        ChangeVolume(gWMPWrapper.Volume);
                        break;
                    }
                case WMPWrapper.eWMPPlayerStatus.MuteChanged:
                    {
                        if (gWMPWrapper.Muted)
                        {
                            miNoticeMenuMuteSound.Checked = true;

                            // Muting appends the suffix to both the form title and the tray text.
                            this.Text = this.Text + gMutedText;
                            gNotifyIcon.Text = gNotifyIcon.Text + gMutedText;
                        }
                        else
                        {
                            miNoticeMenuMuteSound.Checked = false;

                            // Unmuting removes as many trailing characters as the suffix holds.
                            // For example, "Jazz FM (Muted)" is 15 characters, and removing the
                            // last 8 leaves "Jazz FM". Nothing is removed unless one of the texts
                            // is longer than the suffix.
                            if (this.Text.Length > gMutedText.Length || gNotifyIcon.Text.Length > gMutedText.Length)
                            {
                                this.Text = this.Text.Remove(this.Text.Length - gMutedText.Length, gMutedText.Length);
                                gNotifyIcon.Text = gNotifyIcon.Text.Remove(gNotifyIcon.Text.Length - gMutedText.Length, gMutedText.Length);
                            }
                        }

                        break;
                    }
                case WMPWrapper.eWMPPlayerStatus.TitleChanged:
                    {
                        string lStationTitle = gWMPWrapper.StationTitle;
                        // Windows Forms rejects tray icon text longer than 63 characters, so the
                        // title is cut to its first 55 before it is put on the tray icon, the form
                        // and the label.
                        if (lStationTitle.Length > 55)
                        {
                            lStationTitle = lStationTitle.Remove(55);
                        }

                        this.Text = lStationTitle;
                        gNotifyIcon.Text = lStationTitle;
                        lPlayingStationText.Text = lStationTitle;
                        break;
                    }
                case WMPWrapper.eWMPPlayerStatus.Error:
                    {
                        // A player error is handled like a stop: play time is recorded, the labels
                        // are cleared and the controls are disabled.
                        StopPlaying();

                        UpdateNoticeIcon();

                        //Error playing
                        break;
                    }
                case WMPWrapper.eWMPPlayerStatus.Stopped:
                    {
                        StopPlaying();

                        UpdateNoticeIcon();

                        break;
                    }
                case WMPWrapper.eWMPPlayerStatus.Paused:
                    {
                        break;
                    }
                case WMPWrapper.eWMPPlayerStatus.GettingStationInformation:
                    {
                        // The controls are enabled here already, so Stop is usable while a
                        // playlist is being resolved.
                        gbPlayControl.Enabled = true;

                        lPlayStatusText.Text = TranSystem.GetTranslation("GettingStationInformation");

                        Text = ConstTitleText + " " + TranSystem.GetTranslation("GettingStationInformation");

                        // Forces an immediate repaint, so the new status shows while the UI thread
                        // is busy fetching.
                        Update();

                        break;
                    }
                case WMPWrapper.eWMPPlayerStatus.FailedGettingStationInformation:
                    {
                        // Shown when the wrapper could not read the station information. The UI
                        // stays as it was.
                        string lMessageCaption = TranSystem.GetTranslation("ErrorInPlsFileTitle");
                        string lMessage = TranSystem.GetTranslation("ErrorInPlsFileMsg");

                        MessageBox.Show(lMessage, lMessageCaption);
                        break;
                    }
            }
        }

        //Do clean up
        private void MainWindow_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The current slider value is stored so it is saved with the database below.
            LocalDB.AppSettings.LastVolumeSetting = ctVolume.Value;

            // Set before the cleanup, so an update callback arriving during shutdown returns at
            // once.
            gShuttingDown = true;

            // StopPlaying runs before WriteLocalDB so that the play time it adds to the station
            // list gets saved. After a critical error all of this is skipped and the files stay as
            // they are.
            if (!gCriticalInternalError)
            {
                //stop playing and disable stream
                StopPlaying();

                //Write local storage
                WriteLocalDB();

                //Dispose WMP wrapper
                gWMPWrapper.Dispose();
            }
        }

        /// <summary>
        /// Rebuilds the Stations menu and the three top buttons from LocalDB. In normal order the
        /// top-X stations come first, then a separator, then folders, then stations with no folder.
        /// With ReverseList set, for the tray menu, the folders and loose stations come first and
        /// the filtered top-X stations follow after a separator at the end.
        /// </summary>
        private void BuildRadioStationMenu(bool ReverseList)
        {
            //stop form updating
            this.SuspendLayout();

            //Clear current items
            if (miStationsToolStrip.DropDownItems.Count != 0)
            {
                // The menu is emptied first, so each rebuild starts fresh and entries are never
                // duplicated.
                miStationsToolStrip.DropDownItems.Clear();
            }

            //Overlapping
            MenuItemRadioStation lNewMenuItem;
            if (!ReverseList)
            {
                foreach (stRadioStation lStation in LocalDB.TopXList)
                {
                    lNewMenuItem = new MenuItemRadioStation();
                    // Menu items are named with a "MenuItem" prefix, while the top buttons below
                    // use the bare station name.
                    lNewMenuItem.Name = "MenuItem" + lStation.StationName;
                    lNewMenuItem.Text = lStation.StationName;
                    lNewMenuItem.Click += new EventHandler(this.StationListStationClicked);
                    lNewMenuItem.Station = lStation;

                    miStationsToolStrip.DropDownItems.Add(lNewMenuItem);
                }
                //Lets add some extra
                miStationsToolStrip.DropDownItems.Add(new ToolStripSeparator());
            }

            //Fill the first 3 with the new stuff
            if (LocalDB.TopXList.Count >= 1)
            {
                stRadioStation lStation = LocalDB.TopXList[0];

                bTop1Station.Name = lStation.StationName;
                bTop1Station.Text = lStation.StationName;
                bTop1Station.Station = lStation;
                bTop1Station.Visible = true;
            }
            else
            {
                bTop1Station.Visible = false;
            }

            if (LocalDB.TopXList.Count >= 2)
            {
                stRadioStation lStation = LocalDB.TopXList[1];

                bTop2Station.Name = lStation.StationName;
                bTop2Station.Text = lStation.StationName;
                bTop2Station.Station = lStation;
                bTop2Station.Visible = true;
            }
            else
            {
                bTop2Station.Visible = false;
            }

            if (LocalDB.TopXList.Count >= 3)
            {
                stRadioStation lStation = LocalDB.TopXList[2];

                bTop3Station.Name = lStation.StationName;
                bTop3Station.Text = lStation.StationName;
                bTop3Station.Station = lStation;
                bTop3Station.Visible = true;
            }
            else
            {
                bTop3Station.Visible = false;
            }

            // If the top list already holds every station, the folders and remaining stations add
            // nothing, so layout is resumed and the method returns early.
            if (LocalDB.StationList.Count <= LocalDB.TopXList.Count)
            {
                this.ResumeLayout(true);
                //resume drawing
                return;
            }
            else
            {
                //Now lets build the net TopXmenu
                string[] lFoldersInList = LocalDB.StationList.GetFolderList();

                // Folder items are created in the same order as lFoldersInList, so the index
                // DoesFolderExist returns points at the matching menu item.
                ArrayList lTempMenuItemFolders = new ArrayList(lFoldersInList.Length);

                //Build folder list
                for (int lCur = 0; lCur < lFoldersInList.Length; lCur++)
                {
                    MenuItemRadioStation lNewFolder = new MenuItemRadioStation();
                    lNewFolder.Text = lFoldersInList[lCur];
                    lNewFolder.Name = lFoldersInList[lCur];
                    lNewFolder.IsFolder = true;

                    lTempMenuItemFolders.Add(lNewFolder);
                }

                //Add stations into folder
                RSP_Shared.Lists.stRadioStation lTempStation;
                for (int lCur = 0; lCur < LocalDB.StationList.Count; lCur++)
                {
                    lTempStation = LocalDB.StationList.GetItem(lCur);
                    // Only stations with a folder are placed here. Temporary stations and stations
                    // rejected by the content and language filters are left out.
                    if (lTempStation.Folder.Length != 0)
                    {
                        //Show in list
                        if (lTempStation.StationStatus != eStationStatus.TempStation && 
                            RSPUtils.ShouldShowStation(ref lTempStation.Tags, ref LocalDB.AppSettings.FilterContent, ref LocalDB.AppSettings.FilterLang, ref LocalDB.TagList))
                        {
                            MenuItemRadioStation lNewStation = new MenuItemRadioStation();
                            lNewStation.Name = lTempStation.StationName;
                            lNewStation.Text = lTempStation.StationName;
                            lNewStation.Station = lTempStation;
                            lNewStation.Click += new EventHandler(this.StationListStationClicked);

                            //Find folder where to put it
                            int lCurFolder = DoesFolderExist(lTempStation.Folder, ref lFoldersInList);
                            ((MenuItemRadioStation)(lTempMenuItemFolders[lCurFolder])).DropDownItems.Add(lNewStation);
                        }
                    }
                }

                //Add folders
                foreach (MenuItemRadioStation lFolder in lTempMenuItemFolders)
                {
                    // A folder with no visible station is never added, so a folder whose stations
                    // are all filtered out disappears from the menu.
                    if (lFolder.DropDownItems.Count != 0)
                    {
                        miStationsToolStrip.DropDownItems.Add(lFolder);
                    }
                }

                //Add stations not in folder
                for (int lCur = 0; lCur < LocalDB.StationList.Count; lCur++)
                {
                    lTempStation = LocalDB.StationList.GetItem(lCur);
                    if (lTempStation.StationStatus != eStationStatus.TempStation &&
                        lTempStation.Folder.Length == 0 &&
                        RSPUtils.ShouldShowStation(ref lTempStation.Tags, ref LocalDB.AppSettings.FilterContent, ref LocalDB.AppSettings.FilterLang, ref LocalDB.TagList))
                    {
                        //Show in list
                        lNewMenuItem = new MenuItemRadioStation();
                        lNewMenuItem.Name = "MenuItem" + lTempStation.StationName;
                        lNewMenuItem.Text = lTempStation.StationName;
                        lNewMenuItem.Click += new EventHandler(this.StationListStationClicked);
                        lNewMenuItem.Station = lTempStation;

                        //Add to menu
                        miStationsToolStrip.DropDownItems.Add(lNewMenuItem);
                    }
                }

                if (ReverseList == true)
                {
                    //Lets add the first 3 again
                    miStationsToolStrip.DropDownItems.Add(new ToolStripSeparator());

                    // Unlike the top entries in normal order, these reversed top entries are
                    // checked against the tag filters.
                    for (int lCur = 0; lCur < LocalDB.TopXList.Count; lCur++)
                    {
                        lTempStation = LocalDB.TopXList[lCur];

                        if (RSPUtils.ShouldShowStation(ref lTempStation.Tags, ref LocalDB.AppSettings.FilterContent, ref LocalDB.AppSettings.FilterLang, ref LocalDB.TagList))
                        {
                            //Add it again                    
                            lNewMenuItem = new MenuItemRadioStation();
                            lNewMenuItem.Name = "MenuItem" + lTempStation.StationName;
                            lNewMenuItem.Text = lTempStation.StationName;
                            lNewMenuItem.Click += new EventHandler(this.StationListStationClicked);
                            lNewMenuItem.Station = lTempStation;

                            //Add to menu
                            miStationsToolStrip.DropDownItems.Add(lNewMenuItem);
                        }
                    }
                }

                //resume formating and paint controls
                this.ResumeLayout(true);
                // The station names on the top buttons may have changed their auto-sized widths,
                // so the buttons are made equal in width again.
                ResizeForm();
            }
        }

        /// <summary>
        /// Linear search with the == operator, which for strings is an exact, case-sensitive
        /// comparison. Returns the zero-based position of the first match, or -1 when there is
        /// none.
        /// </summary>
        private int DoesFolderExist(string FolderName, ref string[] MyList)
        {
            int lCur = 0;
            foreach (string lFolder in MyList)
            {
                if (lFolder == FolderName)
                {
                    return lCur;
                }
                lCur++;
            }

            return -1;
        }

        private void GetLocalFilePaths()
        {
            // Settings start from defaults, so they hold usable values even if no file is ever
            // read.
            LocalDB.SetDefaultSettings();

            string lOldBetaFile = Application.UserAppDataPath + "\\RadioStations_beta.dat";

            string lLocalFile = Application.UserAppDataPath + "\\RadioStations.dat";
            string lLocalXmlFile = Application.UserAppDataPath + "\\RadioStations.xml";
            string lBackupFile = lLocalFile + ".bak";

            //Read file if found
            if (File.Exists(lLocalFile))
            {
                LocalDB.FileName = lLocalFile;
            }
            else if (File.Exists(lBackupFile))
            {
                //Read this
                try
                {
                    // The target cannot exist in this branch, so a copy that does not overwrite is
                    // enough. If it fails, the list is marked broken but keeps the normal path.
                    File.Copy(lBackupFile, lLocalFile);
                    LocalDB.FileName = lLocalFile;
                }
                catch (Exception ex)
                {
                    SubmitError lNewError = new SubmitError();
                    lNewError.HostApplicationDataFolder = Application.CommonAppDataPath;
                    lNewError.ApplicationName = Assembly.GetExecutingAssembly().GetName().Name;
                    lNewError.ApplicationVersion = gAppVersion.ToString();
                    lNewError.CloseApplicationWhenDone = false;
                    lNewError.AddExeception(ex, "Handled exception in when trying to restore old backup");

                    LocalDB.FileName = lLocalFile;
                    LocalDB.ErrorInList = true;
                }
            }
            else if (File.Exists(lOldBetaFile))
            {
                try
                {
                    File.Copy(lOldBetaFile, lLocalFile);
                    LocalDB.FileName = lLocalFile;
                }
                catch (Exception ex)
                {
                    SubmitError lNewError = new SubmitError();
                    lNewError.HostApplicationDataFolder = Application.CommonAppDataPath;
                    lNewError.ApplicationName = Assembly.GetExecutingAssembly().GetName().Name;
                    lNewError.ApplicationVersion = gAppVersion.ToString();
                    lNewError.CloseApplicationWhenDone = false;
                    lNewError.AddExeception(ex, "Handled exception in when trying to restore old backup");

                    LocalDB.FileName = lLocalFile;
                    LocalDB.ErrorInList = true;
                }
            }
            else if (File.Exists(lLocalXmlFile))
            {
                LocalDB.FileName = lLocalXmlFile;
            }
            else
            {
                LocalDB.FileName = lLocalFile;
                LocalDB.ErrorInList = true;
            }

            string lTranslationFile = Application.UserAppDataPath + "\\RadioStreamPlayer_Translations.dat";

            // The per-user translation file is preferred. If only the copy next to the executable
            // exists, it is copied into the per-user folder, and the file path is set below in
            // both cases.
            if (File.Exists(lTranslationFile))
            {
                TranSystem.TranslationFile = lTranslationFile;
            }
            else if (File.Exists(Application.StartupPath + "\\RadioStreamPlayer_Translations.dat"))
            {
                //Copy it to app path
                string lSourceFile = Application.StartupPath + "\\RadioStreamPlayer_Translations.dat";
                File.Copy(lSourceFile, lTranslationFile);
            }

            // Still missing after the copy attempt means there are no translations. The
            // constructor then keeps the English defaults.
            if (!File.Exists(lTranslationFile))
            {
                TranSystem.ErrorInList = true;
            }

            TranSystem.TranslationFile = lTranslationFile;
        }

        /// <summary>
        /// Shared click handler for the three top buttons. The sender must be a ButtonRadioStation,
        /// because its Station field is what gets played.
        /// </summary>
        private void ButtonStationClicked(object sender, EventArgs e)
        {
            ButtonRadioStation lSender = (ButtonRadioStation)sender;
            PlayStation(lSender.Station);
        }

        private void StationListStationClicked(object sender, EventArgs e)
        {
            MenuItemRadioStation lSender = (MenuItemRadioStation)sender;
            PlayStation(lSender.Station);
        }

        /// <summary>
        /// Resets the playback labels, enables the controls and tray items, sets up the home-page
        /// link, bumps the usage count, passes the station to the wrapper, restores the saved
        /// volume and refreshes the tray icon.
        /// </summary>
        private void PlayStation(stRadioStation Station)
        {
            this.gStationPlayStartTime = DateTime.Now;

            lPlayStatusText.Text = TranSystem.GetTranslation("Connecting");

            gbPlayControl.Enabled = true;

            lPlayTimeText.Text = "";

            miNoticeMenuMuteSound.Enabled = true;
            miNoticeMenuStop.Enabled = true;

            // A saved station with a home page shows that address. A saved station without one
            // hides the link. A temporary station shows the translated offer to add it to the
            // list.
            if (Station.StationStatus != eStationStatus.TempStation && !string.IsNullOrEmpty(Station.StationHomePage))
            {
                llStationHomePage.Text = Station.StationHomePage;
                llStationHomePage.Visible = true;
            }
            else if (Station.StationStatus != eStationStatus.TempStation && string.IsNullOrEmpty(Station.StationHomePage))
            {
                this.llStationHomePage.Visible = false;
            }
            else
            {
                llStationHomePage.Text = TranSystem.GetTranslation("AddStationToList");
                llStationHomePage.Visible = true;
            }

            //update usage
            if (Station.Usage < ulong.MaxValue)
            {
                Station.Usage = Station.Usage + 1;
            }

            //Now play station
            gWMPWrapper.PlayStation(Station);

            //Update volume
            ctVolume.Value = LocalDB.AppSettings.LastVolumeSetting;

            //update menu
            UpdateNoticeIcon();
        }

        /// <summary>
        /// Overload used by the desktop form, which sends only a name. A name not found in the
        /// station list is ignored and nothing happens.
        /// </summary>
        private void PlayStation(string StationName)
        {
            int StationIndex = LocalDB.StationList.GetItemIndex(StationName);

            if (StationIndex == -1)
            {
                return;
            }

            stRadioStation lStation = LocalDB.StationList.GetItem(StationIndex);

            PlayStation(lStation);
        }

        private void StopPlaying()
        {
            // Saves the slider value first, so the volume is remembered even though the wrapper is
            // stopped below.
            LocalDB.AppSettings.LastVolumeSetting = ctVolume.Value;

            llStationHomePage.Visible = false;

            //Stop playing the station
            stRadioStation lCurrentPlayedStationNode = gWMPWrapper.CurrentStation;
            TimeSpan lCurPlayTime;
            // Adds the elapsed time to the station's total only if the current station is in the
            // list. A station started at 10:00 and stopped at 10:25 gets 25 minutes added. A
            // temporary station, with index -1, is not credited.
            int lIndexOfStation = LocalDB.StationList.GetItemIndex(lCurrentPlayedStationNode);
            if (lIndexOfStation != -1)
            {
                lCurPlayTime = DateTime.Now - gStationPlayStartTime;
                lCurrentPlayedStationNode.TotalPlayTime = lCurrentPlayedStationNode.TotalPlayTime + lCurPlayTime;
                LocalDB.StationList.ReplaceAt(lIndexOfStation, lCurrentPlayedStationNode);
            }

            lPlayingStationText.Text = "";
            lPlayStatusText.Text = "";
            lBandwithText.Text = "";
            lPlayTimeText.Text = "";

            miNoticeMenuMuteSound.Enabled = false;
            miNoticeMenuStop.Enabled = false;

            this.Text = ConstTitleText;
            gNotifyIcon.Text = ConstTitleText;

            // Disabling the group turns off Mute, Stop and the slider until the next play request
            // or GettingStationInformation.
            gbPlayControl.Enabled = false;

            gWMPWrapper.Stop();

            UpdateNoticeIcon();
        }

        private void MuteSound()
        {
            // Mute only toggles while the wrapper reports Playing. The title suffix is added or
            // removed later by the MuteChanged status event.
            if (gWMPWrapper.CurrentStatus != WMPWrapper.eWMPPlayerStatus.Playing)
            {
                return;
            }

            if (gWMPWrapper.Muted)
            {
                gWMPWrapper.Muted = false;
                // The tray icon is swapped at once when it is showing. When it is hidden,
                // UpdateNoticeIcon sets the right icon the next time it appears.
                if (gNotifyIcon.Visible)
                {
                    gNotifyIcon.Icon = (Icon)Radio_Stream_Player.Resources.Resource.ResourceManager.GetObject("RadioIcon");

                }
            }
            else
            {
                gWMPWrapper.Muted = true;
                if (gNotifyIcon.Visible)
                {
                    gNotifyIcon.Icon = (Icon)Radio_Stream_Player.Resources.Resource.ResourceManager.GetObject("RadioIconMuted");
                }
            }
        }

        /// <summary>
        /// Sets an exact volume on both the player and the slider. The mini volume changer and the
        /// desktop form call it too.
        /// </summary>
        private void ChangeVolume(int NewVolume)
        {
            gWMPWrapper.Volume = NewVolume;

            ctVolume.Value = NewVolume;
        }

        /// <summary>
        /// Steps the volume by 3 inside the range 15 to 85 inclusive, and by 1 outside it. For
        /// example, 50 goes up to 53, 85 up to 88, 86 up to 87, 15 down to 12 and 10 down to 9. The
        /// new value goes to the slider and the player and is returned to the caller.
        /// </summary>
        private int ChangeVolume(bool Increase)
        {
            int lNewVolume = gWMPWrapper.Volume;

            if (Increase)
            {
                if (lNewVolume >= 15 && lNewVolume <= 85)
                {
                    lNewVolume = lNewVolume + 3;
                }
                else
                {
                    lNewVolume = lNewVolume + 1;
                }
            }
            else
            {
                if (lNewVolume >= 15 && lNewVolume <= 85)
                {
                    lNewVolume = lNewVolume - 3;
                }
                else
                {
                    lNewVolume = lNewVolume - 1;
                }
            }

            ctVolume.Value = lNewVolume;
            gWMPWrapper.Volume = lNewVolume;

            return lNewVolume;
        }

        //button click events
        private void g_bMute_Click(object sender, EventArgs e)
        {
            MuteSound();
        }

        private void g_bStop_Click(object sender, EventArgs e)
        {
            StopPlaying();
        }

        private void ctVolume_ValueChanged(object sender, EventArgs e)
        {
            // When code has just set the slider to the player's volume, the values match and this
            // returns. That stops the VolumeChanged status and this handler from calling each
            // other in a loop.
            if (ctVolume.Value == gWMPWrapper.Volume)
            {
                return;
            }

            ChangeVolume(ctVolume.Value);
        }

        private void updateCheckToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // A manual check is forced. It ignores the one-day timestamp, and cbNewUpdateReady
            // reports when there is nothing new.
            DoBackGroundUpdateCheck(true);
        }

        //edit menu events
        private void editStationListToolStripMenuItem_Click(object sender, EventArgs e)
        {
            using (EditStationList.MainEditStationList lMain = new EditStationList.MainEditStationList())
            {
                lMain.ShowDialog();

                // If the editor asks for a full update, both lists are marked broken so the forced
                // check opens the list updater. Otherwise the edited list is saved, read back and
                // shown.
                if (lMain.ForceStationListUpdate)
                {
                    //force update
                    LocalDB.ErrorInList = true;
                    TranSystem.ErrorInList = true;

                    DoBackGroundUpdateCheck(true);
                }
                else
                {
                    //Update list but local list is still good
                    ReloadStationInformation();
                }
            }
        }

        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Application.Exit();
        }

        //Help menu
        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AboutBox lAboutWindow = new AboutBox();
            lAboutWindow.ShowDialog();
            // The dialog is disposed after it closes, because a form shown with ShowDialog is not
            // disposed when it closes.
            lAboutWindow.Dispose();
            lAboutWindow = null;
        }

        private void visitSolreRencomToolStripMenuItem_Click(object sender, EventArgs e)
        {
            UtilFunctions.StartWebPage("http://www.vendor.example");
        }

        private void visitOnlineGuideToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OpenOnlineHowGuidePage();
        }

        private void OpenOnlineHowGuidePage()
        {
            string lUrl = "http://www.vendor.example/RadioStreamPlayer/Documentation";

            UtilFunctions.StartWebPage(lUrl);
        }

        private void showDesktopFormWhenMinimizedToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Attached to the Settings menu item in the designer, so it opens the settings dialog.
            ShowSettingsForm();
        }

        //Link clicked ( home page)
        private void llStationHomePage_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            stRadioStation lCurPlayingStation = gWMPWrapper.CurrentStation;

            if (lCurPlayingStation.StationStatus != eStationStatus.TempStation)
            {
                if (lCurPlayingStation.StationHomePage.StartsWith("http://") || lCurPlayingStation.StationHomePage.StartsWith("https://"))
                {
                    UtilFunctions.StartWebPage(lCurPlayingStation.StationHomePage);
                }
                else
                {
                    UtilFunctions.StartWebPage("http://" + lCurPlayingStation.StationHomePage);
                }
            }
            else
            {
                string lCaption = TranSystem.GetTranslation("SaveStationTitle");
                string lMessage = TranSystem.GetTranslation("SaveStationMsg");
                if (MessageBox.Show(lMessage, lCaption, MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.Yes)
                {
                    //Change station to WasRealStation
                    lCurPlayingStation.StationStatus = eStationStatus.UnOriginal;
                    lCurPlayingStation.Tags = new List<short>();

                    LocalDB.StationList.AddItem(lCurPlayingStation);
                    gWMPWrapper.CurrentStation = lCurPlayingStation;

                    BuildRadioStationMenu(false);

                    llStationHomePage.Hide();
                }
            }
        }

        private void ShowSettingsForm()
        {
            // With either list broken, settings cannot be shown. The user is told why and a forced
            // update check starts.
            if (TranSystem.ErrorInList || LocalDB.ErrorInList)
            {
                string lErrorMsg = TranSystem.GetTranslation("Cannot show settings form");
                string lErrorCap = TranSystem.GetTranslation("There is a error in either the settings or translation list, please update them");

                MessageBox.Show(lErrorCap, lErrorMsg);
                DoBackGroundUpdateCheck(true);
            }
            else
            {
                // The hotkey setting and the language are recorded before the dialog opens, so
                // only the parts that actually changed are applied afterwards.
                bool lOldHotKeys = LocalDB.AppSettings.GlobalHotkeys;
                string lOldLanguage = TranSystem.GetCurrentLanguage();

                using (Settings lShowSettings = new Settings())
                {
                    lShowSettings.ShowDialog();
                }

                //Translate in-case language was changed
                string lNewLanguage = TranSystem.GetCurrentLanguage();
                if (lNewLanguage != lOldLanguage)
                {
                    TranslateForm();
                }

                //Update Size of volume slider
                if (LocalDB.AppSettings.LargeVolumeSlider)
                {
                    ctVolume.Size = new System.Drawing.Size(lBandwithText.Location.X - ctVolume.Location.X, ctVolume.Size.Height);
                }
                else
                {
                    ctVolume.Size = new System.Drawing.Size(this.bStop.Size.Width, ctVolume.Size.Height);
                }

                //if changed start/stop global hotkeys
                if (lOldHotKeys != LocalDB.AppSettings.GlobalHotkeys)
                {
                    if (LocalDB.AppSettings.GlobalHotkeys)
                    {
                        HookGlobalHotkeys();
                    }
                    else
                    {
                        UnhookGlobalHotkeys();
                    }
                }
            }
        }

        private void ShowNoticeIcon()
        {
            // The Stations menu is rebuilt in reverse order for the tray.
            BuildRadioStationMenu(true);

            //Create new context menu
            if (gNotifyIcon.ContextMenuStrip == null)
            {
                // The context menu is created once and then reused. Its items are cleared so this
                // list can be added again in a fixed order.
                gNotifyIcon.ContextMenuStrip = new ContextMenuStrip();
            }
            else
            {
                gNotifyIcon.ContextMenuStrip.Items.Clear();
            }

            //Add stuff to it
            gNotifyIcon.ContextMenuStrip.Items.Add(miNoticeMenuShowMainWindow);
            gNotifyIcon.ContextMenuStrip.Items.Add(miNoticeMenuShowDesktopForm);
            gNotifyIcon.ContextMenuStrip.Items.Add(new ToolStripSeparator());
            gNotifyIcon.ContextMenuStrip.Items.Add(miNoticeMenuMuteSound);
            gNotifyIcon.ContextMenuStrip.Items.Add(miNoticeMenuStop);
            // A ToolStripItem can belong to only one tool strip, so adding the Stations menu here
            // takes it off the main menu strip. ShowMainWindow puts it back.
            gNotifyIcon.ContextMenuStrip.Items.Add(miStationsToolStrip);
            gNotifyIcon.ContextMenuStrip.Items.Add(new ToolStripSeparator());
            gNotifyIcon.ContextMenuStrip.Items.Add(miNoticeMenuExit);

            //Show notice icon
            gNotifyIcon.Visible = true;
            // Hiding the form leaves only the tray icon on screen.
            this.Visible = false;

            UpdateNoticeIcon();

            //Show desktop form if enabled
            if (LocalDB.AppSettings.ShowDesktopForm)
            {
                // The desktop form follows the saved setting each time the window goes to the
                // tray.
                ShowDesktopForm();
            }
        }

        private void UpdateNoticeIcon()
        {
            // Does nothing while the tray icon is hidden. ShowNoticeIcon calls it again right
            // after making the icon visible.
            if (!gNotifyIcon.Visible)
            {
                //It's not visable, lets not do this.
                return;
            }

            //Update notice icon
            if (gWMPWrapper.CurrentStatus == WMPWrapper.eWMPPlayerStatus.Stopped || gWMPWrapper.CurrentStatus == WMPWrapper.eWMPPlayerStatus.Error)
            {
                gNotifyIcon.Icon = (Icon)Radio_Stream_Player.Resources.Resource.ResourceManager.GetObject("RadioIconStopped");
            }
            else
            {
                if (!gWMPWrapper.Muted)
                {
                    //not muted
                    gNotifyIcon.Icon = (Icon)Radio_Stream_Player.Resources.Resource.ResourceManager.GetObject("RadioIcon");
                }
                else
                {
                    gNotifyIcon.Icon = (Icon)Radio_Stream_Player.Resources.Resource.ResourceManager.GetObject("RadioIconMuted");
                }
            }
        }

        private void g_NotifyIcon_MouseClick(object sender, MouseEventArgs e)
        {
            // A left click opens the mini volume changer, unless one is already open. A right
            // click closes an open changer, and the context menu appears for that click.
            if (e.Button == MouseButtons.Left)
            {
                if (gMiniVolumeChanger != null)
                {
                    //we got it open, lets not do nothing
                    return;
                }

                //Open mini changer
                gMiniVolumeChanger = new MiniVolumeChanger(gWMPWrapper.Volume);
                int lXPos = Cursor.Position.X;
                // The changer's left edge is at the cursor and its bottom edge on the bottom of
                // the primary working area. A working area 1040 high and a changer 100 high give y
                // = 940.
                int lYPos = Screen.PrimaryScreen.WorkingArea.Height - gMiniVolumeChanger.Height;
                gMiniVolumeChanger.StartPosition = FormStartPosition.Manual;
                gMiniVolumeChanger.DesktopLocation = new Point(lXPos, lYPos);
                gMiniVolumeChanger.cbVolumeChanged += new MiniVolumeChanger.ParmInt(ChangeVolume);
                gMiniVolumeChanger.cbVolumeChangedOne += new MiniVolumeChanger.ParmBool(ChangeVolume);
                // ShowDialog blocks until the changer closes. In the meantime its callbacks change
                // the volume through both ChangeVolume overloads.
                gMiniVolumeChanger.ShowDialog();

                // ShowMainWindow or ShowDesktopForm may already have disposed the changer and set
                // the field to null while the dialog was open, so it is checked again before
                // disposing.
                if (gMiniVolumeChanger != null)
                {
                    gMiniVolumeChanger.Dispose();
                }

                gMiniVolumeChanger = null;
            }
            else if (e.Button == MouseButtons.Right)
            {
                if (gMiniVolumeChanger != null)
                {
                    gMiniVolumeChanger.Dispose();
                    gMiniVolumeChanger = null;
                }
            }
        }

        private void g_NotifyIcon_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            ShowMainWindow();
        }

        private void NotifyIcon_ShowWindow(object sender, EventArgs e)
        {
            ShowMainWindow();
        }

        private void NotifyIcon_ExitProgram(object sender, EventArgs e)
        {
            Application.Exit();
        }

        private void NotifyIcon_ClickMute(object sender, EventArgs e)
        {
            MuteSound();
        }

        private void NotifyIcon_ClickStop(object sender, EventArgs e)
        {
            StopPlaying();
        }

        /// <summary>
        /// Delegate used by ShowMainWindow to call itself again on the UI thread.
        /// </summary>
        public delegate void NoParms();
        /// <summary>
        /// Public and callable from any thread. A call from another thread is sent to the UI thread
        /// with Invoke. It hides the tray icon and any volume changer, shows and restores the form,
        /// hides the desktop form, puts the main menu back together, syncs the slider and rebuilds
        /// the menu in normal order.
        /// </summary>
        public void ShowMainWindow()
        {
            //notice icon
            if (this.InvokeRequired)
            {
                NoParms lNewParms = new NoParms(ShowMainWindow);
                this.Invoke(lNewParms);
                return;
            }

            gNotifyIcon.Visible = false;
            if (gMiniVolumeChanger != null)
            {
                gMiniVolumeChanger.Visible = false;
                gMiniVolumeChanger.Dispose();
                gMiniVolumeChanger = null;
            }

            if (!this.Visible)
            {
                Activate();
                this.Visible = true;
            }

            if (WindowState == FormWindowState.Minimized)
            {
                WindowState = FormWindowState.Normal;
            }

            //Stop showing overlapping form
            if (LocalDB.AppSettings.ShowDesktopForm)
            {
                HideDesktopForm();
            }

            //Fix main menu
            gMenuStrip.Items.Clear();
            // The Stations item was moved into the tray menu by ShowNoticeIcon, so all three
            // top-level items are added again in their designer order.
            gMenuStrip.Items.AddRange(new ToolStripItem[]
            {
                miOptionToolStrip,
                miStationsToolStrip,
                miHelpToolStrip
            });

            ctVolume.Value = gWMPWrapper.Volume;

            this.Update();

            // Switches the Stations menu from the tray's reversed order back to normal order.
            BuildRadioStationMenu(false);
        }

        /// <summary>
        /// Removes the timestamp of the last update check, so the next normal check is not skipped.
        /// It runs on first run and before cbNewUpdateReady writes a new timestamp.
        /// </summary>
        private void DeleteLastAutoUpateFile()
        {
            //Delete the automatic update check file
            string lAutoFile = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\RadioStreamPlayer.dat";
            if (File.Exists(lAutoFile))
            {
                UtilFunctions.DeleteFile(lAutoFile);
            }
        }

        private void DoBackGroundUpdateCheck(bool IsForcedCheck)
        {
            // Returns at once if a check is already running. Otherwise the flag stays set until
            // cbNewUpdateReady finishes, or until the early return below clears it.
            if (gIsDoingUpdateCheck)
            {
                return;
            }

            //Check if already done recently
            string lAutoUpdateFile = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\RadioStreamPlayer.dat";

            gIsDoingUpdateCheck = true;

            FileStream lFile;
            // A normal check reads the timestamp file as ASCII and parses it as a date.
            // TimeSpan.Days counts only whole days, so 47 hours gives 1 and the check is skipped,
            // while 48 hours gives 2 and the check runs. A file that is unreadable or does not
            // parse falls through to a full check.
            if (File.Exists(lAutoUpdateFile) && !IsForcedCheck)
            {
                try
                {
                    lFile = File.OpenRead(lAutoUpdateFile);
                    byte[] lDateTime = new byte[lFile.Length];
                    lFile.Read(lDateTime, 0, lDateTime.Length);

                    string lDateText = System.Text.Encoding.ASCII.GetString(lDateTime, 0, lDateTime.Length);
                    DateTime lDateWhenChecked = DateTime.Parse(lDateText.Trim());

                    TimeSpan lTimeSinceCheck = DateTime.Now - lDateWhenChecked;

                    if (lTimeSinceCheck.Days <= 1)
                    {
                        lFile.Close();
                        gIsDoingUpdateCheck = false;
                        return;
                    }
                    lFile.Close();
                }
                catch
                {
                    //nothing
                }
            }


            string[] lCheckURLS = { "http://www.vendor.example/AutoUpdateFiles/RadioStreamPlayer_Update_v6.txt" };
            WebUpdateCheck lNewUpdateCheck = new WebUpdateCheck();
            // The result arrives later in cbNewUpdateReady, which may run on another thread, so
            // that method sends itself to the UI thread.
            lNewUpdateCheck.cbDoneWithCheck += new WebUpdateCheck.DoneWithCheck(cbNewUpdateReady);

            lNewUpdateCheck.UpdateURLs = lCheckURLS;
            lNewUpdateCheck.IsForcedUpdateCheck = IsForcedCheck;
            lNewUpdateCheck.SkipBetaBellow = new ExVersion(new Version("1.0.0.0"), false);
            lNewUpdateCheck.CurrentVersionNumber = new ExVersion(Assembly.GetExecutingAssembly().GetName().Version, false);

            lNewUpdateCheck.StartUpdateCheck();
        }

        public delegate void dUpdateType(WebUpdateCheck.DoneWithCheck UpdateType);
        private void cbNewUpdateReady(WebUpdateCheck.UpdateCheckDone uStatus, WebUpdateCheck iWebUpdateCheck)
        {
            // During shutdown the result is dropped at once, before any control is touched.
            if (gShuttingDown)
            {
                return;
            }

            // Runs itself again on the UI thread. Exceptions from Invoke, for example when the
            // form is already gone, are swallowed and the call returns.
            if (this.InvokeRequired)
            {
                try
                {
                    WebUpdateCheck.DoneWithCheck lNewWebCheck = new WebUpdateCheck.DoneWithCheck(cbNewUpdateReady);
                    this.Invoke(lNewWebCheck, new object[] { uStatus, iWebUpdateCheck });
                }
                catch
                {
                    //nothing
                }

                return;
            }

            // A failed check shows an English message and writes no timestamp, so the next normal
            // check tries again.
            if (uStatus == WebUpdateCheck.UpdateCheckDone.ErrorCheckForUpdate)
            {
                //Error with checking for update
                string lMessageHeader = "Error with Update check";
                string lMessage = "There was a error downloading the update information, you can try again later or visit www.vendor.example";
                MessageBox.Show(lMessage, lMessageHeader);
            }
            else if (uStatus == WebUpdateCheck.UpdateCheckDone.NewExeUpdate)
            {
                using (UpdateFrom lWindow = new UpdateFrom())
                {
                    lWindow.Icon = Icon;
                    // A new stable version does not offer to skip the update, while a beta update
                    // below does. Each uses the download address from the check result when one is
                    // given.
                    lWindow.SkipUpdatePosible = false;
                    lWindow.Text = "Radio Stream Player";
                    lWindow.UpdateText = "There is a new version ready for download, do you want to go to the website and download it?";
                    lWindow.NewVersion = iWebUpdateCheck.NewStableVersion;
                    lWindow.CurrentVersion = iWebUpdateCheck.CurrentVersionNumber;
                    lWindow.UpdateURL = "http://www.vendor.example";

                    if (iWebUpdateCheck.ReleaseUpdateURL != null)
                    {
                        lWindow.UpdateURL = iWebUpdateCheck.ReleaseUpdateURL;
                    }

                    lWindow.ShowDialog();
                }
            }
            else if (uStatus == WebUpdateCheck.UpdateCheckDone.NewBetaExeUpdate)
            {
                using (UpdateFrom lWindow = new UpdateFrom())
                {
                    lWindow.Icon = Icon;
                    lWindow.SkipUpdatePosible = true;
                    lWindow.Text = "Radio Stream Player";
                    lWindow.UpdateText = "There is a new BETA version ready for download, do you want to go to the website and download it?";
                    lWindow.NewVersion = iWebUpdateCheck.NewBetaVersion;
                    lWindow.CurrentVersion = iWebUpdateCheck.CurrentVersionNumber;
                    lWindow.UpdateURL = "http://www.vendor.example";

                    if (iWebUpdateCheck.BetaUpdateURL != null)
                    {
                        lWindow.UpdateURL = iWebUpdateCheck.BetaUpdateURL;
                    }

                    lWindow.ShowDialog();
                }
            }
            else
            {
                //No new EXE update
                //check lists

                string lTransListVersion = iWebUpdateCheck.GetExtraItemString("TranslationListVersion");
                string lCheckStationVersion = iWebUpdateCheck.GetExtraItemString("StationListVersion");
                Version lNewTransVersion = UtilFunctions.GetVersionFromString(lTransListVersion);
                Version lNewStationVersion = UtilFunctions.GetVersionFromString(lCheckStationVersion);

                //Update station LIST?
                if (lNewStationVersion > LocalDB.AppSettings.StationListVersion
                    || lNewTransVersion > TranSystem.ListVersion
                    || LocalDB.ErrorInList
                    || TranSystem.ErrorInList)
                {
                    // The revision numbers are recorded before the updater runs, so the station
                    // data is reloaded only if the updater actually changed the station or tag
                    // list.
                    int oldStationListRev = LocalDB.StationList.RevisionNumber;
                    int oldTagListRev = LocalDB.TagList.RevisionNumber;

                    ListUpdater lNewUpdater = new ListUpdater(iWebUpdateCheck);
                    lNewUpdater.ShowDialog();

                    if (oldStationListRev != LocalDB.StationList.RevisionNumber || 
                        oldTagListRev != LocalDB.TagList.RevisionNumber)
                    {
                        ReloadStationInformation();
                    }
                }
                else
                {
                    //Force check and got no stations
                    if (iWebUpdateCheck.IsForcedUpdateCheck)
                    {
                        string lHeader = "No updates";
                        string lMessage = "There are no updates at this time";
                        MessageBox.Show(lMessage, lHeader);
                    }
                }
            }

            // Any result except an error writes the current time into the timestamp file in the
            // current culture's format. The next normal check reads it back with DateTime.Parse.
            if (uStatus != WebUpdateCheck.UpdateCheckDone.ErrorCheckForUpdate)
            {
                //Write out dat file
                DeleteLastAutoUpateFile();

                try
                {
                    string lAutoUpdateFile = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\RadioStreamPlayer.dat";

                    if (File.Exists(lAutoUpdateFile))
                    {
                        FileInfo lInfo = new FileInfo(lAutoUpdateFile);
                        // If the delete above left the file in place, its attributes are reset to
                        // Normal so a read-only or hidden file can still be overwritten.
                        lInfo.Attributes = FileAttributes.Normal;
                    }

                    StreamWriter lFileStream = new StreamWriter(lAutoUpdateFile, false);
                    lFileStream.Write(System.DateTime.Now);
                    lFileStream.Close();
                }
                catch
                {
                    //NOthing
                }
            }

            // The checker is disposed and the flag cleared, so a new check can start.
            iWebUpdateCheck.Dispose();

            gIsDoingUpdateCheck = false;
        }

        /// <summary>
        /// Checks the database, writes it and reads it back, so the data in memory matches the file
        /// on disk. Then it rebuilds the top list, the menu and the buttons.
        /// </summary>
        private void ReloadStationInformation()
        {
            try
            {
                //But 1st do checks
                LocalDB.DoLocalDBChecks();

                WriteLocalDB();
                LocalDB.ReadFile();
            }
            catch
            {
                // If that round trip fails, the critical flag blocks all further writes, including
                // the one in FormClosing. The user is told and the application restarts.
                gCriticalInternalError = true;
                string lCaption = TranSystem.GetTranslation("NeedRestartTitle");
                string lMessage = TranSystem.GetTranslation("NeedRestartMsg");

                MessageBox.Show(lMessage, lCaption);

                Application.Restart();
            }

            //Build new top x list
            LocalDB.TopXList = LocalDB.StationList.GenerateTopXList(LocalDB.AppSettings.TopXCount);
            BuildRadioStationMenu(false);
        }

        private void WriteLocalDB()
        {
            // After a critical error nothing is written, so the files on disk stay as they are.
            if (gCriticalInternalError)
            {
                return;
            }

            // The write rotates the files: the old .bak is deleted, the current file becomes the
            // new .bak, and a fresh file is written. If anything fails, the .bak is moved back
            // into place.
            string lBackupFile = LocalDB.FileName + ".bak";

            try
            {
                if (File.Exists(lBackupFile))
                {
                    UtilFunctions.DeleteFile(lBackupFile);
                }

                if (File.Exists(LocalDB.FileName))
                {
                    File.Move(LocalDB.FileName, lBackupFile);
                }
                LocalDB.WriteFile();
            }
            catch (Exception ex)
            {
                // The settings in memory are reset to defaults, an error report is sent and a
                // translated message is shown, then the previous file is restored from the backup.
                LocalDB.SetDefaultSettings();

                SubmitError lNewError = new SubmitError();
                lNewError.HostApplicationDataFolder = Application.CommonAppDataPath;
                lNewError.ApplicationName = Assembly.GetExecutingAssembly().GetName().Name;
                lNewError.ApplicationVersion = gAppVersion.ToString();
                lNewError.CloseApplicationWhenDone = false;
                lNewError.AddExeception(ex, "Handled exception in writing local data");
                lNewError.SendErrorReport(true);

                string lCaption = TranSystem.GetTranslation("ErrorTestingStationTitle");
                string lMessage = TranSystem.GetTranslation("ErrorTestingStationMsg");

                MessageBox.Show(lMessage, lCaption);

                //Restore old list
                try
                {
                    // A partial new file is removed before the backup is moved back. Any failure
                    // here is ignored.
                    if (File.Exists(LocalDB.FileName))
                    {
                        UtilFunctions.DeleteFile(LocalDB.FileName);
                    }
                    if (File.Exists(lBackupFile))
                    {
                        File.Move(lBackupFile, LocalDB.FileName);
                    }
                }
                catch
                {
                    //dam it all
                }
            }
        }

        /// <summary>
        /// Toggles the saved desktop-form setting and the tray menu check mark. The form is shown
        /// or hidden at once only while the main window is hidden. Otherwise the new setting
        /// applies the next time the window goes to the tray.
        /// </summary>
        private void FormEnableDesktopForm(object sender, EventArgs e)
        {
            LocalDB.stSettings lSettings = LocalDB.AppSettings;

            if (lSettings.ShowDesktopForm)
            {
                lSettings.ShowDesktopForm = false;
            }
            else
            {
                lSettings.ShowDesktopForm = true;
            }

            LocalDB.AppSettings = lSettings;
            miNoticeMenuShowDesktopForm.Checked = LocalDB.AppSettings.ShowDesktopForm;

            if (!Visible)
            {
                if (LocalDB.AppSettings.ShowDesktopForm)
                {
                    ShowDesktopForm();
                }
                else
                {
                    HideDesktopForm();
                }
            }
        }

        private void ShowDesktopForm()
        {
            // The desktop form is created once, with callbacks for play, volume and stop, and
            // later calls reuse it. Its always-on-top state comes from the saved setting only at
            // that first creation.
            if (gDesktopForm == null)
            {
                gDesktopForm = new DesktopForm(ctVolume.Value);
                gDesktopForm.cbPlayNewStation += new DesktopForm.Parms1String(PlayStation);
                gDesktopForm.cbVolumeChanged += new DesktopForm.Parms1Int(ChangeVolume);
                gDesktopForm.cbVolumeChangedOne += new DesktopForm.ParmBool(ChangeVolume);
                gDesktopForm.cbStationStop += new DesktopForm.VoidParm(this.StopPlaying);
                gDesktopForm.StayOnTop = LocalDB.AppSettings.DesktopFormAllwaysOnTop;
            }

            // Any open mini volume changer is closed, since the desktop form also has volume
            // controls.
            if (gMiniVolumeChanger != null)
            {
                gMiniVolumeChanger.Dispose();
                gMiniVolumeChanger = null;
            }

            // The form's bottom-right corner goes on the bottom-right of the primary working area.
            // A 1920-wide area and a 200-wide form give x = 1720.
            int lXPos = Screen.PrimaryScreen.WorkingArea.Width - gDesktopForm.Width;
            int lYPos = Screen.PrimaryScreen.WorkingArea.Height - gDesktopForm.Height;
            gDesktopForm.StartPosition = FormStartPosition.Manual;
            gDesktopForm.DesktopLocation = new Point(lXPos, lYPos);
            gDesktopForm.Show();
        }

        private void HideDesktopForm()
        {
            // Does nothing if the desktop form was never created.
            if (gDesktopForm == null)
            {
                return;
            }
            LocalDB.stSettings lSettings = LocalDB.AppSettings;
            // The form's current always-on-top state is saved before it is hidden, so the choice
            // is kept in settings.
            lSettings.DesktopFormAllwaysOnTop = gDesktopForm.StayOnTop;
            LocalDB.AppSettings = lSettings;
            gDesktopForm.Hide();
        }

        private void miEdittaglist_Click(object sender, EventArgs e)
        {
            // The tag list's revision number is recorded before the editor opens, so the station
            // data is reloaded only when the editor changed the tags.
            int oldTagListRev = LocalDB.TagList.RevisionNumber;

            TagEditor lNewTagEditor = new TagEditor();
            lNewTagEditor.ShowDialog();

            if (oldTagListRev != LocalDB.TagList.RevisionNumber)
            {
                ReloadStationInformation();
            }
        }

        private void miFiltersSelector_Click(object sender, EventArgs e)
        {
            int oldTagListRev = LocalDB.TagList.RevisionNumber;

            FilterSelectors lNewSelectors = new FilterSelectors();
            // Both the content filter tags and the language filter tags are passed in as selected.
            // After the dialog they are read back separately into the two filter settings.
            lNewSelectors.SetSelectedTags(LocalDB.AppSettings.FilterContent);
            lNewSelectors.SetSelectedTags(LocalDB.AppSettings.FilterLang);

            lNewSelectors.ShowDialog();

            LocalDB.AppSettings.FilterContent = lNewSelectors.GetSelectedContentTags();
            LocalDB.AppSettings.FilterLang = lNewSelectors.GetSelectedLanguageTags();

            // The menu is rebuilt so the new filters hide or show stations at once. The top
            // buttons are refilled from the unchanged top list.
            BuildRadioStationMenu(false);
        }
    }
}
