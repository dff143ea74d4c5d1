/*
 * Runs a dialog that crawls a website the user enters and lists the links it finds ending in .asx,
 * .pls or .m3u. The WebSpider reports progress, byte counts, each found link and completion
 * through four callbacks, which are marshalled onto the UI thread with Invoke before they touch
 * controls. A single listed link can be test-played through the shared MainWindow.gWMPWrapper
 * player, whose status events drive the status label and the Test button text. Choosing one to
 * three links stores them in SelectedStationURL and closes the form. Closing stops playback,
 * disposes the spider and drops the player subscription.
 */
using System;
using System.Windows.Forms;
using SolreRen.Controls;
using SolreRen.UtilityClasses;
using RSP_Shared.WMPlayer;

namespace Radio_Stream_Player.EditStationList
{
    public class FindStation : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;
        private SolreRen.Controls.CircularProgressIndicator CircularIndicator;
        private System.Windows.Forms.Button bSearch;
        private System.Windows.Forms.TextBox tbWebsiteLink;
        private System.Windows.Forms.ListBox lbFoundStations;
        private System.Windows.Forms.Button bAbort;
        private System.Windows.Forms.Label lUsage;
        private System.Windows.Forms.LinkLabel llHowTo;
        private System.Windows.Forms.Label lStationsURLsFound;
        private System.Windows.Forms.Label lStationsURLsFoundText;
        private System.Windows.Forms.Label lDataDownloadedText;
        private System.Windows.Forms.Label lDataDownloaded;
        private System.Windows.Forms.Button bTestURL;
        private System.Windows.Forms.Label lPlayStatus;
        private System.Windows.Forms.Label lPlayStatusText;
        private System.Windows.Forms.Button bUseStation;

        /// <summary>
        /// Created and wired in the constructor and disposed in FindStation_FormClosing, so each
        /// dialog instance owns one crawler.
        /// </summary>
        private WebSpider gWebSpider;
        /// <summary>
        /// Count of links added since the last Search click; bSearch_Click resets it and
        /// InvokedAddNewStation increments it along with its label.
        /// </summary>
        private int gStationsFound;

        /// <summary>
        /// Stays null unless Use station succeeds, so a caller reading SelectedStationURL after the
        /// dialog closes any other way gets null; otherwise it holds one to three URLs.
        /// </summary>
        private string[] gSelectedStationURL;
        public string[] SelectedStationURL { get { return this.gSelectedStationURL; } }

