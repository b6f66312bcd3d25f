#region Using directives

using System.Windows.Forms;

using DG.Controls.Grids;
using DG.Utils.UI;
using DG.Xml.XPath;

using DG.Configuration;
using DG.DB;
using DG.Environment;
using DG.Utils;
using DG.DB.Mapping;
using DG.Controls;
using DG.Controls.Grids.AdvGrid;
using DG.Utils.DataExchange;
using DG.Common.Reports;
using DG.Xml;
using System.Drawing.Printing;

#endregion

namespace ecmAPP
{
	public partial class frmConfiguration : System.Windows.Forms.Form
	{
		#region Designer Generated Code

		/// <summary>
		/// Editing states for the team editor; Normal is the first member, so it is the default
		/// value.
		/// </summary>
		enum TeamEditMode {Normal, DefineLeader, DefineMembers, AddMembers};

		#endregion

    }
}
