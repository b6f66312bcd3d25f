using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DG.DB;
using DG.DB.Utils;
using DG.DB.Utils.ControlBL;
using DG.Environment;
using DG.Resources;
using DG.Utils;
using DG.Utils.COM;
using DG.Utils.UI;

using System.Diagnostics;
using System.IO;

namespace DG.EA.UI
{
	public class CoListModalDialogType
	{
		private const string ME_NAME = "CoListModalDialogType";

		/// <summary>
		/// the dialog type to open
		/// </summary>
		public string DialogType = string.Empty;

		/// <summary>
		/// is the dialog title the dialogs title
		/// </summary>
		public string DialogTitle = string.Empty;

		/// <summary>
		/// the additional where sql to pass the dialog
		/// </summary>
		public string AdditionalWhere = string.Empty;

		/// <summary>
		/// the descrition of the additional where (for multi filter dialogs)
		/// </summary>
		public string AdditionalWhereDesc = string.Empty;

	    /// <summary>
	    /// the default filter to apply when the dialog is opened
	    /// </summary>
	    public string DefaultFilterWhere = string.Empty;
	    /// <summary>
		/// the additional where sql to pass the dialog
		/// </summary>
		public string AdditionalWhere2 = string.Empty;
		/// <summary>
		/// looks for a reference column
		/// </summary>
		public int ReferenceColPosition ;

		/// <summary>
		/// for list se (transaction type text in query see)  
		/// </summary>
		public int TransactionTypeColPosition ;

		/// <summary>
		/// the dialog is a proc and not really a list dialog
		/// </summary>
		public bool IsProcType;

		/// <summary>
		/// some dialog objects like Action Plans use ID's from the DB as their unique Picker IDs, and those IDs differ from one instance of the database to another.
		/// This property provides a UTL overridden picker ID to use when loading the Knockout object to allow the Picker Controls to differentiate between the seeded Objects while still using the DB IDs.
		/// </summary>
		public int InterfaceObjectID;

