using System.Windows.Forms;
using SolreRen.UtilityClasses;
using System;

namespace Radio_Stream_Player
{
    partial class MainWindow
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainWindow));
            this.gMenuStrip = new System.Windows.Forms.MenuStrip();
            this.miOptionToolStrip = new System.Windows.Forms.ToolStripMenuItem();
            this.miFiltersSelector = new System.Windows.Forms.ToolStripMenuItem();
            this.miEditStationListToolStrip = new System.Windows.Forms.ToolStripMenuItem();
            this.miEdittaglist = new System.Windows.Forms.ToolStripMenuItem();
            this.miSettings = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.miExitToolStrip = new System.Windows.Forms.ToolStripMenuItem();
            this.miStationsToolStrip = new System.Windows.Forms.ToolStripMenuItem();
            this.miHelpToolStrip = new System.Windows.Forms.ToolStripMenuItem();
            this.miVisitOnlineGuideToolStrip = new System.Windows.Forms.ToolStripMenuItem();
            this.miVisitSolreRencomToolStrip = new System.Windows.Forms.ToolStripMenuItem();
            this.miUpdateCheckToolStrip = new System.Windows.Forms.ToolStripMenuItem();
            this.miAboutToolStrip = new System.Windows.Forms.ToolStripMenuItem();
            this.gbPlayControl = new System.Windows.Forms.GroupBox();
            this.llStationHomePage = new System.Windows.Forms.LinkLabel();
            this.lPlayTime = new System.Windows.Forms.Label();
            this.lBandwith = new System.Windows.Forms.Label();
            this.lPlayStatus = new System.Windows.Forms.Label();
            this.lPlayingStation = new System.Windows.Forms.Label();
            this.lPlayingStationText = new System.Windows.Forms.Label();
            this.lPlayStatusText = new System.Windows.Forms.Label();
            this.lBandwithText = new System.Windows.Forms.Label();
            this.lPlayTimeText = new System.Windows.Forms.Label();
            this.lVolume = new System.Windows.Forms.Label();
            this.bStop = new System.Windows.Forms.Button();
            this.bMute = new System.Windows.Forms.Button();
            this.gNotifyIcon = new System.Windows.Forms.NotifyIcon(this.components);
            this.lTopStations = new System.Windows.Forms.Label();
            this.bTop3Station = new Radio_Stream_Player.ButtonRadioStation();
            this.bTop1Station = new Radio_Stream_Player.ButtonRadioStation();
            this.bTop2Station = new Radio_Stream_Player.ButtonRadioStation();
            this.ctVolume = new Radio_Stream_Player.ColorTrackBar();
            this.gMenuStrip.SuspendLayout();
            this.gbPlayControl.SuspendLayout();
            this.SuspendLayout();
            // 
            // gMenuStrip
            // 
            this.gMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miOptionToolStrip,
            this.miStationsToolStrip,
            this.miHelpToolStrip});
            this.gMenuStrip.Location = new System.Drawing.Point(0, 0);
            this.gMenuStrip.Name = "gMenuStrip";
            this.gMenuStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.gMenuStrip.Size = new System.Drawing.Size(483, 24);
            this.gMenuStrip.TabIndex = 0;
            this.gMenuStrip.Text = "menuStrip1";
            // 
            // miOptionToolStrip
            // 
            this.miOptionToolStrip.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.miOptionToolStrip.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miFiltersSelector,
            this.miEditStationListToolStrip,
            this.miEdittaglist,
            this.miSettings,
            this.toolStripSeparator1,
            this.miExitToolStrip});
            this.miOptionToolStrip.Name = "miOptionToolStrip";
            this.miOptionToolStrip.Size = new System.Drawing.Size(56, 20);
            this.miOptionToolStrip.Text = "Option";
            // 
            // miFiltersSelector
            // 
            this.miFiltersSelector.Name = "miFiltersSelector";
            this.miFiltersSelector.Size = new System.Drawing.Size(151, 22);
            this.miFiltersSelector.Text = "Filters selector";
            this.miFiltersSelector.Click += new System.EventHandler(this.miFiltersSelector_Click);
            // 
            // miEditStationListToolStrip
            // 
            this.miEditStationListToolStrip.Name = "miEditStationListToolStrip";
            this.miEditStationListToolStrip.Size = new System.Drawing.Size(151, 22);
            this.miEditStationListToolStrip.Text = "Edit station list";
            this.miEditStationListToolStrip.Click += new System.EventHandler(this.editStationListToolStripMenuItem_Click);
            // 
            // miEdittaglist
            // 
            this.miEdittaglist.Name = "miEdittaglist";
            this.miEdittaglist.Size = new System.Drawing.Size(151, 22);
            this.miEdittaglist.Text = "Edit tag list";
            this.miEdittaglist.Click += new System.EventHandler(this.miEdittaglist_Click);
            // 
            // miSettings
            // 
            this.miSettings.Name = "miSettings";
            this.miSettings.Size = new System.Drawing.Size(151, 22);
            this.miSettings.Text = "Settings";
            this.miSettings.Click += new System.EventHandler(this.showDesktopFormWhenMinimizedToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(148, 6);
            // 
            // miExitToolStrip
            // 
            this.miExitToolStrip.Name = "miExitToolStrip";
            this.miExitToolStrip.Size = new System.Drawing.Size(151, 22);
            this.miExitToolStrip.Text = "Exit";
            this.miExitToolStrip.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // miStationsToolStrip
            // 
            this.miStationsToolStrip.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.miStationsToolStrip.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.miStationsToolStrip.Name = "miStationsToolStrip";
            this.miStationsToolStrip.Size = new System.Drawing.Size(61, 20);
            this.miStationsToolStrip.Text = "Stations";
            this.miStationsToolStrip.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.miStationsToolStrip.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            // 
            // miHelpToolStrip
            // 
            this.miHelpToolStrip.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miVisitOnlineGuideToolStrip,
            this.miVisitSolreRencomToolStrip,
            this.miUpdateCheckToolStrip,
            this.miAboutToolStrip});
            this.miHelpToolStrip.Name = "miHelpToolStrip";
            this.miHelpToolStrip.Size = new System.Drawing.Size(44, 20);
            this.miHelpToolStrip.Text = "Help";
            // 
            // miVisitOnlineGuideToolStrip
            // 
            this.miVisitOnlineGuideToolStrip.Name = "miVisitOnlineGuideToolStrip";
            this.miVisitOnlineGuideToolStrip.Size = new System.Drawing.Size(174, 22);
            this.miVisitOnlineGuideToolStrip.Text = "Visit online guide";
            this.miVisitOnlineGuideToolStrip.Click += new System.EventHandler(this.visitOnlineGuideToolStripMenuItem_Click);
            // 
            // miVisitSolreRencomToolStrip
            // 
            this.miVisitSolreRencomToolStrip.Name = "miVisitSolreRencomToolStrip";
            this.miVisitSolreRencomToolStrip.Size = new System.Drawing.Size(174, 22);
            this.miVisitSolreRencomToolStrip.Text = "Visit vendor.example";
            this.miVisitSolreRencomToolStrip.Click += new System.EventHandler(this.visitSolreRencomToolStripMenuItem_Click);
            // 
            // miUpdateCheckToolStrip
            // 
            this.miUpdateCheckToolStrip.Name = "miUpdateCheckToolStrip";
            this.miUpdateCheckToolStrip.Size = new System.Drawing.Size(174, 22);
            this.miUpdateCheckToolStrip.Text = "Update Check";
            this.miUpdateCheckToolStrip.Click += new System.EventHandler(this.updateCheckToolStripMenuItem_Click);
            // 
            // miAboutToolStrip
            // 
            this.miAboutToolStrip.Name = "miAboutToolStrip";
            this.miAboutToolStrip.Size = new System.Drawing.Size(174, 22);
            this.miAboutToolStrip.Text = "About";
            this.miAboutToolStrip.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
            // 
            // gbPlayControl
            // 
            this.gbPlayControl.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.gbPlayControl.AutoSize = true;
            this.gbPlayControl.Controls.Add(this.llStationHomePage);
            this.gbPlayControl.Controls.Add(this.lPlayTime);
            this.gbPlayControl.Controls.Add(this.lBandwith);
            this.gbPlayControl.Controls.Add(this.lPlayStatus);
            this.gbPlayControl.Controls.Add(this.lPlayingStation);
            this.gbPlayControl.Controls.Add(this.lPlayingStationText);
            this.gbPlayControl.Controls.Add(this.lPlayStatusText);
            this.gbPlayControl.Controls.Add(this.lBandwithText);
            this.gbPlayControl.Controls.Add(this.lPlayTimeText);
            this.gbPlayControl.Controls.Add(this.ctVolume);
            this.gbPlayControl.Controls.Add(this.lVolume);
            this.gbPlayControl.Controls.Add(this.bStop);
            this.gbPlayControl.Controls.Add(this.bMute);
            this.gbPlayControl.Enabled = false;
            this.gbPlayControl.Location = new System.Drawing.Point(12, 28);
            this.gbPlayControl.Margin = new System.Windows.Forms.Padding(1);
            this.gbPlayControl.Name = "gbPlayControl";
            this.gbPlayControl.Size = new System.Drawing.Size(346, 110);
            this.gbPlayControl.TabIndex = 1;
            this.gbPlayControl.TabStop = false;
            // 
            // llStationHomePage
            // 
            this.llStationHomePage.ActiveLinkColor = System.Drawing.Color.Blue;
            this.llStationHomePage.AutoSize = true;
            this.llStationHomePage.Location = new System.Drawing.Point(87, 70);
            this.llStationHomePage.Name = "llStationHomePage";
            this.llStationHomePage.Size = new System.Drawing.Size(102, 13);
            this.llStationHomePage.TabIndex = 7;
            this.llStationHomePage.TabStop = true;
            this.llStationHomePage.Text = "www.vendor.example";
            this.llStationHomePage.Visible = false;
            this.llStationHomePage.VisitedLinkColor = System.Drawing.Color.Blue;
            this.llStationHomePage.LinkClicked += new LinkLabelLinkClickedEventHandler(this.llStationHomePage_LinkClicked);
            // 
            // lPlayTime
            // 
            this.lPlayTime.AutoSize = true;
            this.lPlayTime.Location = new System.Drawing.Point(87, 56);
            this.lPlayTime.Name = "lPlayTime";
            this.lPlayTime.Size = new System.Drawing.Size(64, 13);
            this.lPlayTime.TabIndex = 3;
            this.lPlayTime.Text = "Played time:";
            // 
            // lBandwith
            // 
            this.lBandwith.AutoSize = true;
            this.lBandwith.Location = new System.Drawing.Point(87, 41);
            this.lBandwith.Name = "lBandwith";
            this.lBandwith.Size = new System.Drawing.Size(76, 13);
            this.lBandwith.TabIndex = 2;
            this.lBandwith.Text = "Stream quality:";
            // 
            // lPlayStatus
            // 
            this.lPlayStatus.AutoSize = true;
            this.lPlayStatus.Location = new System.Drawing.Point(87, 25);
            this.lPlayStatus.Name = "lPlayStatus";
            this.lPlayStatus.Size = new System.Drawing.Size(40, 13);
            this.lPlayStatus.TabIndex = 1;
            this.lPlayStatus.Text = "Status:";
            // 
            // lPlayingStation
            // 
            this.lPlayingStation.AutoSize = true;
            this.lPlayingStation.Location = new System.Drawing.Point(87, 10);
            this.lPlayingStation.Name = "lPlayingStation";
            this.lPlayingStation.Size = new System.Drawing.Size(72, 13);
            this.lPlayingStation.TabIndex = 0;
            this.lPlayingStation.Text = "Station name:";
            // 
            // lPlayingStationText
            // 
            this.lPlayingStationText.AutoSize = true;
            this.lPlayingStationText.Location = new System.Drawing.Point(173, 10);
            this.lPlayingStationText.Name = "lPlayingStationText";
            this.lPlayingStationText.Size = new System.Drawing.Size(64, 13);
            this.lPlayingStationText.TabIndex = 4;
            // 
            // lPlayStatusText
            // 
            this.lPlayStatusText.AutoSize = true;
            this.lPlayStatusText.Location = new System.Drawing.Point(173, 25);
            this.lPlayStatusText.Name = "lPlayStatusText";
            this.lPlayStatusText.Size = new System.Drawing.Size(61, 13);
            this.lPlayStatusText.TabIndex = 4;
            // 
            // lBandwithText
            // 
            this.lBandwithText.AutoSize = true;
            this.lBandwithText.Location = new System.Drawing.Point(173, 41);
            this.lBandwithText.Name = "lBandwithText";
            this.lBandwithText.Size = new System.Drawing.Size(34, 13);
            this.lBandwithText.TabIndex = 4;
            // 
            // lPlayTimeText
            // 
            this.lPlayTimeText.AutoSize = true;
            this.lPlayTimeText.Location = new System.Drawing.Point(173, 56);
            this.lPlayTimeText.Name = "lPlayTimeText";
            this.lPlayTimeText.Size = new System.Drawing.Size(43, 13);
            this.lPlayTimeText.TabIndex = 6;
            // 
            // lVolume
            // 
            this.lVolume.AutoSize = true;
            this.lVolume.Location = new System.Drawing.Point(6, 62);
            this.lVolume.Name = "lVolume";
            this.lVolume.Size = new System.Drawing.Size(45, 13);
            this.lVolume.TabIndex = 4;
            this.lVolume.Text = "Volume:";
            // 
            // bStop
            // 
            this.bStop.Location = new System.Drawing.Point(6, 36);
            this.bStop.Name = "bStop";
            this.bStop.Size = new System.Drawing.Size(75, 23);
            this.bStop.TabIndex = 3;
            this.bStop.Text = "Stop";
            this.bStop.UseVisualStyleBackColor = true;
            this.bStop.Click += new System.EventHandler(this.g_bStop_Click);
            // 
            // bMute
            // 
            this.bMute.Location = new System.Drawing.Point(6, 10);
            this.bMute.Name = "bMute";
            this.bMute.Size = new System.Drawing.Size(75, 23);
            this.bMute.TabIndex = 2;
            this.bMute.Text = "Mute";
            this.bMute.UseVisualStyleBackColor = true;
            this.bMute.Click += new System.EventHandler(this.g_bMute_Click);
            // 
            // gNotifyIcon
            // 
            this.gNotifyIcon.Text = "Radio Stream Player";
            // 
            // lTopStations
            // 
            this.lTopStations.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lTopStations.AutoSize = true;
            this.lTopStations.Location = new System.Drawing.Point(359, 38);
            this.lTopStations.Name = "lTopStations";
            this.lTopStations.Size = new System.Drawing.Size(106, 13);
            this.lTopStations.TabIndex = 3;
            this.lTopStations.Text = "Most played stations:";
            // 
            // bTop3Station
            // 
            this.bTop3Station.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.bTop3Station.AutoSize = true;
            this.bTop3Station.Location = new System.Drawing.Point(362, 115);
            this.bTop3Station.Name = "bTop3Station";
            this.bTop3Station.Size = new System.Drawing.Size(109, 23);
            this.bTop3Station.TabIndex = 4;
            this.bTop3Station.Text = "Top3 Station";
            this.bTop3Station.UseVisualStyleBackColor = true;
            this.bTop3Station.Visible = false;
            this.bTop3Station.Click += new System.EventHandler(this.ButtonStationClicked);
            // 
            // bTop1Station
            // 
            this.bTop1Station.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.bTop1Station.AutoSize = true;
            this.bTop1Station.Location = new System.Drawing.Point(362, 57);
            this.bTop1Station.Name = "bTop1Station";
            this.bTop1Station.Size = new System.Drawing.Size(109, 23);
            this.bTop1Station.TabIndex = 2;
            this.bTop1Station.Text = "Top1 Station";
            this.bTop1Station.UseVisualStyleBackColor = true;
            this.bTop1Station.Visible = false;
            this.bTop1Station.Click += new System.EventHandler(this.ButtonStationClicked);
            // 
            // bTop2Station
            // 
            this.bTop2Station.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.bTop2Station.AutoSize = true;
            this.bTop2Station.Location = new System.Drawing.Point(362, 86);
            this.bTop2Station.Name = "bTop2Station";
            this.bTop2Station.Size = new System.Drawing.Size(109, 23);
            this.bTop2Station.TabIndex = 3;
            this.bTop2Station.Text = "Top2 Station";
            this.bTop2Station.UseVisualStyleBackColor = true;
            this.bTop2Station.Visible = false;
            this.bTop2Station.Click += new System.EventHandler(this.ButtonStationClicked);
            // 
            // ctVolume
            // 
            this.ctVolume.BarBorderColor = System.Drawing.Color.Black;
            this.ctVolume.BarColor = System.Drawing.Color.White;
            this.ctVolume.BarOrientation = Orientations.Horizontal;
            this.ctVolume.ControlCornerStyle = CornerStyles.Square;
            this.ctVolume.Location = new System.Drawing.Point(9, 78);
            this.ctVolume.Maximum = 100;
            this.ctVolume.MaximumValueSide = Poles.Right;
            this.ctVolume.Minimum = 0;
            this.ctVolume.Name = "ctVolume";
            this.ctVolume.Size = new System.Drawing.Size(72, 13);
            this.ctVolume.TabIndex = 5;
            this.ctVolume.TrackerBorderColor = System.Drawing.Color.Black;
            this.ctVolume.TrackerColor = System.Drawing.Color.Red;
            this.ctVolume.TrackerSize = 8;
            this.ctVolume.Value = 50;
            // 
            // MainWindow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.ClientSize = new System.Drawing.Size(483, 145);
            this.Controls.Add(this.lTopStations);
            this.Controls.Add(this.bTop3Station);
            this.Controls.Add(this.bTop1Station);
            this.Controls.Add(this.bTop2Station);
            this.Controls.Add(this.gbPlayControl);
            this.Controls.Add(this.gMenuStrip);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.gMenuStrip;
            this.MaximizeBox = false;
            this.Name = "MainWindow";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Radio Stream Player";
            this.gMenuStrip.ResumeLayout(false);
            this.gMenuStrip.PerformLayout();
            this.gbPlayControl.ResumeLayout(false);
            this.gbPlayControl.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.MenuStrip gMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem miStationsToolStrip;
        private System.Windows.Forms.ToolStripMenuItem miOptionToolStrip;
        private System.Windows.Forms.GroupBox gbPlayControl;
        private System.Windows.Forms.Button bStop;
        private System.Windows.Forms.Button bMute;
        private ButtonRadioStation bTop1Station;
        private ButtonRadioStation bTop2Station;
        private ButtonRadioStation bTop3Station;
        private System.Windows.Forms.Label lPlayingStation;
        private System.Windows.Forms.Label lPlayStatus;
        private System.Windows.Forms.Label lBandwith;
        private System.Windows.Forms.ToolStripMenuItem miEditStationListToolStrip;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem miExitToolStrip;
        private System.Windows.Forms.NotifyIcon gNotifyIcon;
        private System.Windows.Forms.Label lTopStations;
        private System.Windows.Forms.Label lPlayTime;
        private System.Windows.Forms.Label lVolume;
        private System.Windows.Forms.ToolStripMenuItem miHelpToolStrip;
        private System.Windows.Forms.ToolStripMenuItem miAboutToolStrip;
        private System.Windows.Forms.ToolStripMenuItem miVisitSolreRencomToolStrip;
        private System.Windows.Forms.ToolStripMenuItem miSettings;
        private System.Windows.Forms.ToolStripMenuItem miUpdateCheckToolStrip;
        private ColorTrackBar ctVolume;
        private System.Windows.Forms.Label lPlayTimeText;
        private System.Windows.Forms.Label lPlayingStationText;
        private System.Windows.Forms.Label lPlayStatusText;
        private System.Windows.Forms.Label lBandwithText;
        private System.Windows.Forms.ToolStripMenuItem miVisitOnlineGuideToolStrip;
        private LinkLabel llStationHomePage;
        private ToolStripMenuItem miEdittaglist;
        private ToolStripMenuItem miFiltersSelector;
    }
}
