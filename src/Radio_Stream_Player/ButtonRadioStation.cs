/*
 * A Windows Forms button that carries a radio station value for whichever code handles it.
 */
using RSP_Shared.Lists;
using System.Windows.Forms;
using RSP_Shared;


namespace Radio_Stream_Player
{
    class ButtonRadioStation : Button
    {
        public stRadioStation Station;
        public ButtonRadioStation() { }
    }
}
