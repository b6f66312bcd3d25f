using System.Windows.Forms;

namespace DG.Controls
{
    /// <summary>A check box that carries the rights the user needs to change / see it (0: none).</summary>
    public class DGCheckBox : CheckBox
    {
        public long RightToModify { get; set; }
        public long RightToView { get; set; }
    }
}
