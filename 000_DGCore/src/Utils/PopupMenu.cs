using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace DG.Utils
{
    /// <summary>
    /// A pop-up menu on a control that returns the key of the item the user picks: Init names the
    /// control, AddPopUpItem adds an item (caption and key), ShowPopupMenuAndReturnKey shows it.
    /// </summary>
    public class PopupMenu : IMessageFilter
    {
        private readonly ContextMenuStrip _menu = new ContextMenuStrip();
        private Control _control;
        private string _key;

        public void Init(Control control)
        {
            _control = control;
        }

        public void AddPopUpItem(string caption, string key)
        {
            _menu.Items.Add(caption, null, (s, e) => _key = key);
        }

        public int Count
        {
            get { return _menu.Items.Count; }
        }

        /// <summary>Shows the menu at x, y of the control until it closes; the key picked, "" when none.</summary>
        public string ShowPopupMenuAndReturnKey(int x, int y)
        {
            bool closed = false;
            _key = "";
            _menu.Closed += (s, e) => closed = true;
            Application.AddMessageFilter(this);
            _menu.Show(_control, new Point(x, y));
            while (!closed)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
            Application.RemoveMessageFilter(this);
            Application.DoEvents();
            return _key;
        }

        /// <summary>
        /// While the menu is open, Escape (which goes no further) and a mouse button pressed
        /// outside it close it: under Mono only the main message loop, not DoEvents, hands them to it.
        /// </summary>
        public bool PreFilterMessage(ref Message m)
        {
            const int WM_KEYDOWN = 0x100, WM_LBUTTONDOWN = 0x201, WM_RBUTTONDOWN = 0x204, WM_MBUTTONDOWN = 0x207;
            bool escape = m.Msg == WM_KEYDOWN && (Keys)m.WParam.ToInt32() == Keys.Escape;
            if (escape || ((m.Msg == WM_LBUTTONDOWN || m.Msg == WM_RBUTTONDOWN || m.Msg == WM_MBUTTONDOWN) && m.HWnd != _menu.Handle))
            {
                _menu.Close();
            }
            return escape;
        }
    }
}
