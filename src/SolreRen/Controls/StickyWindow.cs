/*
 * Snaps a form's edges to nearby edges while it moves or resizes: the inside of its screen's
 * working area and the outside of other registered forms. A static list, shared by every instance
 * and pruned when a form is disposed, holds the forms to stick to. All four flags start false, so
 * nothing snaps until they are set.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace SolreRen.Controls
{
    /// <summary>
    /// Makes a form's edges snap to the screen's working area, and to other sticky windows, when they come
    /// within a few pixels while the form is moved or resized
    /// </summary>
    public class StickyWindow
    {
        private const int gStickGap = 20;
        private static readonly List<Form> gStickyForms = new List<Form>();

        private readonly Form gForm;
        /// <summary>
        /// Set while Stick changes Location or Size, so the Move or Resize that change raises does
        /// not run Stick again.
        /// </summary>
        private bool gAdjusting;

        public StickyWindow(Form TheForm)
        {
            gForm = TheForm;
            gStickyForms.Add(gForm);
            gForm.Disposed += (sender, e) => gStickyForms.Remove(gForm);
            gForm.Move += (sender, e) => { if (StickOnMove) Stick(true); };
            gForm.Resize += (sender, e) => { if (StickOnResize) Stick(false); };
        }

        public bool StickOnMove { get; set; }
        public bool StickOnResize { get; set; }
        public bool StickToOther { get; set; }
        public bool StickToScreen { get; set; }

        private void Stick(bool Moving)
        {
            if (gAdjusting || gForm.WindowState != FormWindowState.Normal)
            {
                return;
            }
            Rectangle Bounds = gForm.Bounds;
            // Starting beyond the gap means an axis with no edge within reach stays out of range.
            int DeltaX = gStickGap + 1;
            int DeltaY = gStickGap + 1;
            List<Rectangle> Targets = new List<Rectangle>();
            if (StickToScreen)
            {
                Targets.Add(Screen.FromControl(gForm).WorkingArea);
            }
            if (StickToOther)
            {
                foreach (Form Other in gStickyForms)
                {
                    if (Other != gForm && Other.Visible)
                    {
                        Targets.Add(Other.Bounds);
                    }
                }
            }
            foreach (Rectangle Target in Targets)
            {
                // A window's edges stick to the inside of the screen and to the outside of a nearby window
                bool IsScreen = StickToScreen && Target == Targets[0];
                // The screen is always checked, but another form is skipped unless it lies within
                // 20 pixels.
                if (!IsScreen && !Rectangle.Inflate(Target, gStickGap, gStickGap).IntersectsWith(Bounds))
                {
                    continue;
                }
                // The screen pairs like edges (left with left), while another form pairs opposite
                // edges (this form's right with its left).
                int[] EdgesX = IsScreen ? new[] { Target.Left, Target.Right } : new[] { Target.Right, Target.Left };
                int[] EdgesY = IsScreen ? new[] { Target.Top, Target.Bottom } : new[] { Target.Bottom, Target.Top };
                // Resizing changes only the right and bottom edges, so the left and top candidates
                // are used only when moving. For example, a Left of 105 against a screen Left of
                // 100 gives -5, a move 5 pixels left.
                DeltaX = Closest(DeltaX, EdgesX[1] - Bounds.Right, Moving ? EdgesX[0] - Bounds.Left : DeltaX);
                DeltaY = Closest(DeltaY, EdgesY[1] - Bounds.Bottom, Moving ? EdgesY[0] - Bounds.Top : DeltaY);
            }
            if (Math.Abs(DeltaX) > gStickGap && Math.Abs(DeltaY) > gStickGap)
            {
                return;
            }
            // When only one axis is in range, the other axis is left unchanged.
            DeltaX = Math.Abs(DeltaX) > gStickGap ? 0 : DeltaX;
            DeltaY = Math.Abs(DeltaY) > gStickGap ? 0 : DeltaY;
            gAdjusting = true;
            if (Moving)
            {
                gForm.Location = new Point(Bounds.X + DeltaX, Bounds.Y + DeltaY);
            }
            else
            {
                gForm.Size = new Size(Bounds.Width + DeltaX, Bounds.Height + DeltaY);
            }
            gAdjusting = false;
        }

        /// <summary>
        /// Returns whichever value has the smallest magnitude, and on a tie the earlier argument
        /// wins.
        /// </summary>
        private static int Closest(int Best, int First, int Second)
        {
            int Result = Best;
            if (Math.Abs(First) < Math.Abs(Result)) Result = First;
            if (Math.Abs(Second) < Math.Abs(Result)) Result = Second;
            return Result;
        }
    }
}
