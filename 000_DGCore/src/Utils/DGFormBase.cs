using System.Windows.Forms;

namespace DG.Utils.UI
{
    /// <summary>The suite's base form.</summary>
    public class DGFormBase : Form
    {
    }
}
