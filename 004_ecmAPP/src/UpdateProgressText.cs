/*
 * Declares a callback signature that receives progress text as a string.
 */
using System.Windows.Forms;

namespace ecmAPP
{
    public delegate void UpdateProgressText(string progressText);
}