		/// <summary>
		/// Reads only the current row and does not advance the result set; the caller moves to the
		/// next record.
		/// </summary>
		internal void Load(Results rs)
		{
			if( rs.HasMoreRecords() )
			{
				DialogType = rs.FieldValueString("DialogType");
				DialogTitle = Strings.StringGet(DialogType, Strings.ConvertStringToLocalizationKey(rs.FieldValueString("DialogTitle")), Ops.Labels);
				// A non-empty Description from the group detail overrides the localized type
				// title.
				if (rs.FieldValueString("Description") != "")
				{
				    DialogTitle = rs.FieldValueString("Description");
				}
				AdditionalWhere = rs.FieldValueString( "AdditionalWhere" );
				AdditionalWhereDesc = rs.FieldValueString( "AdditionalWhereDesc" );
				AdditionalWhere2 = rs.FieldValueString("AdditionalWhere2");
				DefaultFilterWhere = rs.FieldValueString("DefaultFilter");
				ReferenceColPosition = rs.NZFieldValueInt( "ReferenceColPosition" );
				TransactionTypeColPosition = rs.NZFieldValueInt( "TransactionTypeColPosition" );
				IsProcType = rs.FieldValueBool( "IsProcType" );
				InterfaceObjectID = rs.NZFieldValueInt( "InterfaceObjectID" );
			}
		}
	}
	/// <summary>
	/// CoListModalDialogTypes is a collection of CoListModalDialogType objects and allows developers to load, add, and remove objects from the collection.
	/// </summary>
	public class CoListModalDialogTypes
	{
		private const string ME_NAME = "CoListModalDialogTypes";
        /// <summary>
        /// starts up any add-in located in <paramref name="addIn"/> with in the app server and return its ID from it into a variable name 'addInItemID'.
        /// </summary>
        /// <param name="addIn">The add-in to launch</param>
        /// <param name="lFormID">The id of the lookup dialog form that was opened</param>
        /// <param name="lItemID">The id of the selected lookup row in the dialog</param>
        /// <param name="strMessage">out param to return an exception message/></param>
        /// <returns><see cref="Basic.IDNull"/> on fail or addInItemID on success</returns>
        public static int RunAddIn( CoAddIn addIn, int lFormID, int lItemID, ref string strMessage )
        {
          // Same as the full overload with no extra parameters.
          return RunAddIn( addIn, lFormID, lItemID, null, ref strMessage );
        }
        /// <summary>
        /// starts up any add-in located in <paramref name="addIn"/> with in the app server and return its ID from it into a variable name 'addInItemID'.
        /// </summary>
        /// <param name="addIn">The add-in to launch</param>
        /// <param name="lFormID">The id of the lookup dialog form that was opened</param>
        /// <param name="lItemID">The id of the selected lookup row in the dialog</param>
        /// <param name="oParams">3 params only: customerId, equipmentId and modelId</param>
        /// <param name="strMessage">out param to return an exception message/></param>
        /// <returns><see cref="Basic.IDNull"/> on fail or addInItemID on success</returns>
        public static int RunAddIn( CoAddIn addIn, int lFormID, int lItemID, CoStrings oParams, ref string strMessage )
        {
            var strMethodPointer = addIn.AddInFileName;
            var strParams = "";
            var strAddInPath = "";
            var addInItemID = Basic.IDNull;
            var boolAddInOpened = false;

            try
            {
                //start a vb app
                if( addIn.AddInFileType == CoAddIn.enmTypeID.ExecAddIn )
                {
                    strAddInPath = DG.Environment.Common.ExecutingAppPath + "\\" + addIn.AddInFileName;

                    // Any value other than "legacy" (case-insensitive), including an unset
                    // variable, selects the named-parameter launch for eAddIns.exe.
                    var formatter = System.Environment.GetEnvironmentVariable("mivonex:eautomate:addin-format")?.Trim();
                    if (!"legacy".Equals(formatter, System.StringComparison.CurrentCultureIgnoreCase) &&
                        addIn.AddInFileName.EndsWith("eAddIns.exe", System.StringComparison.CurrentCultureIgnoreCase))
                    {
                        var modernParams = new Dictionary<string, string>();
                        modernParams.Add("addinid", addIn.AddInID.ToString() );
                        modernParams.Add("itemid", lItemID.ToString() );
                        modernParams.Add("formid", lFormID.ToString() );
                        // Extra ids are passed only when exactly three values are given, in
                        // customer, equipment, model order.
                        if (oParams != null && oParams.Count == 3)
                        {
                            modernParams.Add("customerid", oParams[0]);
                            modernParams.Add("equipmentid", oParams[1]);
                            modernParams.Add("modelid", oParams[2]);
                        }

                        DGCommon.Process.DgProcessFactory.Make().LaunchAddIn(strAddInPath, addIn.AddInName, modernParams);
                        // Launched add-ins report no item id, so this path always returns IDNull.
                        return Basic.IDNull;
                    }

                    // Tab-separated positional arguments; the receiving add-in depends on this
                    // exact order, with any extra parameters appended after the add-in name.
                    strParams = DG.Environment.Common.SqlServerName + "\t";
                    strParams += DG.Environment.Common.DGServer + "\t";
                    strParams += DG.Environment.Common.DGServerPort.ToString() + "\t";
                    strParams += DG.Environment.Common.CompanyDatabase + "\t";
                    strParams += DG.Environment.Common.AppUserName + "\t";
                    strParams += DG.Common.Utils.Encryption.Legacy.SimpleCrypt(DG.Environment.Common.CurrentEncType, DG.Environment.Common.AppPassword, DG.Common.Utils.Encryption.Legacy.UnMangle("<mangled-key-placeholder>"), true) + "\t";
                    strParams += addIn.AddInID.ToString() + "\t";
                    strParams += lItemID.ToString() + "\t";
                    strParams += lFormID.ToString() + "\t";
                    strParams += addIn.AddInName; //<--display name of selected item, needed where "do you want to add over the top" is needed

                    if( oParams != null )
                    {
                        for( int paramtmp = 0; paramtmp < oParams.Count; paramtmp++ )
                        {
                            strParams += "\t" + oParams[paramtmp];
                        }
                    }

                    ProcessStartInfo info = new ProcessStartInfo()
                    {
                        FileName = strAddInPath,
                        Arguments = strParams
                    };
                    DGCommon.Process.DgProcessFactory.Make().ProcessStart( info );
                }
                else if( addIn.AddInFileType == CoAddIn.enmTypeID.DLL )
                {
                    //active x dll
                    var objAddIn = DG.DB.Utils.Core.Cache.AddInDLLs.ReadValue(strMethodPointer);

                    if( objAddIn == null )
                    {
                        //get object from GUID or ProgID
                        objAddIn = System.Activator.CreateInstance( DG.Utils.COM.Activation.GetTypeFromProgID( strMethodPointer ) );

                        strParams = DG.Environment.Common.SqlServerName + "\t";
                        strParams += DG.Environment.Common.DGServer + "\t";
                        strParams += DG.Environment.Common.DGServerPort.ToString() + "\t";
                        strParams += DG.Environment.Common.CompanyDatabase + "\t";
                        strParams += DG.Environment.Common.AppUserName + "\t";
                        strParams += DG.Common.Utils.Encryption.Legacy.SimpleCrypt(DG.Environment.Common.CurrentEncType, DG.Environment.Common.AppPassword, DG.Common.Utils.Encryption.Legacy.UnMangle("<mangled-key-placeholder>"), true);

                        DG.DB.Utils.Core.Cache.AddInDLLs.WriteValue( strMethodPointer, objAddIn );
                    }

                    // Reached only in the DLL branch, so the executable path falls through to
                    // IDNull.
                    boolAddInOpened = true;
                }

                if( boolAddInOpened == true )
                {
                    // addInItemID is never changed from IDNull, so every path returns IDNull;
                    // callers learn of failure only through strMessage.
                    return addInItemID;
                }
                else
                {
                    return Basic.IDNull;
                }
            }
            catch( System.Exception e )
            {
                // The message names the executable path or the ProgID depending on which branch
                // failed.
                if( addIn.AddInFileType == CoAddIn.enmTypeID.ExecAddIn )
                {
                    strMessage = "The " + addIn.DisplayName + " failed to load. File path: " + strAddInPath + "\n\n" + e.Message;
                }
                else
                {
                    strMessage = "The " + addIn.DisplayName + " failed to load. File: " + strMethodPointer + "\n\n" + e.Message;
                }
                return Basic.IDNull;
            }
        }
        /// <summary>
        /// attempts to load a list dialog from the cache, if the dialog isn't in the cache it will be loaded from the database.
        /// </summary>
        /// <param name="strListDialogType"></param>
        /// <returns>returns a loaded CoListDialog object</returns>
        public static CoListDialog GetFromCacheOrLoad(string strListDialogType)
        {
            CoListDialog ret = (CoListDialog)DG.DB.Utils.Core.Cache.ListDialogs.ReadValue(strListDialogType);
            if (ret == null)
            {
                ret = new CoListDialog();
                ret.Load(strListDialogType);
                // Written under the same dialog-type key that is read above, so later calls skip
                // the database.
                DG.DB.Utils.Core.Cache.ListDialogs.WriteValue(strListDialogType, ret, false);
            }
            return ret;
        }
		

