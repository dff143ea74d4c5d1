/*
 * Draws eight dots evenly spaced on a ring, with one at full colour and the rest at alpha 60. The
 * ring never advances by itself: each ManualTick call moves the lit dot one place and repaints, so
 * the caller sets the pace.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace SolreRen.Controls
{
    /// <summary>
    /// A ring of dots, the lit dot moves on one place at each tick
    /// </summary>
    public class CircularProgressIndicator : Control
    {
        private const int gDotCount = 8;
        private int gLitDot;
        private Color gCircleColor = Color.DarkGreen;

        public CircularProgressIndicator()
        {
            // Double buffering with user painting avoids flicker, and ResizeRedraw repaints on
            // resize so the ring rescales.
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
        }

        public Color CircleColor
        {
            get { return gCircleColor; }
            set { gCircleColor = value; Invalidate(); }
        }

        /// <summary>
        /// Moves the lit dot on to the next place
        /// </summary>
        public void ManualTick()
        {
            // The index wraps from 7 back to 0.
            gLitDot = (gLitDot + 1) % gDotCount;
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            float DotSize = Math.Min(Width, Height) / 5f;
            // For a 100x50 control, DotSize is 10 and Radius is 20, so the dots reach 25 pixels
            // from the centre and fit the shorter side.
            float Radius = (Math.Min(Width, Height) - DotSize) / 2f;
            using (SolidBrush Lit = new SolidBrush(gCircleColor))
            using (SolidBrush Unlit = new SolidBrush(Color.FromArgb(60, gCircleColor)))
            {
                for (int i = 0; i < gDotCount; i++)
                {
                    // Angle 0 is the right-hand dot, and because screen y grows downward, rising i
                    // goes clockwise, with i = 2 at the bottom.
                    double Angle = 2 * Math.PI * i / gDotCount;
                    float X = Width / 2f + (float)(Radius * Math.Cos(Angle)) - DotSize / 2;
                    float Y = Height / 2f + (float)(Radius * Math.Sin(Angle)) - DotSize / 2;
                    e.Graphics.FillEllipse(i == gLitDot ? Lit : Unlit, X, Y, DotSize, DotSize);
                }
            }
        }
    }
}
