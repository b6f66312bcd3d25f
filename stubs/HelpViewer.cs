// Stand-in for the suite's help viewer. The help content is not part of this project, so F1
// shows which help topic would open.
using System.Windows.Forms;

namespace DG.Utils.UI
{
    internal static class HelpViewer
    {
        internal static void Show(IWin32Window owner, string topic)
        {
            MessageBox.Show(owner, "Help topic: " + topic, Application.ProductName + " Help", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
    }
}
