namespace Radio_Stream_Player
{
    partial class TagEditor
    {
        private System.ComponentModel.IContainer components = null;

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
            this.lbTags = new System.Windows.Forms.ListBox();
            this.rbLanguageTags = new System.Windows.Forms.RadioButton();
            this.rbContentTags = new System.Windows.Forms.RadioButton();
            this.gbTag = new System.Windows.Forms.GroupBox();
            this.bSaveTag = new System.Windows.Forms.Button();
            this.bAddTag = new System.Windows.Forms.Button();
            this.rbTagSelectedContent = new System.Windows.Forms.RadioButton();
            this.rbTagSelectedLanguage = new System.Windows.Forms.RadioButton();
            this.tbTagName = new System.Windows.Forms.TextBox();
            this.lWhatTagsToShow = new System.Windows.Forms.Label();
            this.llReadAboutTags = new System.Windows.Forms.LinkLabel();
            this.gbTag.SuspendLayout();
            this.SuspendLayout();
            // 
            // lbTags
            // 
            this.lbTags.FormattingEnabled = true;
            this.lbTags.Location = new System.Drawing.Point(12, 136);
            this.lbTags.Name = "lbTags";
            this.lbTags.Size = new System.Drawing.Size(136, 238);
            this.lbTags.Sorted = true;
            this.lbTags.TabIndex = 0;
            this.lbTags.SelectedIndexChanged += new System.EventHandler(this.lbTags_SelectedIndexChanged);
            // 
            // rbLanguageTags
            // 
            this.rbLanguageTags.AutoSize = true;
            this.rbLanguageTags.Checked = true;
            this.rbLanguageTags.Location = new System.Drawing.Point(157, 170);
            this.rbLanguageTags.Name = "rbLanguageTags";
            this.rbLanguageTags.Size = new System.Drawing.Size(96, 17);
            this.rbLanguageTags.TabIndex = 1;
            this.rbLanguageTags.TabStop = true;
            this.rbLanguageTags.Text = "Language tags";
            this.rbLanguageTags.UseVisualStyleBackColor = true;
            this.rbLanguageTags.CheckedChanged += new System.EventHandler(this.rbLanguageTags_CheckedChanged);
            // 
            // rbContentTags
            // 
            this.rbContentTags.AutoSize = true;
            this.rbContentTags.Location = new System.Drawing.Point(157, 152);
            this.rbContentTags.Name = "rbContentTags";
            this.rbContentTags.Size = new System.Drawing.Size(85, 17);
            this.rbContentTags.TabIndex = 2;
            this.rbContentTags.TabStop = true;
            this.rbContentTags.Text = "Content tags";
            this.rbContentTags.UseVisualStyleBackColor = true;
            this.rbContentTags.CheckedChanged += new System.EventHandler(this.rbContentTags_CheckedChanged);
            // 
            // gbTag
            // 
            this.gbTag.Controls.Add(this.bSaveTag);
            this.gbTag.Controls.Add(this.bAddTag);
            this.gbTag.Controls.Add(this.rbTagSelectedContent);
            this.gbTag.Controls.Add(this.rbTagSelectedLanguage);
            this.gbTag.Controls.Add(this.tbTagName);
            this.gbTag.Location = new System.Drawing.Point(12, 12);
            this.gbTag.Name = "gbTag";
            this.gbTag.Size = new System.Drawing.Size(268, 120);
            this.gbTag.TabIndex = 3;
            this.gbTag.TabStop = false;
            this.gbTag.Text = "Selected tag";
            // 
            // bSaveTag
            // 
            this.bSaveTag.Location = new System.Drawing.Point(87, 86);
            this.bSaveTag.Name = "bSaveTag";
            this.bSaveTag.Size = new System.Drawing.Size(75, 23);
            this.bSaveTag.TabIndex = 6;
            this.bSaveTag.Text = "Save";
            this.bSaveTag.UseVisualStyleBackColor = true;
            this.bSaveTag.Click += new System.EventHandler(this.bSaveTag_Click);
            // 
            // bAddTag
            // 
            this.bAddTag.Location = new System.Drawing.Point(6, 86);
            this.bAddTag.Name = "bAddTag";
            this.bAddTag.Size = new System.Drawing.Size(75, 23);
            this.bAddTag.TabIndex = 5;
            this.bAddTag.Text = "Add tag";
            this.bAddTag.UseVisualStyleBackColor = true;
            this.bAddTag.Click += new System.EventHandler(this.bAddTag_Click);
            // 
            // rbTagSelectedContent
            // 
            this.rbTagSelectedContent.AutoSize = true;
            this.rbTagSelectedContent.Location = new System.Drawing.Point(6, 45);
            this.rbTagSelectedContent.Name = "rbTagSelectedContent";
            this.rbTagSelectedContent.Size = new System.Drawing.Size(80, 17);
            this.rbTagSelectedContent.TabIndex = 4;
            this.rbTagSelectedContent.TabStop = true;
            this.rbTagSelectedContent.Text = "Content tag";
            this.rbTagSelectedContent.UseVisualStyleBackColor = true;
            // 
            // rbTagSelectedLanguage
            // 
            this.rbTagSelectedLanguage.AutoSize = true;
            this.rbTagSelectedLanguage.Location = new System.Drawing.Point(6, 63);
            this.rbTagSelectedLanguage.Name = "rbTagSelectedLanguage";
            this.rbTagSelectedLanguage.Size = new System.Drawing.Size(91, 17);
            this.rbTagSelectedLanguage.TabIndex = 3;
            this.rbTagSelectedLanguage.TabStop = true;
            this.rbTagSelectedLanguage.Text = "Language tag";
            this.rbTagSelectedLanguage.UseVisualStyleBackColor = true;
            // 
            // tbTagName
            // 
            this.tbTagName.Location = new System.Drawing.Point(6, 19);
            this.tbTagName.Name = "tbTagName";
            this.tbTagName.Size = new System.Drawing.Size(239, 20);
            this.tbTagName.TabIndex = 0;
            // 
            // lWhatTagsToShow
            // 
            this.lWhatTagsToShow.AutoSize = true;
            this.lWhatTagsToShow.Location = new System.Drawing.Point(154, 136);
            this.lWhatTagsToShow.Name = "lWhatTagsToShow";
            this.lWhatTagsToShow.Size = new System.Drawing.Size(126, 13);
            this.lWhatTagsToShow.TabIndex = 4;
            this.lWhatTagsToShow.Text = "Select what tags to show";
            // 
            // llReadAboutTags
            // 
            this.llReadAboutTags.ActiveLinkColor = System.Drawing.Color.Blue;
            this.llReadAboutTags.AutoSize = true;
            this.llReadAboutTags.Location = new System.Drawing.Point(9, 377);
            this.llReadAboutTags.Name = "llReadAboutTags";
            this.llReadAboutTags.Size = new System.Drawing.Size(113, 13);
            this.llReadAboutTags.TabIndex = 5;
            this.llReadAboutTags.TabStop = true;
            this.llReadAboutTags.Text = "Learn more about tags";
            this.llReadAboutTags.VisitedLinkColor = System.Drawing.Color.Blue;
            this.llReadAboutTags.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llReadAboutTags_LinkClicked);
            // 
            // TagEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(292, 399);
            this.Controls.Add(this.llReadAboutTags);
            this.Controls.Add(this.lWhatTagsToShow);
            this.Controls.Add(this.gbTag);
            this.Controls.Add(this.rbContentTags);
            this.Controls.Add(this.rbLanguageTags);
            this.Controls.Add(this.lbTags);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "TagEditor";
            this.ShowInTaskbar = false;
            this.Text = "Tag Editor";
            this.gbTag.ResumeLayout(false);
            this.gbTag.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.ListBox lbTags;
        private System.Windows.Forms.RadioButton rbLanguageTags;
        private System.Windows.Forms.RadioButton rbContentTags;
        private System.Windows.Forms.GroupBox gbTag;
        private System.Windows.Forms.RadioButton rbTagSelectedContent;
        private System.Windows.Forms.RadioButton rbTagSelectedLanguage;
        private System.Windows.Forms.TextBox tbTagName;
        private System.Windows.Forms.Label lWhatTagsToShow;
        private System.Windows.Forms.Button bAddTag;
        private System.Windows.Forms.Button bSaveTag;
        private System.Windows.Forms.LinkLabel llReadAboutTags;
    }
}
