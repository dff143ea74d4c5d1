/*
 * Hidden Windows Forms control that plays radio stations through a WindowsMediaPlayer COM object
 * and reports every change as one eWMPPlayerStatus value on eventWMPlayerStatusChanged.
 * PlayStation chooses a stream URL by preferred quality. URLs the player takes directly go
 * straight to it, while .pls playlists are fetched through GetRemoteStationInformation, whose
 * callback returns to this control's thread and starts one of the listed streams. gCurrentStatus
 * is shared by the public methods, the player's PlayStateChange and Buffering events and the
 * polling timer, and each compares against it so a state is raised once. A handler must be
 * attached before Stop, Reconnect or a .pls station is used, because those paths invoke the event
 * directly.
 */
using System;
using System.Windows.Forms;
using WMPLib;
using RSP_Shared.Lists;

namespace RSP_Shared.WMPlayer
{
	/// <summary>
	/// Wraps the windows media player perser, Use to handle pendling on stop and start of stations with the .pls wmp files.
	/// </summary>
	public class WMPWrapper : System.Windows.Forms.Control
	{
		#region Delegates
		/// <summary>
		/// Lets PlayStation(string, bool) call itself again through Invoke on the control's thread.
		/// </summary>
		private delegate void dPlayerStation(string FileOrURL, bool IsTempStation);
		public delegate void NoParms();
		public delegate void WMPPlayerStatus(eWMPPlayerStatus NewStatus);
		#endregion
		#region Enums
		public enum eWMPPlayerStatus
		{
			None = 0,
			Error = 1,
			Stopped = 2,
			Paused = 3,
			Playing = 4,
			StartPlaying = 5,
			Reconnecting = 6,
			VolumeChanged = 7,
			MuteChanged = 8,
			BandwithChange = 9,
			Buffering = 10,
			GettingStationInformation = 11,
			FailedGettingStationInformation = 12,
			TitleChanged = 13
		}
		#endregion
		#region Variables
		/// <summary>
		/// Decides which of a station's three URLs PlayStation tries first, and which fallback
		/// order it uses.
		/// </summary>
		private ePrefedStationQuality gPreferedStreamQuality = ePrefedStationQuality.High;
		