		/// <summary>
		/// keeps track of the dynamic collection
		/// </summary>
		private List<CoListModalDialogType> _m_col = null;

		private List<CoListModalDialogType> _col
		{
			get
			{
				if( _m_col == null )
				{
					_m_col = new List<CoListModalDialogType>();
				}
				return _m_col;
			}
			set
			{
				_m_col = value;
			}
		}

		/// <summary>
		/// returns the size of the collection
		/// </summary>
		public int Count
		{
			get
			{
				return _col.Count;
			}
		}

		/// <summary>
		/// accessor to retrieve a list in the collection
		/// </summary>
		public CoListModalDialogType this[int i]
		{
			get
			{
				return _col[i];
			}
		}

		/// <summary>
		/// adds a new item to the collection
		/// </summary>
		public int Add(CoListModalDialogType Detail)
		{
			_col.Add(Detail);
			return _col.Count;
		}

		/// <summary>
		/// Removed an item from the collection
		/// </summary>
		public void Remove(int vIndex)
		{
			_col.RemoveAt(vIndex);
		}

		/// <summary>
		/// removes all objects from the collection
		/// </summary>
		public void Clear()
		{
			_col.Clear();
		}

		/// <summary>
		/// loads the list dialogs of a dialog group the current user has rights to
		/// </summary>
		/// <param name="strGroupName">the name of the dialog group</param>
		public void load(string strGroupName)
		{
			Results rs = null;
			try
			{
				CoListModalDialogType objDialogType = null;
				bool bHasRights = false;

				// Replaces any earlier contents, so reloading never accumulates entries.
				_col = new List<CoListModalDialogType>();

				// Order follows the displayed title: the detail Description when set, otherwise
				// the type's title.
				if( Connection.GetResults( "SELECT gd.*, g.AdditionalWhereDesc, t.DialogTitle, t.IsProcType, t.InterfaceObjectID, gd.SecuredObjectID FROM ListDialogGroupDetails gd INNER JOIN ListDialogGroups g ON g.GroupID = gd.GroupID INNER JOIN ListDialogTypes t ON t.DialogType = gd.DialogType WHERE g.GroupName = " + Basic.SQLQuotedString( strGroupName ) + " ORDER BY CASE WHEN gd.Description = '' THEN t.DialogTitle ELSE gd.Description END", out rs ) )
				{
					while( rs.HasMoreRecords() )
					{
						bHasRights = false;
						// An empty SecuredObjectID means the dialog is open to every user.
						if( rs.FieldValueString( "SecuredObjectID" ) == "" )
						{
							bHasRights = true;
						}
						else
						{
							bHasRights = DG.DB.Utils.Core.HasRights( rs.FieldValueString( "SecuredObjectID" ), DG.DB.Utils.Core.CO_RIGHTS_ENUM.plSaveWO_Approval, string.Empty );
						}

						if( bHasRights )
						{
							objDialogType = new CoListModalDialogType();
							objDialogType.Load( rs );
							_col.Add( objDialogType );
							objDialogType = null;
						}
						// Advanced here because CoListModalDialogType.Load does not move the
						// cursor.
						rs.MoveNext();
					}
				}
				// Closed on both success and failure; the catch rethrows after closing so the
				// caller still sees the error.
				Connection.CloseResults( rs );
			}
			catch( System.Exception )
			{
				Connection.CloseResults( rs );
				throw;
			}
		}

