using System.Windows.Forms.Design;

namespace SolreRen.Controls
{
    /// <summary>
    /// The design-time designer of the RichTextBoxConsole, the console is used as a single control
    /// </summary>
    public class RichTextBoxConsoleDesigner : ControlDesigner
    {
    }
}
