/*
 * Declares, inside the configuration form class, a private nested enum of four team edit modes,
 * starting with Normal.
 */
#region Using directives

using System.Windows.Forms;

using DG.Utils.UI;

using DG.DB;
using DG.Environment;
using DG.Utils;
using DG.Controls;
using System.Drawing.Printing;

#endregion

namespace ecmAPP
{
	public partial class frmConfiguration : System.Windows.Forms.Form
	{
		#region Designer Generated Code

		enum TeamEditMode {Normal, DefineLeader, DefineMembers, AddMembers};

		#endregion

    }
}