    public static class Excel
    {
        /// <summary>
        /// Given an SQL command, queries the database and exports the results to a spreadsheet file or to Excel.
        /// </summary>
        /// <param name="sAppSource">The source form code (where Excel is being activated)</param>
        /// <param name="sQuery">The SQL Select Count query used to count the records being displayed</param>
        /// <param name="sSelectFrom">The SQL Select Count query</param>
        /// <param name="sDialogType">The type of dialog - used for attaching to the Excel sheet Form Title</param>
        /// <param name="sFilterState">The filters currently applied to the source form</param>
        /// <param name="sAdditionalWhere">Filters applied by the form </param>
        /// <param name="sName">Caption of the tab within the Excel worksheet.</param> 
        /// <param name="colColumns">The column definitions for the Excel worksheet, and therefore the columns
        /// retrieved and displayed in Excel.</param>
        /// <param name="sFilterName">The name of the applied filter</param>
        public static void ExportSQLCommandToExcel(string sAppSource, string sQuery, string sSelectFrom, string sDialogType, string sFilterState, string sAdditionalWhere, string sName, List<string> colColumns, string sFilterName)
        {
            // Checked before the query runs; a user without export rights never reaches the
            // database.
            DG.DB.Utils.Core.CheckRights("CoExportLists", DG.DB.Utils.Core.CO_RIGHTS_ENUM.plSaveWO_Approval, string.Empty);

            Results rs = null;

            Connection.GetResults(sQuery, out rs);

            SaveFileDialog sfd = null;
            bool isCsvExportEnabled;
            // An unset or unparsable variable leaves the flag false.
            bool.TryParse(System.Environment.GetEnvironmentVariable("Mivonex:feature:export-csv"), out isCsvExportEnabled);
            bool isMultipleFormatsSupported;
            bool.TryParse(System.Environment.GetEnvironmentVariable("Mivonex:feature:export-multiple-formats"), out isMultipleFormatsSupported);
            // With neither flag set, the export goes straight to Excel without a save dialog.
            if ( isCsvExportEnabled || isMultipleFormatsSupported )
            {
                sfd = new SaveFileDialog();

                sfd.AddExtension = true;
                if ( isMultipleFormatsSupported )
                {
                    sfd.Filter = "Excel Workbook|*.xlsx|CSV|*.csv|OpenDocument Spreadsheet|*.ods|HTML|*.html";
                    sfd.DefaultExt = "xlsx";

                }
                else
                {
                    sfd.Filter = "Character Separated Values (CSV)|*.csv";
                    sfd.DefaultExt = "csv";
                }

                sfd.FileName = sName;
                sfd.InitialDirectory = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);

                // The dialog can return a typed name whose extension is not in the filter; this
                // list guards against that. Without the other formats only CSV is written.
                System.Func<string, bool> validateExtension = (string extension) => new[]
{
                    ".csv",
                    ".html",
                    ".ods",
                    ".xlsx",
                }.Contains(extension) && (isMultipleFormatsSupported || extension == ".csv");

                sfd.FileOk += (s, e) =>
                {
                    var extension = System.IO.Path.GetExtension( (s as SaveFileDialog).FileName );
                    var options = isMultipleFormatsSupported ? "xlsx, csv, ods, html" : "csv";

                    if ( false == validateExtension( extension ) )
                    {
                        MessageBox.Show(Strings.MessageStringGet("", "FilenameExtensionMstrIsNotASupportedExtensionTheFollowingExtensionsAreSupportedMstr", extension, options));
                        // Cancelling keeps the dialog open so the user can pick another name.
                        e.Cancel = true;
                    }
                };

                if (sfd.ShowDialog() == DialogResult.OK)
                {
                    if ( isMultipleFormatsSupported )
                    {
                        // The workbook writer is given the path and picks the format from the
                        // chosen extension; the CSV-only path writes the stream itself.
                        new privilix.mivonex.IFormatters.Gembox.Gembox(colColumns).Save(sfd.FileName, rs._InternalRs.Tables[0]);
                    }
                    else
                    {
                        using (var fout = sfd.OpenFile())
                            if (fout != null)
                            {
                                var csvResultSetFormatter = new privilix.mivonex.IFormatters.Csv.DataTableCsv(colColumns, ',');
                                csvResultSetFormatter.Serialize(fout, rs._InternalRs.Tables[0]);
                            }
                    }
                }

            }
            else
            {
                DG.Utils.COM.Excel.ExportSQLCommandToExcel(sAppSource, sDialogType, sSelectFrom, sFilterState, sAdditionalWhere, sName, rs._InternalRs.Tables[0], colColumns, sFilterName);
            }
            Connection.CloseResults(rs);

