using System.Windows.Forms;

namespace DG.EA.UI
{
    /// <summary>A form that acts on navigation keys released in its controls (see CoCalcHelper).</summary>
    public interface INavKeyEvents
    {
        void NavKeyUp(object sender, KeyEventArgs e);
    }
}
