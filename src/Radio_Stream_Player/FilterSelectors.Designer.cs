namespace Radio_Stream_Player
{
    partial class FilterSelectors
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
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
            this.lbContentTags = new System.Windows.Forms.ListBox();
            this.lbLangTags = new System.Windows.Forms.ListBox();
            this.llReadAboutTags = new System.Windows.Forms.LinkLabel();
            this.llReadAboutFilterTags = new System.Windows.Forms.LinkLabel();
            this.SuspendLayout();
            // 
            // lbContentTags
            // 
            this.lbContentTags.FormattingEnabled = true;
            this.lbContentTags.Location = new System.Drawing.Point(154, 12);
            this.lbContentTags.Name = "lbContentTags";
            this.lbContentTags.SelectionMode = System.Windows.Forms.SelectionMode.MultiSimple;
            this.lbContentTags.Size = new System.Drawing.Size(136, 251);
            this.lbContentTags.Sorted = true;
            this.lbContentTags.TabIndex = 1;
            // 
            // lbLangTags
            // 
            this.lbLangTags.FormattingEnabled = true;
            this.lbLangTags.Location = new System.Drawing.Point(12, 12);
            this.lbLangTags.Name = "lbLangTags";
            this.lbLangTags.SelectionMode = System.Windows.Forms.SelectionMode.MultiSimple;
            this.lbLangTags.Size = new System.Drawing.Size(136, 251);
            this.lbLangTags.Sorted = true;
            this.lbLangTags.TabIndex = 2;
            // 
            // llReadAboutTags
            // 
            this.llReadAboutTags.ActiveLinkColor = System.Drawing.Color.Blue;
            this.llReadAboutTags.AutoSize = true;
            this.llReadAboutTags.Location = new System.Drawing.Point(9, 280);
            this.llReadAboutTags.Name = "llReadAboutTags";
            this.llReadAboutTags.Size = new System.Drawing.Size(113, 13);
            this.llReadAboutTags.TabIndex = 3;
            this.llReadAboutTags.TabStop = true;
            this.llReadAboutTags.Text = "Learn more about tags";
            this.llReadAboutTags.VisitedLinkColor = System.Drawing.Color.Blue;
            this.llReadAboutTags.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llReadAboutTags_LinkClicked);
            // 
            // llReadAboutFilterTags
            // 
            this.llReadAboutFilterTags.ActiveLinkColor = System.Drawing.Color.Blue;
            this.llReadAboutFilterTags.AutoSize = true;
            this.llReadAboutFilterTags.Location = new System.Drawing.Point(9, 266);
            this.llReadAboutFilterTags.Name = "llReadAboutFilterTags";
            this.llReadAboutFilterTags.Size = new System.Drawing.Size(117, 13);
            this.llReadAboutFilterTags.TabIndex = 4;
            this.llReadAboutFilterTags.TabStop = true;
            this.llReadAboutFilterTags.Text = "Learn more about filters";
            this.llReadAboutFilterTags.VisitedLinkColor = System.Drawing.Color.Blue;
            this.llReadAboutFilterTags.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llReadAboutFilterTags_LinkClicked);
            // 
            // FilterSelectors
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(299, 300);
            this.Controls.Add(this.llReadAboutFilterTags);
            this.Controls.Add(this.llReadAboutTags);
            this.Controls.Add(this.lbLangTags);
            this.Controls.Add(this.lbContentTags);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "FilterSelectors";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Select filter tags";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.ListBox lbContentTags;
        private System.Windows.Forms.ListBox lbLangTags;
        private System.Windows.Forms.LinkLabel llReadAboutTags;
        private System.Windows.Forms.LinkLabel llReadAboutFilterTags;
    }
}
