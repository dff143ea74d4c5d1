/*
 * A dialog that updates the radio station list and the translation file from the versions and
 * addresses published through a WebUpdateCheck. When first shown, it reads the new versions and
 * download URLs and pre-checks each list that is newer than the local one or marked as broken; a
 * forced list starts downloading at once. Each finished download arrives in a callback that is
 * marshalled to the UI thread and dispatched on gCurrentTask. The station list is imported into
 * LocalDB and may be followed by the translation list, whose gzip file is unpacked, written and
 * reloaded. A failed download moves on to the next URL of the current list, and the form closes
 * after a summary message.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.IO.Compression;
using SolreRen.AutomaticUpdateSystems;
using SolreRen.UtilityClasses;
using RSP_Shared;
using RSP_Shared.Lists;

namespace Radio_Stream_Player
{
	public class ListUpdater : Form
	{
		/// <summary>
		/// Selects which branch of InvokedOnDownloadCompelete handles the next completion;
		/// HasStatus is the start state.
		/// </summary>
		private enum eCurrentTask
		{
			Error,
			HasStatus,
			GettingRadioList,
			GettingTranslationList,
		}

		/// <summary>
		/// Index of the next URL to try in gUrlTempList; it is 1 right after a download starts,
		/// because the first URL is tried at once.
		/// </summary>
		private int gLastUpdateUrlIndex;

		private HttpDownloader gWebDownloader;

		/// <summary>
		/// Points to whichever of the station or translation URL arrays is being downloaded, so the
		/// error handler can fall back without knowing which list it is.
		/// </summary>
		private String[] gUrlTempList = null;
		private String[] gUrlTranslationList = null;
		private String[] gUrlStationList = null;
		/// <summary>
		/// Set only once a download actually changed something; the caller reads these flags
		/// through RadioListChanged and TranslationListChanged after the form closes.
		/// </summary>
		private bool gRadioStationListChanged;
		private bool gTranslationListChanged;
		/// <summary>
		/// When set before showing, the list is downloaded without waiting for the button, and its
		/// check box cannot be cleared.
		/// </summary>
		private bool gForceRadioListUpdate;
		private bool gForceTranslationListUpdate;

		private Version gNewStationListVersion;
		private Version gNewTranslationListVersion;

		private eCurrentTask gCurrentTask;
		private WebUpdateCheck gWebUpdateCheck;

		/// <summary>
		/// Import counts from the last station list update, read by DoneWithUpdates only when
		/// gRadioStationListChanged is true.
		/// </summary>
		private StationExportImporter.stStationListImporter gStationUpdateStats;

		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Button bUpdate;
		private System.Windows.Forms.CheckBox cbRadioListUpdate;
		private System.Windows.Forms.CheckBox cbUpdateTranslationList;
		private System.Windows.Forms.Label lStatus;

		public ListUpdater( WebUpdateCheck UpdateCheck )
		{
			gWebUpdateCheck = UpdateCheck;
			SharedConstructor();
		}
		private void SharedConstructor()
		{
			InitializeComponent();

			gRadioStationListChanged = false;
			gCurrentTask = eCurrentTask.HasStatus;

			Shown += new EventHandler( UpdateRadioStationList_Shown );
			FormClosing += new FormClosingEventHandler( UpdateRadioStationList_FormClosing );

			TranslateForm();

			// The three callbacks come from the downloader, and the completion and error ones are
			// marshalled to the UI thread before they touch controls.
			gWebDownloader = new HttpDownloader();
			gWebDownloader.cbProgressReports = new HttpDownloader.dOnProgressReports( UpdateProgress );
			gWebDownloader.cbOnDoneWorking = new HttpDownloader.dOnDoneWorking( OnDownloadCompelete );
			gWebDownloader.cbOnError = new HttpDownloader.dOnError( OnDownloadError );
		}
		private void UpdateRadioStationList_FormClosing( object sender, FormClosingEventArgs e )
		{
			gWebDownloader.Stop();
		}
		private void UpdateRadioStationList_Shown( object sender, EventArgs e )
		{
			// Reuses the completion handler while gCurrentTask is still HasStatus, so showing the
			// form reads the version and URL information instead of downloading.
			InvokedOnDownloadCompelete();
		}
		private void TranslateForm()
		{
			lStatus.Text = MainWindow.TranSystem.GetTranslation( "SelectWhatUpdate" );
			bUpdate.Text = MainWindow.TranSystem.GetTranslation( "Update" );
			cbRadioListUpdate.Text = MainWindow.TranSystem.GetTranslation( "UpdateRadioStations" );
			cbUpdateTranslationList.Text = MainWindow.TranSystem.GetTranslation( "UpdateTranslationList" );
		}
		public bool RadioListChanged
		{
			get { return gRadioStationListChanged; }
		}
		public bool TranslationListChanged
		{
			get { return gTranslationListChanged; }
		}
		public bool ForceRadioListUpdate
		{
			get { return gForceRadioListUpdate; }
			set { gForceRadioListUpdate = value; }
		}
		public bool ForceTranslationListUpdate
		{
			get { return gForceTranslationListUpdate; }
			set { gForceTranslationListUpdate = value; }
		}
		private delegate void ProgressUpdate( int NewValue );
		private void UpdateProgress( int ClientID, long BytesRead, long TotalBytes )
		{
		}

		/// <summary>
		/// When we call this, we want to do work that affects the GUI, so we are using delegates
		/// </summary>
		private delegate void UpdateTick();
		private void OnDownloadCompelete( int ClientID )
		{
			UpdateTick d = new UpdateTick( InvokedOnDownloadCompelete );
			// Invoke runs the handler on the thread that owns the form and waits for it, so the
			// downloader's callback returns only after the step is handled.
			Invoke( d );
		}
		private void InvokedOnDownloadCompelete()
		{
			if ( gCurrentTask == eCurrentTask.HasStatus )
			{
				String NewTranslationListVersion = gWebUpdateCheck.GetExtraItemString( "TranslationListVersion" );
				String NewStationListVersion = gWebUpdateCheck.GetExtraItemString( "StationListVersion" );

				gNewStationListVersion = SolreRen.UtilityClasses.UtilFunctions.GetVersionFromString( NewStationListVersion );
				gNewTranslationListVersion = SolreRen.UtilityClasses.UtilFunctions.GetVersionFromString( NewTranslationListVersion );

				// Each item may hold several addresses separated by '|'; for example "u1|u2" gives
				// two URLs tried in order, while an empty item gives one empty string, which the
				// check below rejects.
				this.gUrlStationList = gWebUpdateCheck.GetExtraItemString( "StationListDownloadUrl" ).Split( '|' );
				this.gUrlTranslationList = gWebUpdateCheck.GetExtraItemString( "TranslationListUrl" ).Split( '|' );

				if ( String.IsNullOrEmpty( NewStationListVersion ) || String.IsNullOrEmpty( NewTranslationListVersion ) ||
					gUrlStationList == null || String.IsNullOrEmpty( gUrlStationList[ 0 ] ) || // Error checking
					gUrlTranslationList == null || String.IsNullOrEmpty( gUrlTranslationList[ 0 ] ) )
				{
					String ErrDownTitle = MainWindow.TranSystem.GetTranslation( "ListUpdateErrorWithUpdateTitle" );
					String ErrDownText = MainWindow.TranSystem.GetTranslation( "ListUpdateErrorWithUpdateText" );

					MessageBox.Show( ErrDownText, ErrDownTitle );

					DoneWithUpdates();

					return;
				}

				// The button is enabled only once the information is valid; the designer starts it
				// disabled.
				bUpdate.Enabled = true;

				// System.Version compares field by field, so 1.10 is newer than 1.9; a list marked
				// in error is offered again whatever its version.
				if ( gNewStationListVersion > LocalDB.AppSettings.StationListVersion || LocalDB.ErrorInList )
				{
					cbRadioListUpdate.Checked = true;
				}
				if ( gNewTranslationListVersion > MainWindow.TranSystem.ListVersion || MainWindow.TranSystem.ErrorInList )
				{
					cbUpdateTranslationList.Checked = true;
				}

				gCurrentTask = eCurrentTask.HasStatus;
				lStatus.Text = MainWindow.TranSystem.GetTranslation( "Status" ) + " " + MainWindow.TranSystem.GetTranslation( "SelectWhatUpdate" );


				// With both lists forced, only the station download starts here, and its
				// completion branch chains the translation list.
				if ( ForceRadioListUpdate )
				{
					if ( ForceTranslationListUpdate ) // Other one to update
					{
						cbUpdateTranslationList.Checked = true;
					}

					cbRadioListUpdate.Checked = true;
					// The button stays disabled during a forced run, so the user cannot start a
					// second download.
					bUpdate.Enabled = false;

					StartDownloadingRadioStationList();
				}
				else if ( ForceTranslationListUpdate )
				{
					cbUpdateTranslationList.Checked = true;
					bUpdate.Enabled = false;

					StartDownloadingTranslationList();
				}
			}
			else if ( gCurrentTask == eCurrentTask.GettingRadioList )
			{
				StationExportImporter Importer = new StationExportImporter();
				// The downloaded file is merged into the shared station and tag lists, passed by
				// reference, and the call returns the add, update and remove counts.
				gStationUpdateStats = Importer.ReadListFromFile( gWebDownloader.LocalFile, ref LocalDB.StationList, ref LocalDB.TagList );
				File.Delete( gWebDownloader.LocalFile );
				// An empty result marks the list as broken, which makes the next status check
				// pre-check the station box.
				LocalDB.ErrorInList = LocalDB.StationList.Count == 0;

				LocalDB.AppSettings.StationListVersion = gNewStationListVersion;

				// Any non-zero count marks the list as changed; for example, one updated tag and
				// nothing else is enough.
				if ( gStationUpdateStats.StationsAdded > 0 || gStationUpdateStats.StationsRemoved > 0 ||
					gStationUpdateStats.StationsUpdated > 0 || gStationUpdateStats.TagsAdded > 0 ||
					gStationUpdateStats.TagsUpdated > 0 )
					gRadioStationListChanged = true;

				// Both branches start the translation download; otherwise the run ends here.
				if ( ForceTranslationListUpdate )
				{
					StartDownloadingTranslationList();
				}
				else if ( cbUpdateTranslationList.Checked )
				{
					StartDownloadingTranslationList();
				}
				else
				{
					DoneWithUpdates();
				}

			}
			else if ( gCurrentTask == eCurrentTask.GettingTranslationList )
			{
				// The whole gzip file is read into memory first, so the temp file can be deleted
				// before decompressing.
				Byte[] WriteData = File.ReadAllBytes( gWebDownloader.LocalFile );
				File.Delete( gWebDownloader.LocalFile );
				MemoryStream CompressedStream = new MemoryStream( WriteData );
				GZipStream UnzipStream = new GZipStream( CompressedStream, CompressionMode.Decompress );
				WriteData = RSPUtils.GetStreamBytes( UnzipStream );

				// The decompressed bytes are read as UTF-8 text, and UpdateTranslationList saves
				// them again as UTF-8.
				string NewListContent = Encoding.UTF8.GetString( WriteData );

				UpdateTranslationList( NewListContent );

                DoneWithUpdates();
			}
		}
		private void OnDownloadError( int ClientID, HttpDownloader.eDownloadStatus ErrorType )
		{
			UpdateTick d = new UpdateTick( InvokedOnDownloadError );
			Invoke( d );
		}
		private void InvokedOnDownloadError()
		{
			// Worked case with two URLs: the start tries index 0 and sets 1, the first error tries
			// index 1 and sets 2, and the second error finds 2 not below 2 and gives up.
			if ( gLastUpdateUrlIndex < gUrlTempList.Length )
			{
				// The next address, to a file as the first one: the list is read from LocalFile
				gWebDownloader.DownloadFile( gUrlTempList[ gLastUpdateUrlIndex ], RSPUtils.GetRandomTempFile() );
				gLastUpdateUrlIndex++;
			}
			else
			{
				MessageBox.Show( "There was a error trying to download the update information, make sure your firewall is not " +
					"blocking this process and your connected to the internet.",
					"Error Downloading" );
				// Resetting the index and re-enabling the button lets the user press Update to
				// retry from the first address.
				gLastUpdateUrlIndex = 0;
				this.bUpdate.Enabled = true;
			}
		}
		/// <summary>
		/// Builds the summary from the flags and counts, shows it, then always closes the form.
		/// </summary>
		private void DoneWithUpdates()
		{
			String Message = "";
			if ( gRadioStationListChanged )
			{
				Message = "Station list changes" + Environment.NewLine;
				if ( gStationUpdateStats.StationsAdded > 0 )
					Message += "Stations added: " + gStationUpdateStats.StationsAdded + Environment.NewLine;
				if ( gStationUpdateStats.TagsAdded > 0 )
					Message += "Stations tags added: " + gStationUpdateStats.TagsAdded + Environment.NewLine;
				if ( gStationUpdateStats.StationsUpdated > 0 )
					Message += "Stations updated: " + gStationUpdateStats.StationsUpdated + Environment.NewLine;
				if ( gStationUpdateStats.TagsUpdated > 0 )
					Message += "Stations tags updated: " + gStationUpdateStats.TagsUpdated + Environment.NewLine;
				if ( gStationUpdateStats.StationsRemoved > 0 )
					Message += "Stations removed: " + gStationUpdateStats.StationsRemoved + Environment.NewLine;
			}
			if ( gTranslationListChanged )
			{
				if ( Message.Length == 0 )
					Message = "Station list changes" + Environment.NewLine;
				else
					Message += Environment.NewLine;

				// ListVersion is read after ClearAndReloadTranslations has run, so it reports the
				// newly loaded version.
				Message += "Updated translation list to version: " + MainWindow.TranSystem.ListVersion;
			}
			if ( Message.Length == 0 )
				MessageBox.Show( "Nothing was updated, try again later", "Nothing was updated" );
			else
				MessageBox.Show( Message, "Radio Stream Player Updated" );

			Close();
		}
		/// <summary>
		/// The task is switched before DownloadFile, so the completion handler takes the station
		/// branch; each attempt writes to a new random temp file.
		/// </summary>
		private void StartDownloadingRadioStationList()
		{
			gCurrentTask = eCurrentTask.GettingRadioList;
			gLastUpdateUrlIndex = 0;
			gUrlTempList = gUrlStationList;

			lStatus.Text = MainWindow.TranSystem.GetTranslation( "Status" ) + " " + MainWindow.TranSystem.GetTranslation( "StatusGettingRadioList" );

			gWebDownloader.DownloadFile( gUrlTempList[ gLastUpdateUrlIndex ], RSPUtils.GetRandomTempFile() );

			gLastUpdateUrlIndex++;
		}
		private void StartDownloadingTranslationList()
		{
			gCurrentTask = eCurrentTask.GettingTranslationList;
			gLastUpdateUrlIndex = 0;
			gUrlTempList = gUrlTranslationList;

			lStatus.Text = MainWindow.TranSystem.GetTranslation( "Status" ) + " " + MainWindow.TranSystem.GetTranslation( "StatusGettingTranslationList" );

			gWebDownloader.DownloadFile( gUrlTempList[ gLastUpdateUrlIndex ], RSPUtils.GetRandomTempFile() );

			gLastUpdateUrlIndex++;
		}
		/// <summary>
		/// Deletes any existing file first, writes the new content, then reloads, so the rest of
		/// the program uses the new translations at once.
		/// </summary>
		private void UpdateTranslationList( String NewContent )
		{
			gTranslationListChanged = true;

			String LocalFileToLoad = MainWindow.TranSystem.TranslationFile;

			if ( File.Exists( LocalFileToLoad ) )
				UtilFunctions.DeleteFile( LocalFileToLoad );

			File.WriteAllText( LocalFileToLoad, NewContent, Encoding.UTF8 );

			MainWindow.TranSystem.ClearAndReloadTranslations();
		}

		#region Buttons and events
		private void bDwnStart_Click( object sender, EventArgs e )
		{
			// Disabled first, so a second click cannot start another download while this one runs.
			bUpdate.Enabled = false;

			if ( !cbRadioListUpdate.Checked && !cbUpdateTranslationList.Checked )
			{
				String ShortMessage = MainWindow.TranSystem.GetTranslation( "SelectUpdateMsg" );
				String ShortCaption = MainWindow.TranSystem.GetTranslation( "SelectUpdateTitle" );
				MessageBox.Show( ShortMessage, ShortCaption );
				bUpdate.Enabled = true;
				return;
			}
			// The station list goes first when checked, and the translation list is then chained
			// from its completion handler.
			if ( cbRadioListUpdate.Checked )
				StartDownloadingRadioStationList();
			else
				StartDownloadingTranslationList();
		}
		#endregion

		private void cbRadioListUpdate_CheckedChanged( object sender, EventArgs e )
		{
			// Setting Checked back to true raises CheckedChanged again, but the value no longer
			// changes there, so the loop stops after one round.
			if ( gForceRadioListUpdate )
			{
				cbRadioListUpdate.Checked = true;
			}
		}

		private void cbUpdateTranslationList_CheckedChanged( object sender, EventArgs e )
		{
			if ( gForceTranslationListUpdate )
			{
				cbUpdateTranslationList.Checked = true;
			}
		}

		protected override void Dispose( bool disposing )
		{
			if ( disposing && ( components != null ) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Designer layout; bUpdate starts disabled until the status check enables it.
		/// </summary>
		private void InitializeComponent()
		{
			this.bUpdate = new System.Windows.Forms.Button();
			this.cbRadioListUpdate = new System.Windows.Forms.CheckBox();
			this.cbUpdateTranslationList = new System.Windows.Forms.CheckBox();
			this.lStatus = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// bUpdate
			// 
			this.bUpdate.Enabled = false;
			this.bUpdate.Location = new System.Drawing.Point( 296, 12 );
			this.bUpdate.Name = "bUpdate";
			this.bUpdate.Size = new System.Drawing.Size( 82, 29 );
			this.bUpdate.TabIndex = 2;
			this.bUpdate.Text = "Update";
			this.bUpdate.UseVisualStyleBackColor = true;
			this.bUpdate.Click += new System.EventHandler( this.bDwnStart_Click );
			// 
			// cbRadioListUpdate
			// 
			this.cbRadioListUpdate.AutoSize = true;
			this.cbRadioListUpdate.Location = new System.Drawing.Point( 12, 12 );
			this.cbRadioListUpdate.Name = "cbRadioListUpdate";
			this.cbRadioListUpdate.Size = new System.Drawing.Size( 136, 17 );
			this.cbRadioListUpdate.TabIndex = 3;
			this.cbRadioListUpdate.Text = "Update radio station list";
			this.cbRadioListUpdate.UseVisualStyleBackColor = true;
			this.cbRadioListUpdate.CheckedChanged += new System.EventHandler( this.cbRadioListUpdate_CheckedChanged );
			// 
			// cbUpdateTranslationList
			// 
			this.cbUpdateTranslationList.AutoSize = true;
			this.cbUpdateTranslationList.Location = new System.Drawing.Point( 12, 35 );
			this.cbUpdateTranslationList.Name = "cbUpdateTranslationList";
			this.cbUpdateTranslationList.Size = new System.Drawing.Size( 128, 17 );
			this.cbUpdateTranslationList.TabIndex = 4;
			this.cbUpdateTranslationList.Text = "Update translation file";
			this.cbUpdateTranslationList.UseVisualStyleBackColor = true;
			this.cbUpdateTranslationList.CheckedChanged += new System.EventHandler( this.cbUpdateTranslationList_CheckedChanged );
			// 
			// lStatus
			// 
			this.lStatus.AutoSize = true;
			this.lStatus.Location = new System.Drawing.Point( 12, 55 );
			this.lStatus.Name = "lStatus";
			this.lStatus.Size = new System.Drawing.Size( 40, 13 );
			this.lStatus.TabIndex = 5;
			this.lStatus.Text = "Status:";
			// 
			// ListUpdater
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoSize = true;
			this.AutoValidate = System.Windows.Forms.AutoValidate.EnablePreventFocusChange;
			this.ClientSize = new System.Drawing.Size( 390, 81 );
			this.Controls.Add( this.lStatus );
			this.Controls.Add( this.cbUpdateTranslationList );
			this.Controls.Add( this.cbRadioListUpdate );
			this.Controls.Add( this.bUpdate );
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.Name = "ListUpdater";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Updater";
			this.ResumeLayout( false );
			this.PerformLayout();

		}
	}
}
