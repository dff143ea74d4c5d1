/*
 * A Windows Forms menu item holding a station value plus a folder flag that defaults to false.
 */
using RSP_Shared.Lists;
using System.Windows.Forms;
using RSP_Shared;

namespace Radio_Stream_Player
{
    class MenuItemRadioStation : ToolStripMenuItem
    {
        public bool IsFolder = false;
        public stRadioStation Station;
    }
}