		private WindowsMediaPlayer gWinMediaPlayer;
		/// <summary>
		/// Set only while a playlist fetch is running. InternalStop aborts and clears it, and
		/// cbPlsFileDownloaded treats null as a stop that happened during the fetch.
		/// </summary>
		private GetRemoteStationInformation gPlsParser = null;
		public stRadioStation CurrentStation;
		private eWMPPlayerStatus gCurrentStatus = eWMPPlayerStatus.None;
		private System.Windows.Forms.Timer gBufferTimer = null;
		private Random gRandom;
		/// <summary>
		/// Stream list from the last playlist; InternalPlayStationWinamp plays one entry picked at
		/// random.
		/// </summary>
		private string[] gTempURLS;
		private string gStationTitle;
		/// <summary>
		/// Stall counter raised by BufferTimer_Tick while no data arrives; reaching 300 triggers
		/// Reconnect.
		/// </summary>
		private int gZeroBandwidthUseTime = 0;
		private int gLastBufferStatus = 0;
		private int gLastBandwithUsage = 0;
		private int gLastVolumeStatus = 0;
		private bool gLastMuteStatus = false;
		private bool gClosingDown = false;
		/// <summary>
		/// Timer intervals in milliseconds: 1000 while playing, 100 right after a station is
		/// started.
		/// </summary>
		private int gBandwithUseInternalCheck = 1000;
		private int gBufferInternalCheck = 100; //10 times a second
		private eStationURLType gCurrentURLType = eStationURLType.ERROR;
		private string gErrorText = "";
		#endregion
		#region Events
		public event WMPPlayerStatus eventWMPlayerStatusChanged;
		#endregion
		#region Constructors
		public WMPWrapper()
		{
			//PlayStation and the playlist callback Invoke on this control from other threads
			CreateHandle();
			gRandom = new Random();
			gWinMediaPlayer = new WindowsMediaPlayer();
			gWinMediaPlayer.PlayStateChange += new _WMPOCXEvents_PlayStateChangeEventHandler(WinMediaPlayer_PlayStateChange);
			gWinMediaPlayer.Buffering += new _WMPOCXEvents_BufferingEventHandler(g_WinMediaPlayer_Buffering);
		}
		#endregion
		#region Properties
		public ePrefedStationQuality PreferedStreamQuality
		{
			get
			{
				return gPreferedStreamQuality;
			}
			set
			{
				gPreferedStreamQuality = value;
			}
		}
		/// <summary>
		/// Setting this replaces the whole delegate list of the event, dropping handlers added with
		/// +=.
		/// </summary>
		public WMPPlayerStatus cbStatusChanged
		{
			get
			{
				return this.eventWMPlayerStatusChanged;
			}
			set
			{
				this.eventWMPlayerStatusChanged = value;
			}
		}
		public string StationTitle
		{
			get
			{
				return gStationTitle;
			}
		}
		public int Volume
		{
			get
			{
				return gWinMediaPlayer.settings.volume;
			}
			set
			{
				gWinMediaPlayer.settings.volume = value;
			}
		}
		public bool Muted
		{
			get
			{
				return gWinMediaPlayer.settings.mute;
			}
			set
			{
				gWinMediaPlayer.settings.mute = value;
				if (value != gWinMediaPlayer.settings.mute)
				{
					eventWMPlayerStatusChanged.Invoke(eWMPPlayerStatus.MuteChanged);
				}
			}
		}
		public int BufferingProgress
		{
			get
			{
				return gWinMediaPlayer.network.bufferingProgress;
			}
		}
		public int BandWidth
		{
			get
			{
				return gWinMediaPlayer.network.bandWidth;
			}
		}
		public eWMPPlayerStatus CurrentStatus
		{
			get
			{
				return gCurrentStatus;
			}
		}
		public string ErrorText
		{
			get
			{
				return gErrorText;
			}
		}
		#endregion
		#region Methods
		/// <summary>
		/// gClosingDown is set first so a playlist callback arriving during shutdown returns at
		/// once. Then the fetch is aborted, the timer and playback are stopped and the player
		/// reference is dropped.
		/// </summary>
		public void Dispose()
		{
			//Dont crash the event handelers, while we are closing the app
			gClosingDown = true;
			if (gPlsParser != null)
			{
				gPlsParser.Abort();
				gPlsParser = null;
			}
			if (gBufferTimer != null)
			{
				gBufferTimer.Dispose();
			}
			InternalStop();
			gWinMediaPlayer = null;
			base.Dispose();
		}
		/// <summary>
		/// Playback is stopped unless already Stopped or Error. A .pls URL goes to the asynchronous
		/// playlist fetch. Any other URL is wrapped in a temporary station with the URL only in the
		/// Low slot. With High preference, High and Medium are empty and classify as ERROR, so the
		/// fallback still reaches Low, and the Medium and Low preferences reach it too.
		/// </summary>
		public void PlayStation(string FileOrURL, bool IsTempStation)
		{
			if (this.InvokeRequired)
			{
				dPlayerStation d = new dPlayerStation(PlayStation);
				this.Invoke(d, FileOrURL, IsTempStation);
			}
			else
			{
				//See if we are not stopped or in error
				if (gCurrentStatus != eWMPPlayerStatus.Stopped && gCurrentStatus != eWMPPlayerStatus.Error)
				{
					InternalStop();
				}
				InternalPlayerStationBasics();
				stStationURL url = RSPUtils.GetStationUrlInformation(FileOrURL);
				if (url.URLType == eStationURLType.WinAmp)
				{
					StartPlayWinAmpStation(FileOrURL, IsTempStation);
				}
				else
				{
					//We need to create a fake radio station for this one, because this station is offline page and we are trying to use an url.
					CurrentStation = new stRadioStation();
					CurrentStation.StationName = "";
					
					CurrentStation.StationUrlHigh = RSPUtils.GetStationUrlInformation("");
					CurrentStation.StationUrlMedium = RSPUtils.GetStationUrlInformation("");
					CurrentStation.StationUrlLow = RSPUtils.GetStationUrlInformation(FileOrURL);
					CurrentStation.StationHomePage = "";
					CurrentStation.StationStatus = eStationStatus.TempStation;
					CurrentStation.Folder = "";
					CurrentStation.Usage = 0;
					CurrentStation.TotalPlayTime = new TimeSpan(0);
					
					PlayStation(CurrentStation);
				}
				// Both routes above leave a timer in gBufferTimer, so this mostly starts it. For a
				// .pls station it is the 100 ms timer from InternalPlayerStationBasics; for a
				// direct stream it is the 1000 ms one created by the station overload.
				if (gBufferTimer == null)
				{
					gBufferTimer = new System.Windows.Forms.Timer();
					gBufferTimer.Tick += new EventHandler(BufferTimer_Tick);
					gBufferTimer.Interval = gBandwithUseInternalCheck;
				}
				gBufferTimer.Start();
			}
		}
		/// <summary>
		/// An invalid station is ignored and leaves the current state alone. Otherwise status
		/// fields are reset, TitleChanged is raised for a named station, and one URL is chosen.
		/// That URL is either played directly with a 1000 ms polling timer or sent to the playlist
		/// fetch as a non-temporary station.
		/// </summary>
		public void PlayStation(stRadioStation NewStation)
		{			
			//Check that we have a correct station					
			if (!RadioStations.IsValidStation(ref NewStation))
			{
				return;
			}
			CurrentStation = NewStation;
			InternalPlayerStationBasics();
			if (NewStation.StationName.Length != 0)
			{
				gStationTitle = NewStation.StationName;
				gCurrentStatus = eWMPPlayerStatus.TitleChanged;
				InvokedChangeTitle();
			}
			stStationURL url;
			// Fallback orders are High, Medium, Low for High; Medium, Low, High for Medium; and
			// Low, Medium, High for Low. The last choice is taken without checking, so url can
			// still be ERROR, in which case nothing plays but gCurrentURLType records ERROR.
			switch (gPreferedStreamQuality)
			{
				case ePrefedStationQuality.High:
					if (CurrentStation.StationUrlHigh.URLType != eStationURLType.ERROR)
					{
						url = CurrentStation.StationUrlHigh;
					}
					else if (CurrentStation.StationUrlMedium.URLType != eStationURLType.ERROR)
					{
						url = CurrentStation.StationUrlMedium;
					}
					else
					{
						url = CurrentStation.StationUrlLow;
					}
					break;
				case ePrefedStationQuality.Medium:
					if (CurrentStation.StationUrlMedium.URLType != eStationURLType.ERROR)
					{
						url = CurrentStation.StationUrlMedium;
					}
					else if (CurrentStation.StationUrlLow.URLType != eStationURLType.ERROR)
					{
						url = CurrentStation.StationUrlLow;
					}
					else
					{
						url = CurrentStation.StationUrlHigh;
					}
					break;
				case ePrefedStationQuality.Low:
					if (CurrentStation.StationUrlLow.URLType != eStationURLType.ERROR)
					{
						url = CurrentStation.StationUrlLow;
					}
					else if (CurrentStation.StationUrlMedium.URLType != eStationURLType.ERROR)
					{
						url = CurrentStation.StationUrlMedium;
					}
					else
					{
						url = CurrentStation.StationUrlHigh;
					}
					break;
				default:
					// Assigning both fields definitely assigns the struct, so url can be read
					// below.
					url.URLType = eStationURLType.ERROR;
					url.URL = "";
					break;

			}
			if (url.URLType == eStationURLType.WindowsMediaPlayer)
			{
				// Stays Reconnecting until the player reports; WinMediaPlayer_PlayStateChange
				// turns wmppsReady in this state into TitleChanged.
				gCurrentStatus = eWMPPlayerStatus.Reconnecting;
				gWinMediaPlayer.URL = url.URL;
				gWinMediaPlayer.controls.play();
				gBufferTimer = new System.Windows.Forms.Timer();
				gBufferTimer.Tick += new EventHandler(BufferTimer_Tick);
				gBufferTimer.Interval = gBandwithUseInternalCheck;
				gBufferTimer.Start();
			}
			else if (url.URLType == eStationURLType.WinAmp)
			{
				StartPlayWinAmpStation(url.URL, false);
			}
			gCurrentURLType = url.URLType;
		}
		/// <summary>
		/// Stopped is raised only on a real change, so a repeated Stop raises nothing.
		/// </summary>
		public void Stop()
		{
			InternalStop();
			if (gCurrentStatus != eWMPPlayerStatus.Stopped)
			{
				gCurrentStatus = eWMPPlayerStatus.Stopped;
				this.eventWMPlayerStatusChanged.Invoke(eWMPPlayerStatus.Stopped);
			}
			else
			{
				gCurrentStatus = eWMPPlayerStatus.Stopped;
			}
			
		}
		/// <summary>
		/// Replays CurrentStation through the station overload. For a station rebuilt from a
		/// playlist, its Low URL is the .pls file, so the playlist is fetched again.
		/// </summary>
		public void Reconnect()
		{
			gCurrentStatus = eWMPPlayerStatus.Reconnecting;
			eventWMPlayerStatusChanged.Invoke(eWMPPlayerStatus.Reconnecting);
			
			InternalStop();
			PlayStation(this.CurrentStation);
		}
		#region Internal Method
		/// <summary>
		/// Leaves gCurrentStatus alone; the player's wmppsStopped notification updates it through
		/// WinMediaPlayer_PlayStateChange. gBufferTimer is cleared even when stopping the player
		/// throws.
		/// </summary>
		private void InternalStop()
		{
			if (gPlsParser != null)
			{
				gPlsParser.Abort();
				gPlsParser = null;
			}
			if (gBufferTimer != null)
			{
				gBufferTimer.Stop();
				gBufferTimer.Dispose();
			}
			try
			{
				gWinMediaPlayer.settings.mute = false;
				gWinMediaPlayer.controls.stop();
			}
			catch (Exception e)
			{
				// The failure is handed to AppErrorReport.SubmitError with
				// CloseApplicationWhenDone false and not rethrown, so the caller carries on.
				AppErrorReport.SubmitError ErrorSubmitter = new AppErrorReport.SubmitError();
				ErrorSubmitter.HostApplicationDataFolder = System.Windows.Forms.Application.CommonAppDataPath;
				ErrorSubmitter.ApplicationName = System.Reflection.Assembly.GetExecutingAssembly().GetName().Name;
				ErrorSubmitter.ApplicationVersion = new SolreRen.AutomaticUpdateSystems.ExVersion(System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString(), false).ToString();
				ErrorSubmitter.CloseApplicationWhenDone = false;
				ErrorSubmitter.AddExeception(e, "Handled exception");
				//An error here means that our windows media player control has crashed
				//Looks like we are missing a file...
			}
			gBufferTimer = null;
		}
		/// <summary>
		/// Snapshots volume and mute so the first tick reports only later changes. The timer is
		/// replaced with an unstarted 100 ms one, which callers start or replace.
		/// </summary>
		private void InternalPlayerStationBasics()
		{
			gErrorText = "";
			gLastVolumeStatus = gWinMediaPlayer.settings.volume;
			gLastMuteStatus = gWinMediaPlayer.settings.mute;
			//A station played without a stop before it still has its timer running
			if (gBufferTimer != null)
			{
				gBufferTimer.Stop();
				gBufferTimer.Dispose();
			}
			gBufferTimer = new System.Windows.Forms.Timer();
			gBufferTimer.Tick += new EventHandler(BufferTimer_Tick);
			gBufferTimer.Interval = gBufferInternalCheck;
		}
		#endregion
		#region Global Events - Windows Messages
		#region Windows Media Player Status Change
		/// <summary>
		/// Maps the player's state to eWMPPlayerStatus. Each branch requires a different current
		/// status so repeated notifications raise once. Stopped and MediaEnded are ignored once
		/// already Stopped, and MediaEnded is reported as Error. Ready after Reconnecting becomes
		/// TitleChanged, and states not listed raise nothing.
		/// </summary>
		private void WinMediaPlayer_PlayStateChange(int iNewState)
		{
			bool Raise = false;
			
			WMPPlayState OnlyState = (WMPLib.WMPPlayState)iNewState;
			//We really need some one to explain why the windows media player team distabled thier control
			//That is why we have to hack our stop function.
			if (gCurrentStatus != eWMPPlayerStatus.Stopped && OnlyState == WMPPlayState.wmppsStopped)
			{
				Raise = true;
				gCurrentStatus = eWMPPlayerStatus.Stopped;
			}
			else if (gCurrentStatus != eWMPPlayerStatus.Stopped && OnlyState == WMPPlayState.wmppsMediaEnded)
			{
				Raise = true;
				gCurrentStatus = eWMPPlayerStatus.Error;
			}
			else if (OnlyState == WMPPlayState.wmppsPaused && gCurrentStatus != eWMPPlayerStatus.Paused)
			{
				Raise = true;
				gCurrentStatus = eWMPPlayerStatus.Paused;
			}
			else if (OnlyState == WMPPlayState.wmppsReconnecting && gCurrentStatus != eWMPPlayerStatus.Reconnecting)
			{
				Raise = true;
				gCurrentStatus = eWMPPlayerStatus.Reconnecting;
			}
			else if (OnlyState == WMPPlayState.wmppsPlaying && gCurrentStatus != eWMPPlayerStatus.StartPlaying)
			{
				Raise = true;
				gCurrentStatus = eWMPPlayerStatus.StartPlaying;
			}
			else if (OnlyState == WMPPlayState.wmppsBuffering && gCurrentStatus != eWMPPlayerStatus.Buffering)
			{
				Raise = true;
				gCurrentStatus = eWMPPlayerStatus.Buffering;
			}
			else if (OnlyState == WMPPlayState.wmppsReady && gCurrentStatus == eWMPPlayerStatus.Reconnecting)
			{
				Raise = true;
				gCurrentStatus = eWMPPlayerStatus.TitleChanged;
			}
			if (Raise)
			{
				eventWMPlayerStatusChanged.Invoke(gCurrentStatus);
			}
		}
		#endregion
		//This event is getting called twipce every time hence the next procedure
		private void g_WinMediaPlayer_Buffering(bool Starting)
		{
			//See if we are not stopped, becuase this is messing are call backs...
			if (gCurrentStatus == eWMPPlayerStatus.Stopped)
			{
				return;
			}
			// Only the end of buffering acts: the timer is replaced by a started 1000 ms one,
			// moving from fast buffer polling to the slower playing rate.
			if (Starting)
			{
				return;
			}
			if (gBufferTimer != null)
			{
				gBufferTimer.Stop();
				gBufferTimer.Dispose();
				gBufferTimer = null;
			}
			gBufferTimer = new System.Windows.Forms.Timer();
			gBufferTimer.Tick += new EventHandler(BufferTimer_Tick);
			gBufferTimer.Interval = gBandwithUseInternalCheck;
			gBufferTimer.Start();
		}
		#endregion
		#region Events for this class
		#region Timer - BufferTimer_Tick
		/// <summary>
		/// Without a handler the tick does nothing. Once Stopped, the timer disposes itself.
		/// Progress below 100 raises Buffering once, while progress at 100 raises Playing on every
		/// tick.
		/// </summary>
		private void BufferTimer_Tick(object sender, EventArgs e)
		{
			if (this.eventWMPlayerStatusChanged == null)
			{
				return;
			}
			if (gCurrentStatus == eWMPPlayerStatus.Stopped)
			{
				if (gBufferTimer != null)
				{
					gBufferTimer.Dispose();
				}
				gBufferTimer = null;
				return;
			}
			//Buffer handling
			if (gWinMediaPlayer.network.bufferingProgress != 100 && gCurrentStatus != eWMPPlayerStatus.Buffering)
			{
				gCurrentStatus = eWMPPlayerStatus.Buffering;
				this.eventWMPlayerStatusChanged.Invoke(eWMPPlayerStatus.Buffering);
			}
			else if (gWinMediaPlayer.network.bufferingProgress == 100)
			{
				gCurrentStatus = eWMPPlayerStatus.Playing;
				this.eventWMPlayerStatusChanged.Invoke(eWMPPlayerStatus.Playing);
			}
			// Reconnect or a stop reached through the handlers above can clear gBufferTimer, so
			// the remaining checks are skipped.
			if (gBufferTimer == null || gCurrentStatus == eWMPPlayerStatus.Stopped)
			{
				return;
			}
			//Bandwidth calculation
			int BW = gWinMediaPlayer.network.bandWidth / 10000;
			int Vol = gWinMediaPlayer.settings.volume;
			bool Mute = gWinMediaPlayer.settings.mute;

			// Counts ticks where no data arrives and buffer progress hasn't moved: 1 per 100 ms
			// tick or 10 per 1000 ms tick. Either way 300 is about 30 seconds, for example 30
			// stalled ticks at 1000 ms, before Reconnect.
			if (gWinMediaPlayer.network.bandWidth == 0 && gWinMediaPlayer.network.bufferingProgress < 100)
			{
				if (gLastBufferStatus == gWinMediaPlayer.network.bufferingProgress)
				{
					if (gBufferTimer.Interval == gBufferInternalCheck)
					{
						gZeroBandwidthUseTime++;
					}
					else
					{
						gZeroBandwidthUseTime+= 10;
					}
				}
				gLastBufferStatus = gWinMediaPlayer.network.bufferingProgress;
				if (gZeroBandwidthUseTime >= 300)
				{
					gZeroBandwidthUseTime = 0;
					this.Reconnect();
				}
			}
			else
			{
				gZeroBandwidthUseTime = 0;
			}
			if (Vol != gLastVolumeStatus)
			{
				gLastVolumeStatus = Vol;
				this.eventWMPlayerStatusChanged.Invoke(eWMPPlayerStatus.VolumeChanged);
			}
			if (Mute != gLastMuteStatus)
			{
				gLastMuteStatus = Mute;
				this.eventWMPlayerStatusChanged.Invoke(eWMPPlayerStatus.MuteChanged);
			}
			if (BW != gLastBandwithUsage)
			{
				gLastBandwithUsage = BW;
				this.eventWMPlayerStatusChanged.Invoke(eWMPPlayerStatus.BandwithChange);
			}
		}
		#endregion
		#endregion
		#region WinAmp (.pls) station handling
		/// <summary>
		/// The result arrives in cbPlsFileDownloaded, possibly on the fetch's own thread; an
		/// existing parser is reused for the new fetch.
		/// </summary>
		private void StartPlayWinAmpStation(string FileOrUrl, bool TempStation)
		{
			this.eventWMPlayerStatusChanged.Invoke(eWMPPlayerStatus.GettingStationInformation);
			if (gPlsParser == null)
			{
				gPlsParser = new GetRemoteStationInformation(new GetRemoteStationInformation.GRSIParseDone(cbPlsFileDownloaded));
			}
			gPlsParser.IsTempStation = TempStation;
			gPlsParser.GetStationInformation(FileOrUrl);
		}
		/// <summary>
		/// Templinks needs at least one entry. With three links, Next(3) picks index 0, 1 or 2.
		/// </summary>
		private void InternalPlayStationWinamp(string[] Templinks)
		{
			//See if we are not stopped or in error
			if (gCurrentStatus != eWMPPlayerStatus.Stopped && gCurrentStatus != eWMPPlayerStatus.Error)
			{
				InternalStop();
			}
			gTempURLS = Templinks; //We will save this links, the wmp will try his best to work with links that give buffer underruns
			gWinMediaPlayer.URL = gTempURLS[gRandom.Next(gTempURLS.Length)];
			gWinMediaPlayer.controls.play();
			gCurrentURLType = eStationURLType.WinAmp;
			NoParms d = new NoParms(InvokedChangeTitle);
			this.Invoke(d);
		}
		/// <summary>
		/// Checks run in order: shutdown, move to the control's thread, a stop that cleared
		/// gPlsParser meanwhile, then the result. For a temporary or invalid current station,
		/// CurrentStation is rebuilt from the playlist's title and home page, with the playlist URL
		/// in the Low slot so Reconnect fetches it again.
		/// </summary>
		private void cbPlsFileDownloaded(bool Succfull, string[] Urls, string Title, string HomePageURL)
		{
			//some one is closing the app, we dont want to crash this thread
			if (gClosingDown)
			{
				return;
			}
			//The download ends on a thread of its own, the player and its timers belong to this control's thread
			if (this.InvokeRequired)
			{
				this.Invoke(new GetRemoteStationInformation.GRSIParseDone(cbPlsFileDownloaded), Succfull, Urls, Title, HomePageURL);
				return;
			}
			//Stopped while the station information was on its way
			if (gPlsParser == null)
			{
				return;
			}
			if (!Succfull | Urls == null)
			{
				// gPlsParser is cleared before InternalStop so the parser that just reported isn't
				// aborted.
				gPlsParser = null;
				InternalStop();
				NoParms d = new NoParms(InvokeErrorGettingTempStation);
				this.Invoke(d);
			}
			else
			{
				bool IsTemp = gPlsParser.IsTempStation;
				if (IsTemp || !RadioStations.IsValidStation(ref CurrentStation))
				{
					CurrentStation.StationName = Title;
					CurrentStation.StationUrlHigh = RSPUtils.GetStationUrlInformation("");
					CurrentStation.StationUrlMedium = RSPUtils.GetStationUrlInformation("");
					CurrentStation.StationUrlLow = RSPUtils.GetStationUrlInformation(gPlsParser.FileURL);
					CurrentStation.StationHomePage = HomePageURL;
					CurrentStation.StationStatus = eStationStatus.TempStation;
					CurrentStation.Folder = "";
					CurrentStation.Usage = 0;
					CurrentStation.TotalPlayTime = new TimeSpan(0);
					gStationTitle = Title;					
				}
				gTempURLS = Urls;
				// Cleared before playing, so the InternalStop inside InternalPlayStationWinamp
				// doesn't abort this finished parser.
				gPlsParser = null;
				if (!gClosingDown)
				{
					InternalPlayStationWinamp(Urls);
				}
			}
		}
		/// <summary>
		/// Stops playback and raises FailedGettingStationInformation, reached through Invoke after
		/// a failed or empty playlist fetch.
		/// </summary>
		private void InvokeErrorGettingTempStation()
		{
			InternalStop();
			this.eventWMPlayerStatusChanged.Invoke(eWMPPlayerStatus.FailedGettingStationInformation);
		}
		private void InvokedChangeTitle()
		{
			this.eventWMPlayerStatusChanged.Invoke(eWMPPlayerStatus.TitleChanged);
		}
		#endregion
		#endregion
	}
}