            // Logged even when the user cancels the dialog; the file name is null when no dialog
            // was shown.
            new DG.Utils.UI.ExportMeasurementEvent("coListModalDialogTypesExport", System.DateTime.UtcNow, System.Environment.UserName)
                .Log(sAppSource, DG.Environment.Common.Company, sDialogType, sFilterName , sfd?.FileName );
        }

        /// <summary>
        /// wrapper method around the ExportSQLCommandToExcel method
        /// </summary>
        /// <param name="sQuery"></param>
        /// <param name="sSelectFrom"></param>
        /// <param name="sDialogType"></param>
        /// <param name="sAppSource"></param>
        /// <param name="sFilterState"></param>
        /// <param name="sAdditionalWhere"></param>
        /// <param name="sName"></param>
        /// <param name="cols"></param>
        public static void ExportListToExcel(string sAppSource, string sQuery, string sSelectFrom, string sDialogType, string sFilterState, string sAdditionalWhere, string sName, DG.Controls.CustomLists.CustomVList.ListColumnCollection cols)
        {
            ExportListToExcel(sAppSource, sQuery, sSelectFrom, sDialogType, sFilterState, sAdditionalWhere, sName, cols, "");
        }
        public static void ExportListToExcel(string sAppSource, string sQuery, string sSelectFrom, string sDialogType, string sFilterState, string sAdditionalWhere, string sName, DG.Controls.CustomLists.CustomVList.ListColumnCollection cols, string sFilterName)
        {
            List<string> colColumns = new List<string>();

            // The leading ID column covers the key column the query returns before the visible
            // list columns.
            colColumns.Add("ID");
            for (int i = 0; i < cols.Count; i++)
            {
                colColumns.Add(cols[i].Text);
            }

            ExportSQLCommandToExcel(sAppSource, sQuery, sSelectFrom, sDialogType, sFilterState, sAdditionalWhere, sName, colColumns, sFilterName);
        }
    }
	}
}
