/*
 * Declares the corner style and orientation choices as plain enums.
 */
using System.Windows.Forms;

namespace Radio_Stream_Player
{
    public enum CornerStyles
    {
        Rounded,
        Square,
    }
    public enum Orientations
    {
        Vertical,
        Horizontal,
    }
}
