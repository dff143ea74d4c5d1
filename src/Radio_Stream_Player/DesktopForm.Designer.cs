namespace Radio_Stream_Player
{
    partial class DesktopForm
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
            this.cbAllwaysOnTop = new System.Windows.Forms.CheckBox();
            this.pVolumeStayOnTopPanel = new System.Windows.Forms.Panel();
            this.bStop = new System.Windows.Forms.Button();
            this.ctVolumeTrack = new ColorTrackBar();
            this.pVolumeStayOnTopPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // cbAllwaysOnTop
            // 
            this.cbAllwaysOnTop.AutoSize = true;
            this.cbAllwaysOnTop.Location = new System.Drawing.Point(3, 19);
            this.cbAllwaysOnTop.Name = "cbAllwaysOnTop";
            this.cbAllwaysOnTop.Size = new System.Drawing.Size(80, 17);
            this.cbAllwaysOnTop.TabIndex = 8;
            this.cbAllwaysOnTop.Text = "Stay on top";
            this.cbAllwaysOnTop.UseVisualStyleBackColor = true;
            this.cbAllwaysOnTop.CheckedChanged += new System.EventHandler(this.cbAllwaysOnTop_CheckedChanged);
            // 
            // pVolumeStayOnTopPanel
            // 
            this.pVolumeStayOnTopPanel.Controls.Add(this.bStop);
            this.pVolumeStayOnTopPanel.Controls.Add(this.ctVolumeTrack);
            this.pVolumeStayOnTopPanel.Controls.Add(this.cbAllwaysOnTop);
            this.pVolumeStayOnTopPanel.Location = new System.Drawing.Point(1, 122);
            this.pVolumeStayOnTopPanel.Name = "pVolumeStayOnTopPanel";
            this.pVolumeStayOnTopPanel.Size = new System.Drawing.Size(137, 34);
            this.pVolumeStayOnTopPanel.TabIndex = 11;
            // 
            // bStop
            // 
            this.bStop.Location = new System.Drawing.Point(88, 14);
            this.bStop.Name = "bStop";
            this.bStop.Size = new System.Drawing.Size(49, 20);
            this.bStop.TabIndex = 12;
            this.bStop.Text = "Stop";
            this.bStop.UseVisualStyleBackColor = true;
            this.bStop.Click += new System.EventHandler(this.bStop_Click);
            // 
            // ctVolumeTrack
            // 
            this.ctVolumeTrack.BarBorderColor = System.Drawing.Color.Black;
            this.ctVolumeTrack.BarColor = System.Drawing.Color.White;
            this.ctVolumeTrack.BarOrientation = Orientations.Horizontal;
            this.ctVolumeTrack.ControlCornerStyle = CornerStyles.Square;
            this.ctVolumeTrack.Location = new System.Drawing.Point(0, 3);
            this.ctVolumeTrack.Maximum = 100;
            this.ctVolumeTrack.MaximumValueSide = Poles.Right;
            this.ctVolumeTrack.Minimum = 0;
            this.ctVolumeTrack.Name = "ctVolumeTrack";
            this.ctVolumeTrack.Size = new System.Drawing.Size(137, 10);
            this.ctVolumeTrack.TabIndex = 9;
            this.ctVolumeTrack.TrackerBorderColor = System.Drawing.Color.Black;
            this.ctVolumeTrack.TrackerColor = System.Drawing.Color.YellowGreen;
            this.ctVolumeTrack.TrackerSize = 10;
            this.ctVolumeTrack.Value = 25;
            this.ctVolumeTrack.ValueChanged += new ColorTrackBar.ValueChangedEventHandler(this.ctVolumeTrack_ValueChanged);
            // 
            // DesktopForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(137, 158);
            this.ControlBox = false;
            this.Controls.Add(this.pVolumeStayOnTopPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DesktopForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.pVolumeStayOnTopPanel.ResumeLayout(false);
            this.pVolumeStayOnTopPanel.PerformLayout();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.CheckBox cbAllwaysOnTop;
        private System.Windows.Forms.Panel pVolumeStayOnTopPanel;
        private ColorTrackBar ctVolumeTrack;
        private System.Windows.Forms.Button bStop;
    }
}
