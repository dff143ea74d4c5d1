namespace Radio_Stream_Player
{
    partial class Settings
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Settings));
            this.lSelectLanguage = new System.Windows.Forms.Label();
            this.lStreamQuality = new System.Windows.Forms.Label();
            this.rbBestPosible = new System.Windows.Forms.RadioButton();
            this.rbMedium = new System.Windows.Forms.RadioButton();
            this.rbLowest = new System.Windows.Forms.RadioButton();
            this.cbShowDesktopForm = new System.Windows.Forms.CheckBox();
            this.cbStartMinimized = new System.Windows.Forms.CheckBox();
            this.lHowManyTopX = new System.Windows.Forms.Label();
            this.nuTopXCount = new System.Windows.Forms.NumericUpDown();
            this.llTransHelp = new System.Windows.Forms.LinkLabel();
            this.cbLargeVolumeSlider = new System.Windows.Forms.CheckBox();
            this.gbGlobalHotkeys = new System.Windows.Forms.GroupBox();
            this.rbPlayerTop3 = new System.Windows.Forms.RadioButton();
            this.rbPlayerTop2 = new System.Windows.Forms.RadioButton();
            this.rbPlayerTop1 = new System.Windows.Forms.RadioButton();
            this.rbVolumeDwn = new System.Windows.Forms.RadioButton();
            this.rbVolumeUp = new System.Windows.Forms.RadioButton();
            this.rbStop = new System.Windows.Forms.RadioButton();
            this.rbMute = new System.Windows.Forms.RadioButton();
            this.skHotKey = new SolreRen.GlobalHotKeys.ShortcutKeySelector();
            this.dgLangList = new System.Windows.Forms.DataGridView();
            this.cLangName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cLangTranslator = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cbEnableHotKeys = new System.Windows.Forms.CheckBox();
            this.llGlobalHotkeysLearnMore = new System.Windows.Forms.LinkLabel();
            ((System.ComponentModel.ISupportInitialize)(this.nuTopXCount)).BeginInit();
            this.gbGlobalHotkeys.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgLangList)).BeginInit();
            this.SuspendLayout();
            // 
            // lSelectLanguage
            // 
            this.lSelectLanguage.AutoSize = true;
            this.lSelectLanguage.Location = new System.Drawing.Point(9, 9);
            this.lSelectLanguage.Name = "lSelectLanguage";
            this.lSelectLanguage.Size = new System.Drawing.Size(161, 13);
            this.lSelectLanguage.TabIndex = 1;
            this.lSelectLanguage.Text = "Select language for the interface";
            // 
            // lStreamQuality
            // 
            this.lStreamQuality.AutoSize = true;
            this.lStreamQuality.Location = new System.Drawing.Point(12, 190);
            this.lStreamQuality.Name = "lStreamQuality";
            this.lStreamQuality.Size = new System.Drawing.Size(165, 13);
            this.lStreamQuality.TabIndex = 2;
            this.lStreamQuality.Text = "Whats the prefered stream quality";
            // 
            // rbBestPosible
            // 
            this.rbBestPosible.AutoSize = true;
            this.rbBestPosible.Location = new System.Drawing.Point(15, 202);
            this.rbBestPosible.Name = "rbBestPosible";
            this.rbBestPosible.Size = new System.Drawing.Size(46, 17);
            this.rbBestPosible.TabIndex = 3;
            this.rbBestPosible.Text = "Best";
            this.rbBestPosible.UseVisualStyleBackColor = true;
            // 
            // rbMedium
            // 
            this.rbMedium.AutoSize = true;
            this.rbMedium.Location = new System.Drawing.Point(15, 217);
            this.rbMedium.Name = "rbMedium";
            this.rbMedium.Size = new System.Drawing.Size(58, 17);
            this.rbMedium.TabIndex = 4;
            this.rbMedium.Text = "Normal";
            this.rbMedium.UseVisualStyleBackColor = true;
            // 
            // rbLowest
            // 
            this.rbLowest.AutoSize = true;
            this.rbLowest.Location = new System.Drawing.Point(15, 232);
            this.rbLowest.Name = "rbLowest";
            this.rbLowest.Size = new System.Drawing.Size(59, 17);
            this.rbLowest.TabIndex = 5;
            this.rbLowest.Text = "Lowest";
            this.rbLowest.UseVisualStyleBackColor = true;
            // 
            // cbShowDesktopForm
            // 
            this.cbShowDesktopForm.AutoSize = true;
            this.cbShowDesktopForm.Location = new System.Drawing.Point(350, 25);
            this.cbShowDesktopForm.Name = "cbShowDesktopForm";
            this.cbShowDesktopForm.Size = new System.Drawing.Size(174, 17);
            this.cbShowDesktopForm.TabIndex = 6;
            this.cbShowDesktopForm.Text = "Show desktop form on minimize";
            this.cbShowDesktopForm.UseVisualStyleBackColor = true;
            // 
            // cbStartMinimized
            // 
            this.cbStartMinimized.AutoSize = true;
            this.cbStartMinimized.Location = new System.Drawing.Point(350, 41);
            this.cbStartMinimized.Name = "cbStartMinimized";
            this.cbStartMinimized.Size = new System.Drawing.Size(96, 17);
            this.cbStartMinimized.TabIndex = 7;
            this.cbStartMinimized.Text = "Start minimized";
            this.cbStartMinimized.UseVisualStyleBackColor = true;
            // 
            // lHowManyTopX
            // 
            this.lHowManyTopX.AutoSize = true;
            this.lHowManyTopX.Location = new System.Drawing.Point(347, 78);
            this.lHowManyTopX.Name = "lHowManyTopX";
            this.lHowManyTopX.Size = new System.Drawing.Size(168, 13);
            this.lHowManyTopX.TabIndex = 9;
            this.lHowManyTopX.Text = "How many station in your top X list";
            // 
            // nuTopXCount
            // 
            this.nuTopXCount.Location = new System.Drawing.Point(540, 71);
            this.nuTopXCount.Minimum = new decimal(new int[] {
            3,
            0,
            0,
            0});
            this.nuTopXCount.Name = "nuTopXCount";
            this.nuTopXCount.Size = new System.Drawing.Size(42, 20);
            this.nuTopXCount.TabIndex = 10;
            this.nuTopXCount.Value = new decimal(new int[] {
            5,
            0,
            0,
            0});
            // 
            // llTransHelp
            // 
            this.llTransHelp.ActiveLinkColor = System.Drawing.Color.Blue;
            this.llTransHelp.AutoSize = true;
            this.llTransHelp.Location = new System.Drawing.Point(12, 171);
            this.llTransHelp.Name = "llTransHelp";
            this.llTransHelp.Size = new System.Drawing.Size(208, 13);
            this.llTransHelp.TabIndex = 11;
            this.llTransHelp.TabStop = true;
            this.llTransHelp.Text = "Missing your language, and willing to help?";
            this.llTransHelp.VisitedLinkColor = System.Drawing.Color.Blue;
            this.llTransHelp.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llTransHelp_LinkClicked);
            // 
            // cbLargeVolumeSlider
            // 
            this.cbLargeVolumeSlider.AutoSize = true;
            this.cbLargeVolumeSlider.Location = new System.Drawing.Point(350, 58);
            this.cbLargeVolumeSlider.Name = "cbLargeVolumeSlider";
            this.cbLargeVolumeSlider.Size = new System.Drawing.Size(117, 17);
            this.cbLargeVolumeSlider.TabIndex = 13;
            this.cbLargeVolumeSlider.Text = "Large volume slider";
            this.cbLargeVolumeSlider.UseVisualStyleBackColor = true;
            // 
            // gbGlobalHotkeys
            // 
            this.gbGlobalHotkeys.Controls.Add(this.rbPlayerTop3);
            this.gbGlobalHotkeys.Controls.Add(this.rbPlayerTop2);
            this.gbGlobalHotkeys.Controls.Add(this.rbPlayerTop1);
            this.gbGlobalHotkeys.Controls.Add(this.rbVolumeDwn);
            this.gbGlobalHotkeys.Controls.Add(this.rbVolumeUp);
            this.gbGlobalHotkeys.Controls.Add(this.rbStop);
            this.gbGlobalHotkeys.Controls.Add(this.rbMute);
            this.gbGlobalHotkeys.Controls.Add(this.skHotKey);
            this.gbGlobalHotkeys.Location = new System.Drawing.Point(350, 139);
            this.gbGlobalHotkeys.Name = "gbGlobalHotkeys";
            this.gbGlobalHotkeys.Size = new System.Drawing.Size(245, 172);
            this.gbGlobalHotkeys.TabIndex = 15;
            this.gbGlobalHotkeys.TabStop = false;
            this.gbGlobalHotkeys.Text = "Global hotkeys";
            // 
            // rbPlayerTop3
            // 
            this.rbPlayerTop3.AutoSize = true;
            this.rbPlayerTop3.Location = new System.Drawing.Point(6, 103);
            this.rbPlayerTop3.Name = "rbPlayerTop3";
            this.rbPlayerTop3.Size = new System.Drawing.Size(119, 17);
            this.rbPlayerTop3.TabIndex = 22;
            this.rbPlayerTop3.Text = "Play Top #3 Station";
            this.rbPlayerTop3.UseVisualStyleBackColor = true;
            this.rbPlayerTop3.CheckedChanged += new System.EventHandler(this.rbPlayerTop3_CheckedChanged);
            // 
            // rbPlayerTop2
            // 
            this.rbPlayerTop2.AutoSize = true;
            this.rbPlayerTop2.Location = new System.Drawing.Point(6, 85);
            this.rbPlayerTop2.Name = "rbPlayerTop2";
            this.rbPlayerTop2.Size = new System.Drawing.Size(119, 17);
            this.rbPlayerTop2.TabIndex = 21;
            this.rbPlayerTop2.Text = "Play Top #2 Station";
            this.rbPlayerTop2.UseVisualStyleBackColor = true;
            this.rbPlayerTop2.CheckedChanged += new System.EventHandler(this.rbPlayerTop2_CheckedChanged);
            // 
            // rbPlayerTop1
            // 
            this.rbPlayerTop1.AutoSize = true;
            this.rbPlayerTop1.Location = new System.Drawing.Point(6, 68);
            this.rbPlayerTop1.Name = "rbPlayerTop1";
            this.rbPlayerTop1.Size = new System.Drawing.Size(119, 17);
            this.rbPlayerTop1.TabIndex = 20;
            this.rbPlayerTop1.Text = "Play Top #1 Station";
            this.rbPlayerTop1.UseVisualStyleBackColor = true;
            this.rbPlayerTop1.CheckedChanged += new System.EventHandler(this.rbPlayerTop1_CheckedChanged);
            // 
            // rbVolumeDwn
            // 
            this.rbVolumeDwn.AutoSize = true;
            this.rbVolumeDwn.Location = new System.Drawing.Point(81, 34);
            this.rbVolumeDwn.Name = "rbVolumeDwn";
            this.rbVolumeDwn.Size = new System.Drawing.Size(108, 17);
            this.rbVolumeDwn.TabIndex = 19;
            this.rbVolumeDwn.Text = "Decrease volume";
            this.rbVolumeDwn.UseVisualStyleBackColor = true;
            this.rbVolumeDwn.CheckedChanged += new System.EventHandler(this.rbVolumeDwn_CheckedChanged);
            // 
            // rbVolumeUp
            // 
            this.rbVolumeUp.AutoSize = true;
            this.rbVolumeUp.Location = new System.Drawing.Point(81, 15);
            this.rbVolumeUp.Name = "rbVolumeUp";
            this.rbVolumeUp.Size = new System.Drawing.Size(103, 17);
            this.rbVolumeUp.TabIndex = 18;
            this.rbVolumeUp.Text = "Increase volume";
            this.rbVolumeUp.UseVisualStyleBackColor = true;
            this.rbVolumeUp.CheckedChanged += new System.EventHandler(this.rbVolumeUp_CheckedChanged);
            // 
            // rbStop
            // 
            this.rbStop.AutoSize = true;
            this.rbStop.Location = new System.Drawing.Point(6, 34);
            this.rbStop.Name = "rbStop";
            this.rbStop.Size = new System.Drawing.Size(47, 17);
            this.rbStop.TabIndex = 17;
            this.rbStop.Text = "Stop";
            this.rbStop.UseVisualStyleBackColor = true;
            this.rbStop.CheckedChanged += new System.EventHandler(this.rbStop_CheckedChanged);
            // 
            // rbMute
            // 
            this.rbMute.AutoSize = true;
            this.rbMute.Location = new System.Drawing.Point(6, 15);
            this.rbMute.Name = "rbMute";
            this.rbMute.Size = new System.Drawing.Size(49, 17);
            this.rbMute.TabIndex = 16;
            this.rbMute.Text = "Mute";
            this.rbMute.UseVisualStyleBackColor = true;
            this.rbMute.CheckedChanged += new System.EventHandler(this.rbMute_CheckedChanged);
            // 
            // skHotKey
            // 
            this.skHotKey.cbValueChanged = null;
            this.skHotKey.Location = new System.Drawing.Point(4, 127);
            this.skHotKey.Name = "skHotKey";
            this.skHotKey.Size = new System.Drawing.Size(228, 37);
            this.skHotKey.TabIndex = 14;
            // 
            // dgLangList
            // 
            this.dgLangList.AllowUserToAddRows = false;
            this.dgLangList.AllowUserToDeleteRows = false;
            this.dgLangList.AllowUserToResizeColumns = false;
            this.dgLangList.AllowUserToResizeRows = false;
            this.dgLangList.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this.dgLangList.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.dgLangList.BackgroundColor = System.Drawing.Color.White;
            this.dgLangList.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            this.dgLangList.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            this.dgLangList.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgLangList.ColumnHeadersVisible = false;
            this.dgLangList.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.cLangName,
            this.cLangTranslator});
            this.dgLangList.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this.dgLangList.Location = new System.Drawing.Point(12, 24);
            this.dgLangList.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.dgLangList.MultiSelect = false;
            this.dgLangList.Name = "dgLangList";
            this.dgLangList.ReadOnly = true;
            this.dgLangList.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            this.dgLangList.RowHeadersVisible = false;
            this.dgLangList.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.AutoSizeToAllHeaders;
            this.dgLangList.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.dgLangList.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgLangList.ShowCellErrors = false;
            this.dgLangList.ShowEditingIcon = false;
            this.dgLangList.Size = new System.Drawing.Size(332, 147);
            this.dgLangList.TabIndex = 16;
            // 
            // cLangName
            // 
            this.cLangName.HeaderText = "Column1";
            this.cLangName.Name = "cLangName";
            this.cLangName.ReadOnly = true;
            this.cLangName.Width = 5;
            // 
            // cLangTranslator
            // 
            this.cLangTranslator.HeaderText = "Column1";
            this.cLangTranslator.Name = "cLangTranslator";
            this.cLangTranslator.ReadOnly = true;
            this.cLangTranslator.Width = 5;
            // 
            // cbEnableHotKeys
            // 
            this.cbEnableHotKeys.AutoSize = true;
            this.cbEnableHotKeys.Location = new System.Drawing.Point(350, 116);
            this.cbEnableHotKeys.Name = "cbEnableHotKeys";
            this.cbEnableHotKeys.Size = new System.Drawing.Size(130, 17);
            this.cbEnableHotKeys.TabIndex = 17;
            this.cbEnableHotKeys.Text = "Enable global hotkeys";
            this.cbEnableHotKeys.UseVisualStyleBackColor = true;
            // 
            // llGlobalHotkeysLearnMore
            // 
            this.llGlobalHotkeysLearnMore.AutoSize = true;
            this.llGlobalHotkeysLearnMore.Location = new System.Drawing.Point(487, 116);
            this.llGlobalHotkeysLearnMore.Name = "llGlobalHotkeysLearnMore";
            this.llGlobalHotkeysLearnMore.Size = new System.Drawing.Size(60, 13);
            this.llGlobalHotkeysLearnMore.TabIndex = 18;
            this.llGlobalHotkeysLearnMore.TabStop = true;
            this.llGlobalHotkeysLearnMore.Text = "Learn more";
            this.llGlobalHotkeysLearnMore.VisitedLinkColor = System.Drawing.Color.Red;
            this.llGlobalHotkeysLearnMore.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llGlobalHotkeysLearnMore_LinkClicked);
            // 
            // Settings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.ClientSize = new System.Drawing.Size(607, 323);
            this.Controls.Add(this.llGlobalHotkeysLearnMore);
            this.Controls.Add(this.cbEnableHotKeys);
            this.Controls.Add(this.dgLangList);
            this.Controls.Add(this.gbGlobalHotkeys);
            this.Controls.Add(this.cbLargeVolumeSlider);
            this.Controls.Add(this.llTransHelp);
            this.Controls.Add(this.nuTopXCount);
            this.Controls.Add(this.lHowManyTopX);
            this.Controls.Add(this.cbStartMinimized);
            this.Controls.Add(this.cbShowDesktopForm);
            this.Controls.Add(this.rbLowest);
            this.Controls.Add(this.rbMedium);
            this.Controls.Add(this.rbBestPosible);
            this.Controls.Add(this.lStreamQuality);
            this.Controls.Add(this.lSelectLanguage);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Settings";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Settings";
            ((System.ComponentModel.ISupportInitialize)(this.nuTopXCount)).EndInit();
            this.gbGlobalHotkeys.ResumeLayout(false);
            this.gbGlobalHotkeys.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgLangList)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lSelectLanguage;
        private System.Windows.Forms.Label lStreamQuality;
        private System.Windows.Forms.RadioButton rbBestPosible;
        private System.Windows.Forms.RadioButton rbMedium;
        private System.Windows.Forms.RadioButton rbLowest;
        private System.Windows.Forms.CheckBox cbShowDesktopForm;
        private System.Windows.Forms.CheckBox cbStartMinimized;
        private System.Windows.Forms.Label lHowManyTopX;
        private System.Windows.Forms.NumericUpDown nuTopXCount;
        private System.Windows.Forms.LinkLabel llTransHelp;
        private System.Windows.Forms.CheckBox cbLargeVolumeSlider;
        private SolreRen.GlobalHotKeys.ShortcutKeySelector skHotKey;
        private System.Windows.Forms.GroupBox gbGlobalHotkeys;
        private System.Windows.Forms.RadioButton rbMute;
        private System.Windows.Forms.RadioButton rbStop;
        private System.Windows.Forms.RadioButton rbVolumeDwn;
        private System.Windows.Forms.RadioButton rbVolumeUp;
        private System.Windows.Forms.RadioButton rbPlayerTop1;
        private System.Windows.Forms.RadioButton rbPlayerTop2;
        private System.Windows.Forms.RadioButton rbPlayerTop3;
        private System.Windows.Forms.DataGridView dgLangList;
        private System.Windows.Forms.DataGridViewTextBoxColumn cLangName;
        private System.Windows.Forms.DataGridViewTextBoxColumn cLangTranslator;
        private System.Windows.Forms.CheckBox cbEnableHotKeys;
        private System.Windows.Forms.LinkLabel llGlobalHotkeysLearnMore;
    }
}
