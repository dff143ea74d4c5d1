/*
 * Names the four screen edges; Left, being zero, is the default value.
 */
namespace Radio_Stream_Player
{
    public enum Poles
    {
        Left,
        Right,
        Top,
        Bottom
    }
}
