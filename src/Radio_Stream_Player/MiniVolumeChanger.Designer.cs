namespace Radio_Stream_Player
{
    partial class MiniVolumeChanger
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
            this.ctVolumeTrack = new ColorTrackBar();
            this.SuspendLayout();
            // 
            // ctVolumeTrack
            // 
            this.ctVolumeTrack.BarBorderColor = System.Drawing.Color.Black;
            this.ctVolumeTrack.BarColor = System.Drawing.Color.White;
            this.ctVolumeTrack.BarOrientation = Orientations.Vertical;
            this.ctVolumeTrack.ControlCornerStyle = CornerStyles.Square;
            this.ctVolumeTrack.Location = new System.Drawing.Point(12, 12);
            this.ctVolumeTrack.Maximum = 100;
            this.ctVolumeTrack.MaximumValueSide = Poles.Top;
            this.ctVolumeTrack.Minimum = 0;
            this.ctVolumeTrack.Name = "ctVolumeTrack";
            this.ctVolumeTrack.Size = new System.Drawing.Size(11, 198);
            this.ctVolumeTrack.TabIndex = 0;
            this.ctVolumeTrack.TrackerBorderColor = System.Drawing.Color.Black;
            this.ctVolumeTrack.TrackerColor = System.Drawing.Color.Red;
            this.ctVolumeTrack.TrackerSize = 8;
            this.ctVolumeTrack.Value = 25;
            // 
            // MiniVolumeChanger
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(33, 226);
            this.ControlBox = false;
            this.Controls.Add(this.ctVolumeTrack);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MiniVolumeChanger";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.TopMost = true;
            this.ResumeLayout(false);

        }

        private ColorTrackBar ctVolumeTrack;
    }
}
