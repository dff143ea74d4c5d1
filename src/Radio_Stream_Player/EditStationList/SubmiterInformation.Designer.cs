namespace Radio_Stream_Player.EditStationList
{
    partial class SubmiterInformation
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
            this.bShare = new System.Windows.Forms.Button();
            this.lSubmiterName = new System.Windows.Forms.Label();
            this.tbSubmiterName = new System.Windows.Forms.TextBox();
            this.tbSubmiterURL = new System.Windows.Forms.TextBox();
            this.lSubmiterWebsite = new System.Windows.Forms.Label();
            this.tbHardwareHash = new System.Windows.Forms.TextBox();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.lSyncStatus = new System.Windows.Forms.ToolStripStatusLabel();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // bShare
            // 
            this.bShare.Location = new System.Drawing.Point(12, 121);
            this.bShare.Name = "bShare";
            this.bShare.Size = new System.Drawing.Size(75, 23);
            this.bShare.TabIndex = 0;
            this.bShare.Text = "Share";
            this.bShare.UseVisualStyleBackColor = true;
            this.bShare.Click += new System.EventHandler(this.bSave_Click);
            // 
            // lSubmiterName
            // 
            this.lSubmiterName.AutoSize = true;
            this.lSubmiterName.Location = new System.Drawing.Point(9, 6);
            this.lSubmiterName.Name = "lSubmiterName";
            this.lSubmiterName.Size = new System.Drawing.Size(219, 13);
            this.lSubmiterName.TabIndex = 1;
            this.lSubmiterName.Text = "Name shown as submiter of station (Optional)";
            // 
            // tbSubmiterName
            // 
            this.tbSubmiterName.Location = new System.Drawing.Point(12, 22);
            this.tbSubmiterName.Name = "tbSubmiterName";
            this.tbSubmiterName.Size = new System.Drawing.Size(231, 20);
            this.tbSubmiterName.TabIndex = 2;
            // 
            // tbSubmiterURL
            // 
            this.tbSubmiterURL.Location = new System.Drawing.Point(12, 60);
            this.tbSubmiterURL.Name = "tbSubmiterURL";
            this.tbSubmiterURL.Size = new System.Drawing.Size(313, 20);
            this.tbSubmiterURL.TabIndex = 4;
            // 
            // lSubmiterWebsite
            // 
            this.lSubmiterWebsite.AutoSize = true;
            this.lSubmiterWebsite.Location = new System.Drawing.Point(9, 44);
            this.lSubmiterWebsite.Name = "lSubmiterWebsite";
            this.lSubmiterWebsite.Size = new System.Drawing.Size(148, 13);
            this.lSubmiterWebsite.TabIndex = 3;
            this.lSubmiterWebsite.Text = "Website of submiter (Optional)";
            // 
            // tbHardwareHash
            // 
            this.tbHardwareHash.Location = new System.Drawing.Point(12, 95);
            this.tbHardwareHash.MaxLength = 500;
            this.tbHardwareHash.Name = "tbHardwareHash";
            this.tbHardwareHash.ReadOnly = true;
            this.tbHardwareHash.Size = new System.Drawing.Size(313, 20);
            this.tbHardwareHash.TabIndex = 5;
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.lSyncStatus});
            this.statusStrip1.Location = new System.Drawing.Point(0, 149);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(337, 22);
            this.statusStrip1.TabIndex = 6;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // lSyncStatus
            // 
            this.lSyncStatus.Name = "lSyncStatus";
            this.lSyncStatus.Size = new System.Drawing.Size(0, 17);
            // 
            // SubmiterInformation
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(337, 171);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.tbHardwareHash);
            this.Controls.Add(this.tbSubmiterURL);
            this.Controls.Add(this.lSubmiterWebsite);
            this.Controls.Add(this.tbSubmiterName);
            this.Controls.Add(this.lSubmiterName);
            this.Controls.Add(this.bShare);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SubmiterInformation";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "SubmiterInformation";
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Button bShare;
        private System.Windows.Forms.Label lSubmiterName;
        private System.Windows.Forms.TextBox tbSubmiterName;
        private System.Windows.Forms.TextBox tbSubmiterURL;
        private System.Windows.Forms.Label lSubmiterWebsite;
        private System.Windows.Forms.TextBox tbHardwareHash;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel lSyncStatus;
    }
}
