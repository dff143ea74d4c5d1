/*
 * A self-painted Windows Forms bar with a tracker, where Value within Minimum..Maximum is mapped
 * onto the bar's length minus the tracker size. Left-button clicks and drags go through
 * MoveTrackerTo, which turns the pointer position back into a value and raises ValueChanged only
 * when that value changed; setting Value from code clamps it and repaints but raises nothing.
 * Every appearance setter invalidates the control, so OnPaint redraws with the new settings.
 * MaximumValueSide reverses the mapping so the maximum can sit at either end.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Radio_Stream_Player
{
    /// <summary>
    /// A painted track bar: a bar with a tracker the user clicks or drags. ValueChanged is raised when the user
    /// moves the tracker, not when the code sets Value.
    /// </summary>
    public class ColorTrackBar : Control
    {
        public delegate void ValueChangedEventHandler(object sender, EventArgs e);
        public event ValueChangedEventHandler ValueChanged;

        private int gMinimum = 0;
        private int gMaximum = 100;
        private int gValue = 0;
        private int gTrackerSize = 8;
        private Color gBarColor = Color.White;
        private Color gBarBorderColor = Color.Black;
        private Color gTrackerColor = Color.Red;
        private Color gTrackerBorderColor = Color.Black;
        private Orientations gBarOrientation = Orientations.Horizontal;
        private CornerStyles gControlCornerStyle = CornerStyles.Square;
        private Poles gMaximumValueSide = Poles.Right;

        public ColorTrackBar()
        {
            // Double buffering and user painting keep the drawing to OnPaint; ResizeRedraw
            // repaints on resize because every position depends on the control's size.
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
        }

        /// <summary>
        /// Assigning Value again clamps it into the new range; if Minimum ends up above Maximum,
        /// Value becomes Minimum.
        /// </summary>
        public int Minimum { get { return gMinimum; } set { gMinimum = value; Value = gValue; } }
        public int Maximum { get { return gMaximum; } set { gMaximum = value; Value = gValue; } }
        public int TrackerSize { get { return gTrackerSize; } set { gTrackerSize = Math.Max(1, value); Invalidate(); } }
        public Color BarColor { get { return gBarColor; } set { gBarColor = value; Invalidate(); } }
        public Color BarBorderColor { get { return gBarBorderColor; } set { gBarBorderColor = value; Invalidate(); } }
        public Color TrackerColor { get { return gTrackerColor; } set { gTrackerColor = value; Invalidate(); } }
        public Color TrackerBorderColor { get { return gTrackerBorderColor; } set { gTrackerBorderColor = value; Invalidate(); } }
        public Orientations BarOrientation { get { return gBarOrientation; } set { gBarOrientation = value; Invalidate(); } }
        public CornerStyles ControlCornerStyle { get { return gControlCornerStyle; } set { gControlCornerStyle = value; Invalidate(); } }

        /// <summary>
        /// The end of the bar that has the maximum value
        /// </summary>
        public Poles MaximumValueSide { get { return gMaximumValueSide; } set { gMaximumValueSide = value; Invalidate(); } }

        /// <summary>
        /// The value, kept within Minimum..Maximum
        /// </summary>
        [DefaultValue(0)]
        public int Value
        {
            get { return gValue; }
            set
            {
                gValue = Math.Max(gMinimum, Math.Min(gMaximum, value));
                Invalidate();
            }
        }

        private bool IsHorizontal { get { return gBarOrientation == Orientations.Horizontal; } }
        private bool MaximumAtFarEnd { get { return gMaximumValueSide == Poles.Right || gMaximumValueSide == Poles.Bottom; } }
        /// <summary>
        /// This is the distance the tracker's near edge can travel; for a width of 108 and a
        /// tracker of 8, it is 100. It is at least 1, so the division in MoveTrackerTo never
        /// divides by zero.
        /// </summary>
        private int TravelLength { get { return Math.Max(1, (IsHorizontal ? Width : Height) - gTrackerSize); } }

        private int TrackerPosition()
        {
            // An empty range gives a fraction of 0 instead of dividing by zero. For example, with
            // a range of 0..100, a Value of 25 and a travel of 100, the tracker is drawn at 25, or
            // at 75 when the maximum is at the near end.
            double Fraction = gMaximum == gMinimum ? 0 : (double)(gValue - gMinimum) / (gMaximum - gMinimum);
            return (int)Math.Round((MaximumAtFarEnd ? Fraction : 1 - Fraction) * TravelLength);
        }

        private void MoveTrackerTo(Point Location)
        {
            // Half the tracker size is subtracted so the pointer lands on the tracker's centre; a
            // click at x=54 with a tracker of 8 gives 50, a fraction of 0.5 and a Value of 50 in
            // 0..100.
            double Position = (IsHorizontal ? Location.X : Location.Y) - gTrackerSize / 2.0;
            double Fraction = Math.Max(0, Math.Min(1, Position / TravelLength));
            if (!MaximumAtFarEnd)
            {
                Fraction = 1 - Fraction;
            }
            // The old value is compared so that clicks and drags that leave the value unchanged
            // raise no event.
            int OldValue = gValue;
            Value = gMinimum + (int)Math.Round(Fraction * (gMaximum - gMinimum));
            if (gValue != OldValue && ValueChanged != null)
            {
                ValueChanged(this, EventArgs.Empty);
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button == MouseButtons.Left)
            {
                MoveTrackerTo(e.Location);
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            // A move with the left button held is a drag, and it is handled like a click at the
            // new point.
            if (e.Button == MouseButtons.Left)
            {
                MoveTrackerTo(e.Location);
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            int Position = TrackerPosition();
            // The bar is half the control's thickness and centred, while the tracker uses the full
            // thickness.
            Rectangle Bar = IsHorizontal ? new Rectangle(0, Height / 4, Width - 1, Height / 2) : new Rectangle(Width / 4, 0, Width / 2, Height - 1);
            Rectangle Tracker = IsHorizontal ? new Rectangle(Position, 0, gTrackerSize - 1, Height - 1) : new Rectangle(0, Position, Width - 1, gTrackerSize - 1);
            PaintShape(e.Graphics, Bar, gBarColor, gBarBorderColor);
            PaintShape(e.Graphics, Tracker, gTrackerColor, gTrackerBorderColor);
        }

        private void PaintShape(Graphics Graphics, Rectangle Area, Color Fill, Color Border)
        {
            using (GraphicsPath Path = new GraphicsPath())
            using (SolidBrush Brush = new SolidBrush(Fill))
            using (Pen BorderPen = new Pen(Border))
            {
                // Radius is used as the size of each arc's bounding square; rounding is skipped
                // when that would be 1 pixel or less.
                int Radius = Math.Min(Area.Width, Area.Height) / 2;
                if (gControlCornerStyle == CornerStyles.Rounded && Radius > 1)
                {
                    // The four arcs run clockwise from the top-left corner to the bottom-left one,
                    // and CloseFigure joins them with straight edges.
                    Path.AddArc(Area.X, Area.Y, Radius, Radius, 180, 90);
                    Path.AddArc(Area.Right - Radius, Area.Y, Radius, Radius, 270, 90);
                    Path.AddArc(Area.Right - Radius, Area.Bottom - Radius, Radius, Radius, 0, 90);
                    Path.AddArc(Area.X, Area.Bottom - Radius, Radius, Radius, 90, 90);
                    Path.CloseFigure();
                }
                else
                {
                    Path.AddRectangle(Area);
                }
                Graphics.FillPath(Brush, Path);
                Graphics.DrawPath(BorderPen, Path);
            }
        }
    }
}