        #region Class init code

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FindStation));
            this.bSearch = new System.Windows.Forms.Button();
            this.tbWebsiteLink = new System.Windows.Forms.TextBox();
            this.lbFoundStations = new System.Windows.Forms.ListBox();
            this.bAbort = new System.Windows.Forms.Button();
            this.lUsage = new System.Windows.Forms.Label();
            this.llHowTo = new System.Windows.Forms.LinkLabel();
            this.lStationsURLsFound = new System.Windows.Forms.Label();
            this.lStationsURLsFoundText = new System.Windows.Forms.Label();
            this.lDataDownloadedText = new System.Windows.Forms.Label();
            this.lDataDownloaded = new System.Windows.Forms.Label();
            this.bTestURL = new System.Windows.Forms.Button();
            this.CircularIndicator = new SolreRen.Controls.CircularProgressIndicator();
            this.lPlayStatus = new System.Windows.Forms.Label();
            this.lPlayStatusText = new System.Windows.Forms.Label();
            this.bUseStation = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // bSearch
            // 
            this.bSearch.Location = new System.Drawing.Point(249, 10);
            this.bSearch.Name = "bSearch";
            this.bSearch.Size = new System.Drawing.Size(75, 23);
            this.bSearch.TabIndex = 1;
            this.bSearch.Text = "&Search";
            this.bSearch.UseVisualStyleBackColor = true;
            this.bSearch.Click += new System.EventHandler(this.bSearch_Click);
            // 
            // tbWebsiteLink
            // 
            this.tbWebsiteLink.Location = new System.Drawing.Point(12, 12);
            this.tbWebsiteLink.Name = "tbWebsiteLink";
            this.tbWebsiteLink.Size = new System.Drawing.Size(228, 20);
            this.tbWebsiteLink.TabIndex = 2;
            this.tbWebsiteLink.Text = "Enter website url";
            // 
            // lbFoundStations
            // 
            this.lbFoundStations.FormattingEnabled = true;
            this.lbFoundStations.Location = new System.Drawing.Point(12, 176);
            this.lbFoundStations.Name = "lbFoundStations";
            this.lbFoundStations.SelectionMode = System.Windows.Forms.SelectionMode.MultiSimple;
            this.lbFoundStations.Size = new System.Drawing.Size(312, 108);
            this.lbFoundStations.TabIndex = 3;
            this.lbFoundStations.SelectedIndexChanged += new System.EventHandler(this.lbFoundStations_SelectedIndexChanged);
            // 
            // bAbort
            // 
            this.bAbort.Location = new System.Drawing.Point(249, 39);
            this.bAbort.Name = "bAbort";
            this.bAbort.Size = new System.Drawing.Size(75, 23);
            this.bAbort.TabIndex = 4;
            this.bAbort.Text = "&Abort";
            this.bAbort.UseVisualStyleBackColor = true;
            this.bAbort.Click += new System.EventHandler(this.bAbort_Click);
            // 
            // lUsage
            // 
            this.lUsage.AutoSize = true;
            this.lUsage.Location = new System.Drawing.Point(9, 147);
            this.lUsage.Name = "lUsage";
            this.lUsage.Size = new System.Drawing.Size(231, 13);
            this.lUsage.TabIndex = 5;
            this.lUsage.Text = "Click on any of the station links you want to use";
            // 
            // llHowTo
            // 
            this.llHowTo.ActiveLinkColor = System.Drawing.Color.Blue;
            this.llHowTo.AutoSize = true;
            this.llHowTo.Location = new System.Drawing.Point(9, 160);
            this.llHowTo.Name = "llHowTo";
            this.llHowTo.Size = new System.Drawing.Size(175, 13);
            this.llHowTo.TabIndex = 6;
            this.llHowTo.TabStop = true;
            this.llHowTo.Text = "Read more about this feature online";
            this.llHowTo.VisitedLinkColor = System.Drawing.Color.Blue;
            this.llHowTo.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llHowTo_LinkClicked);
            // 
            // lStationsURLsFound
            // 
            this.lStationsURLsFound.AutoSize = true;
            this.lStationsURLsFound.Location = new System.Drawing.Point(9, 35);
            this.lStationsURLsFound.Name = "lStationsURLsFound";
            this.lStationsURLsFound.Size = new System.Drawing.Size(128, 13);
            this.lStationsURLsFound.TabIndex = 8;
            this.lStationsURLsFound.Text = "Station URLs discovered:";
            // 
            // lStationsURLsFoundText
            // 
            this.lStationsURLsFoundText.AutoSize = true;
            this.lStationsURLsFoundText.Location = new System.Drawing.Point(143, 35);
            this.lStationsURLsFoundText.Name = "lStationsURLsFoundText";
            this.lStationsURLsFoundText.Size = new System.Drawing.Size(13, 13);
            this.lStationsURLsFoundText.TabIndex = 9;
            this.lStationsURLsFoundText.Text = "0";
            // 
            // lDataDownloadedText
            // 
            this.lDataDownloadedText.AutoSize = true;
            this.lDataDownloadedText.Location = new System.Drawing.Point(143, 48);
            this.lDataDownloadedText.Name = "lDataDownloadedText";
            this.lDataDownloadedText.Size = new System.Drawing.Size(13, 13);
            this.lDataDownloadedText.TabIndex = 14;
            this.lDataDownloadedText.Text = "0";
            // 
            // lDataDownloaded
            // 
            this.lDataDownloaded.AutoSize = true;
            this.lDataDownloaded.Location = new System.Drawing.Point(9, 48);
            this.lDataDownloaded.Name = "lDataDownloaded";
            this.lDataDownloaded.Size = new System.Drawing.Size(94, 13);
            this.lDataDownloaded.TabIndex = 13;
            this.lDataDownloaded.Text = "Data downloaded:";
            // 
            // bTestURL
            // 
            this.bTestURL.Enabled = false;
            this.bTestURL.Location = new System.Drawing.Point(249, 98);
            this.bTestURL.Name = "bTestURL";
            this.bTestURL.Size = new System.Drawing.Size(75, 23);
            this.bTestURL.TabIndex = 16;
            this.bTestURL.Text = "&Test URL";
            this.bTestURL.UseVisualStyleBackColor = true;
            this.bTestURL.Click += new System.EventHandler(this.bTestURL_Click);
            // 
            // CircularIndicator
            // 
            this.CircularIndicator.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.CircularIndicator.CircleColor = System.Drawing.Color.DarkGreen;
            this.CircularIndicator.Location = new System.Drawing.Point(202, 38);
            this.CircularIndicator.Name = "CircularIndicator";
            this.CircularIndicator.Size = new System.Drawing.Size(41, 41);
            this.CircularIndicator.TabIndex = 15;
            this.CircularIndicator.Visible = false;
            // 
            // lPlayStatus
            // 
            this.lPlayStatus.AutoSize = true;
            this.lPlayStatus.Location = new System.Drawing.Point(12, 98);
            this.lPlayStatus.Name = "lPlayStatus";
            this.lPlayStatus.Size = new System.Drawing.Size(40, 13);
            this.lPlayStatus.TabIndex = 17;
            this.lPlayStatus.Text = "Status:";
            this.lPlayStatus.Visible = false;
            // 
            // lPlayStatusText
            // 
            this.lPlayStatusText.AutoSize = true;
            this.lPlayStatusText.Location = new System.Drawing.Point(58, 98);
            this.lPlayStatusText.Name = "lPlayStatusText";
            this.lPlayStatusText.Size = new System.Drawing.Size(61, 13);
            this.lPlayStatusText.TabIndex = 18;
            this.lPlayStatusText.Text = "Connecting";
            this.lPlayStatusText.Visible = false;
            // 
            // bUseStation
            // 
            this.bUseStation.Enabled = false;
            this.bUseStation.Location = new System.Drawing.Point(249, 127);
            this.bUseStation.Name = "bUseStation";
            this.bUseStation.Size = new System.Drawing.Size(75, 23);
            this.bUseStation.TabIndex = 19;
            this.bUseStation.Text = "&Use station";
            this.bUseStation.UseVisualStyleBackColor = true;
            this.bUseStation.Click += new System.EventHandler(this.bUseStation_Click);
            // 
            // FindStation
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(336, 296);
            this.Controls.Add(this.bUseStation);
            this.Controls.Add(this.lPlayStatus);
            this.Controls.Add(this.lPlayStatusText);
            this.Controls.Add(this.bTestURL);
            this.Controls.Add(this.lDataDownloadedText);
            this.Controls.Add(this.lDataDownloaded);
            this.Controls.Add(this.lStationsURLsFoundText);
            this.Controls.Add(this.lStationsURLsFound);
            this.Controls.Add(this.llHowTo);
            this.Controls.Add(this.lUsage);
            this.Controls.Add(this.bAbort);
            this.Controls.Add(this.lbFoundStations);
            this.Controls.Add(this.tbWebsiteLink);
            this.Controls.Add(this.bSearch);
            this.Controls.Add(this.CircularIndicator);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FindStation";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Find Stations";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        public FindStation()
        {
            this.InitializeComponent();

            FormClosing += new FormClosingEventHandler(FindStation_FormClosing);

            gWebSpider = new WebSpider();
            // All four callbacks are assigned before any search can start, because the Search
            // button only exists once the constructor has returned.
            gWebSpider.cbSearchingFinnished = new WebSpider.SearchingFinnished(this.cbFinnshedSearching);
            gWebSpider.cbUpdateTick = new WebSpider.UpdateTick(this.cbProgressUpdate);
            gWebSpider.cbNewStationFound = new WebSpider.NewStationURL(this.cbAddNewStation);
            gWebSpider.cbDownloadedBytes = new WebSpider.DownloadedBytes(this.cbDownloadedBytes);

            // Only links with these endings are reported to cbAddNewStation.
            gWebSpider.UrlsEndingWeAreLookingFor = new string[] { ".asx", ".pls", ".m3u" };
            gWebSpider.AddExtentionIgnore(".exe");
            gWebSpider.AddExtentionIgnore(".zip");

            gWebSpider.AddExtentionIgnore(".gif");
            gWebSpider.AddExtentionIgnore(".jpg");
            gWebSpider.AddExtentionIgnore(".png");

            // Runs after InitializeComponent so the translated strings replace the designer's
            // default texts.
            TranslateForm();
            gStationsFound = 0;
            gSelectedStationURL = null;

            // The player is shared with the main window, so this handler must be removed in
            // FindStation_FormClosing or the wrapper would keep calling into a closed form.
            MainWindow.gWMPWrapper.eventWMPlayerStatusChanged += new WMPWrapper.WMPPlayerStatus(this.cbWMPWrapperStateChanged);
        }

        private void TranslateForm()
        {
            this.Text = MainWindow.TranSystem.GetTranslation("FindStationTitle");
            tbWebsiteLink.Text = MainWindow.TranSystem.GetTranslation("EnterWebSiteURL");
            bSearch.Text = MainWindow.TranSystem.GetTranslation("Search");
            bAbort.Text = MainWindow.TranSystem.GetTranslation("Abort");
            lStationsURLsFound.Text = MainWindow.TranSystem.GetTranslation("StationsFound");
            lDataDownloaded.Text = MainWindow.TranSystem.GetTranslation("DataDownloaded");
            lUsage.Text = MainWindow.TranSystem.GetTranslation("FindStationClickToUse");
            llHowTo.Text = MainWindow.TranSystem.GetTranslation("FindStationHowTo");
            bTestURL.Text = MainWindow.TranSystem.GetTranslation("TestStation");
            lPlayStatus.Text = MainWindow.TranSystem.GetTranslation("Status");
            bUseStation.Text = MainWindow.TranSystem.GetTranslation("UseStation");
        }
        #endregion

        #region callbacks

        private void cbDownloadedBytes(long BytesGotten)
        {
            // Invoke blocks the calling thread until the label has been updated on the UI thread.
            WebSpider.DownloadedBytes d = new WebSpider.DownloadedBytes(this.InvokedDownloadedBytes);
            this.Invoke(d, new object[] { BytesGotten });
        }

        private void InvokedDownloadedBytes(long BytesGotten)
        {
            this.lDataDownloadedText.Text = UtilFunctions.GetSizeString(BytesGotten);
        }

        private void cbAddNewStation(string NewStationURL)
        {
            WebSpider.NewStationURL d = new WebSpider.NewStationURL(this.InvokedAddNewStation);
            this.Invoke(d, new object[] { NewStationURL });
        }

        /// <summary>
        /// Each reported URL is appended as reported; duplicates are not filtered here.
        /// </summary>
        private void InvokedAddNewStation(string NewStationURL)
        {
            this.lbFoundStations.Items.Add(NewStationURL);
            this.gStationsFound++;
            this.lStationsURLsFoundText.Text = this.gStationsFound.ToString();
        }

        private void cbFinnshedSearching()
        {
            // UpdateTick is reused as the delegate type because it is parameterless, matching
            // InvokedFinnshedSearching.
            WebSpider.UpdateTick d = new WebSpider.UpdateTick(this.InvokedFinnshedSearching);
            this.Invoke(d);
        }

        private void InvokedFinnshedSearching()
        {
            this.CircularIndicator.Visible = false;
            this.bSearch.Enabled = true;
            this.tbWebsiteLink.Enabled = true;
            // Relabelling to Exit matches bAbort_Click, which closes the form whenever the Search
            // button is enabled.
            this.bAbort.Text = "&Exit";

            String title = "Search done";
            String text = "Searching for stations is now done, you should check the list bellow for found links";
            MessageBox.Show(text, title);
        }

        private void cbProgressUpdate()
        {
            // Unlike the other callbacks, this one checks InvokeRequired, so it works when called
            // on either thread; from a worker thread it re-enters itself on the UI thread and
            // returns.
            if (this.InvokeRequired)
            {
                WebSpider.UpdateTick d = new WebSpider.UpdateTick(cbProgressUpdate);
                this.Invoke(d);
                return;
            }
            this.CircularIndicator.ManualTick();
        }

        private void cbWMPWrapperStateChanged(WMPWrapper.eWMPPlayerStatus NewStatus)
        {
            // Statuses not listed here leave the label unchanged.
            switch (NewStatus)
            {
                case WMPWrapper.eWMPPlayerStatus.StartPlaying:
                    this.lPlayStatusText.Text = MainWindow.TranSystem.GetTranslation("Playing");
                    break;
                case WMPWrapper.eWMPPlayerStatus.Error:
                case WMPWrapper.eWMPPlayerStatus.FailedGettingStationInformation:
                    // A message box is shown each time an error status arrives while this dialog
                    // is subscribed.
                    this.lPlayStatusText.Text = MainWindow.TranSystem.GetTranslation("Error");

                    String title = MainWindow.TranSystem.GetTranslation("ErrorTestingStationTitle");
                    String text = MainWindow.TranSystem.GetTranslation("ErrorTestingStationMsg");
                    MessageBox.Show(text, title);
                    break;
                case WMPWrapper.eWMPPlayerStatus.Stopped:
                    // Restoring the button text means the next Test click starts playback again
                    // instead of stopping it.
                    this.bTestURL.Text = MainWindow.TranSystem.GetTranslation("TestStation");
                    this.lPlayStatusText.Text = MainWindow.TranSystem.GetTranslation("Stopped");
                    break;
                case WMPWrapper.eWMPPlayerStatus.Buffering:
                case WMPWrapper.eWMPPlayerStatus.GettingStationInformation:
                    this.lPlayStatusText.Text = MainWindow.TranSystem.GetTranslation("Connecting");
                    break;
            }
        }
        #endregion

        private void FindStation_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Stops any test playback started from this dialog so it does not keep playing through
            // the shared player after the form closes.
            if (MainWindow.gWMPWrapper.CurrentStatus != WMPWrapper.eWMPPlayerStatus.Stopped)
            {
                MainWindow.gWMPWrapper.Stop();
            }
            gWebSpider.Dispose();
            // Removing with a new delegate works because delegate equality compares target and
            // method.
            MainWindow.gWMPWrapper.eventWMPlayerStatusChanged -= new WMPWrapper.WMPPlayerStatus(this.cbWMPWrapperStateChanged);
        }

        #region buttonClicks
        private void bSearch_Click(object sender, EventArgs e)
        {
            // Clears the previous results and counter before a new crawl; the URL box and Search
            // button are disabled so a second search cannot start while this one runs.
            lbFoundStations.Items.Clear();
            gStationsFound = 0;
            lStationsURLsFoundText.Text = gStationsFound.ToString();
            tbWebsiteLink.Enabled = false;
            bAbort.Text = MainWindow.TranSystem.GetTranslation("Abort");
            bSearch.Enabled = false;
            CircularIndicator.Visible = true;
            gWebSpider.SearchWebsiteForStations(tbWebsiteLink.Text);
        }

        private void bAbort_Click(object sender, EventArgs e)
        {
            CircularIndicator.Visible = false;
            tbWebsiteLink.Enabled = true;
            // A disabled Search button means a crawl is running, so the button acts as Abort;
            // otherwise it acts as Exit and closes the form.
            if (bSearch.Enabled == false)
            {
                gWebSpider.AbortSearch();
                bSearch.Enabled = true;
                this.bAbort.Text = "&Exit";
            }
            else this.Close();
        }

        private void lbFoundStations_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // SelectedIndex is -1 when nothing is selected; only the Test button is disabled here,
            // while bUseStation_Click checks the selection count itself.
            if (this.lbFoundStations.SelectedIndex == -1)
            {
                this.bTestURL.Enabled = false;
            }
            else
            {
                this.bTestURL.Enabled = true;
                this.bUseStation.Enabled = true;
            }
        }

        private void bTestURL_Click(object sender, EventArgs e)
        {
            // The list allows multiple selection, but only one link can be played at a time, so
            // any count other than one is rejected with a message.
            if (this.lbFoundStations.SelectedItems.Count == 0 || this.lbFoundStations.SelectedItems.Count > 1)
            {
                String Message = MainWindow.TranSystem.GetTranslation("FindStationCanOnlyTestOneMsg");
                String Title = MainWindow.TranSystem.GetTranslation("FindStationCanOnlyTestOneTitle");
                MessageBox.Show(Message, Title);
                return;
            }
            // Any status other than Stopped or Error means playback is in progress, so this click
            // acts as Stop; otherwise it starts a test.
            if (MainWindow.gWMPWrapper.CurrentStatus != WMPWrapper.eWMPPlayerStatus.Stopped &&
                MainWindow.gWMPWrapper.CurrentStatus != WMPWrapper.eWMPPlayerStatus.Error)
            {
                this.bTestURL.Text = MainWindow.TranSystem.GetTranslation("TestStation");
                MainWindow.gWMPWrapper.Stop();
            }
            else
            {
                // In the Error state the player is stopped first so the new station starts from a
                // stopped state.
                if (MainWindow.gWMPWrapper.CurrentStatus != WMPWrapper.eWMPPlayerStatus.Stopped)
                {
                    MainWindow.gWMPWrapper.Stop();
                }
                if (this.lbFoundStations.SelectedIndex == -1)
                {
                    this.bTestURL.Enabled = false;
                    return;
                }
                this.lPlayStatus.Visible = true;
                this.lPlayStatusText.Visible = true;

                // With exactly one item selected, SelectedIndex is that item's index.
                string ItemValue = (string)this.lbFoundStations.Items[this.lbFoundStations.SelectedIndex];
                this.bTestURL.Text = MainWindow.TranSystem.GetTranslation("Stop");
                MainWindow.gWMPWrapper.PlayStation(ItemValue, true);
            }
        }

        private void bUseStation_Click(object sender, EventArgs e)
        {
            // A station takes between one and three links; for example, selecting four shows the
            // message and keeps the dialog open with nothing stored.
            if (this.lbFoundStations.SelectedItems.Count == 0 ||
                this.lbFoundStations.SelectedItems.Count > 3)
            {
                String Message = MainWindow.TranSystem.GetTranslation("FindStationStationCanHave3LinksMsg");
                String Title = MainWindow.TranSystem.GetTranslation("FindStationStationCanHave3LinksTitle");
                MessageBox.Show(Message, Title);
                return;
            }
            // The array is sized to the selection, so two selected links give a two-element array
            // copied in SelectedItems order.
            gSelectedStationURL = new string[this.lbFoundStations.SelectedItems.Count];
            for (int i = 0; i < this.lbFoundStations.SelectedItems.Count; i++)
            {
                gSelectedStationURL[i] = (string)this.lbFoundStations.SelectedItems[i];
            }
            // Closing raises FindStation_FormClosing, which stops any test playback before the
            // caller reads SelectedStationURL.
            this.Close();
        }

        private void llHowTo_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            SolreRen.UtilityClasses.UtilFunctions.StartWebPage("http://www.solreren.example/RadioStreamPlayer/Documentation/FindStations");
        }

        #endregion
    }
}
