using System.Collections;
using System.Windows.Forms;

namespace Radio_Stream_Player.EditStationList
{
    /// <summary>
    /// A node of the station tree: a folder, a station, or the empty item that keeps an empty folder open
    /// </summary>
    public class StationTreeNode : TreeNode
    {
        public bool IsFolder;
        public bool IsEmtyItem;
    }

    /// <summary>
    /// Sorts the station tree: folders before stations, then by text
    /// </summary>
    public class NodeSorter : IComparer
    {
        public int Compare(object x, object y)
        {
            StationTreeNode NodeX = (StationTreeNode)x;
            StationTreeNode NodeY = (StationTreeNode)y;
            if (NodeX.IsFolder != NodeY.IsFolder)
            {
                return NodeX.IsFolder ? -1 : 1;
            }
            return string.Compare(NodeX.Text, NodeY.Text, System.StringComparison.CurrentCultureIgnoreCase);
        }
    }
}
