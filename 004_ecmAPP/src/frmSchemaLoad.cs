/*
 * Shows a modal dialog where the user sets default commission rates, then fills those rates into
 * an embedded SQL schema script and runs it against the database. Init reads the script resource
 * and opens the form. On load, a DataTable built from the CommissionType enum feeds the grid, and
 * ten text boxes hold the per-category sales person rates. On OK, UserDataValidated checks every
 * rate first, and only then does ExecuteSchemaScript swap the @Type<id>Rate and @Rate<n> tokens
 * for invariant-culture numbers, adjust catalog names for older SQL versions and run the script.
 * The script outcome becomes the dialog result that Init returns.
 */
using DG.DB;
using DG.Utils;
using DG.Utils.UI;
using System;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Reflection;
using System.Text;
using System.Windows.Forms;


namespace ecmAPP
{
	public class frmSchemaLoad : System.Windows.Forms.Form
	{
		/// <summary>
		/// Raw script text from the embedded resource. ExecuteSchemaScript substitutes tokens into
		/// a local copy, so this field keeps the unreplaced text.
		/// </summary>
		private string _schemaScript;
		/// <summary>
		/// Values below 9 make ExecuteSchemaScript rewrite catalog view names to the older system
		/// table names.
		/// </summary>
		private int _sqlVersion;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.DataGridView dataGridCommissionTypes;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox textDefaultCat1;
		private System.Windows.Forms.Label labelCat1;
		private System.Windows.Forms.Label labelCat2;
		private System.Windows.Forms.TextBox textDefaultCat2;
		private System.Windows.Forms.Label labelCat3;
		private System.Windows.Forms.TextBox textDefaultCat3;
		private System.Windows.Forms.Label labelCat4;
		private System.Windows.Forms.TextBox textDefaultCat4;
		private System.Windows.Forms.Label labelCat5;
		private System.Windows.Forms.TextBox textDefaultCat5;
		private System.Windows.Forms.Label labelCat6;
		private System.Windows.Forms.TextBox textDefaultCat6;
		private System.Windows.Forms.Label labelCat7;
		private System.Windows.Forms.TextBox textDefaultCat7;
		private System.Windows.Forms.Label labelCat8;
		private System.Windows.Forms.TextBox textDefaultCat8;
		private System.Windows.Forms.Label labelCat9;
		private System.Windows.Forms.TextBox textDefaultCat9;
		private System.Windows.Forms.Label labelCat10;
		private System.Windows.Forms.TextBox textDefaultCat10;
		private System.Windows.Forms.Button btnCopyRates;

		/// <summary>
		/// Only Init constructs the form. The icon is applied after InitializeComponent so it
		/// overrides whatever the designer set.
		/// </summary>
		private frmSchemaLoad( Icon appIcon, string script, int sqlVersion )
		{
			_schemaScript = script;
			_sqlVersion = sqlVersion;
			InitializeComponent();
			if( appIcon != null )
			{
				this.Icon = appIcon;
			}
		}

		/// <summary>
		/// Returns None if the script resource cannot be found. Otherwise it returns the ShowDialog
		/// result: OK when the script ran, Abort when it failed, and Cancel from the Cancel button
		/// or Esc.
		/// </summary>
		public static DialogResult Init( int sqlVersion, Icon appIcon )
		{
			DialogResult rslt = DialogResult.None;
			// The resource name must match the assembly's default namespace plus the file name; if
			// nothing is embedded under that name, the stream is null.
			System.IO.Stream s = Assembly.GetExecutingAssembly().GetManifestResourceStream("ecmAPP.ECM_Schema.sql");
			string script = null;

			if( null == s )
			{
				MessageBox.Show( "Cannot locate the ECM schema script!", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error );
			}
			else
			{
				// Disposing the reader also closes the underlying resource stream.
				using( System.IO.StreamReader reader = new System.IO.StreamReader( s ) )
					script = reader.ReadToEnd();
			}
			if( null != script )
			{
				using( frmSchemaLoad sl = new frmSchemaLoad( appIcon, script, sqlVersion ) )
					rslt = sl.ShowDialog();
			}

			return rslt;
		}

		private void frmSchemaLoad_Load( object sender, System.EventArgs e )
		{
			PrepareDataGrid();
		}

		private void PrepareDataGrid()
		{
			dataGridCommissionTypes.DataSource = PrepareDataTable();
			DataGridViewCellStyle dcsDataGrid = new DataGridViewCellStyle();
			dcsDataGrid.BackColor = Color.Beige;
			dcsDataGrid.ForeColor = Color.Brown;
			dcsDataGrid.Font = new Font( "Verdana", 8 );
			dataGridCommissionTypes.DefaultCellStyle = dcsDataGrid;
			DataGridViewCellStyle dcsHeader = dataGridCommissionTypes.ColumnHeadersDefaultCellStyle;
			dcsHeader.Font = new Font( "Verdana", 10, FontStyle.Bold );
			dcsHeader.Alignment = DataGridViewContentAlignment.MiddleCenter;

			dataGridCommissionTypes.Columns[0].DisplayIndex = 0;
			dataGridCommissionTypes.Columns[0].Width = 160;
			dataGridCommissionTypes.Columns[0].HeaderText = "Commission Type";
			dataGridCommissionTypes.Columns[0].ReadOnly = true;
			dataGridCommissionTypes.Columns[1].DisplayIndex = 1;
			dataGridCommissionTypes.Columns[1].Width = 130;
			dataGridCommissionTypes.Columns[1].HeaderText = "Default Rate";
			dataGridCommissionTypes.Columns[1].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
			dataGridCommissionTypes.Columns[1].DefaultCellStyle.BackColor = Color.White;
			// The ID column is hidden but must stay bound, because ExecuteSchemaScript reads it to
			// build each row's token.
			dataGridCommissionTypes.Columns[2].Visible = false;

			dataGridCommissionTypes.AllowUserToAddRows = false;
			dataGridCommissionTypes.RowHeadersVisible = false;
			dataGridCommissionTypes.EditMode = DataGridViewEditMode.EditOnEnter;
			dataGridCommissionTypes.MultiSelect = false;
			// This overrides the designer's CellSelect setting with full-row selection.
			dataGridCommissionTypes.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
		}

		/// <summary>
		/// Prepare the commission types data source
		/// </summary>
		/// <returns>A DataTable filled with commission types and rates</returns>
		private DataTable PrepareDataTable()
		{
			DataTable dt = new DataTable("Commission Types");
			DataRow row = null;
			dt.Columns.Add( new DataColumn( "CommissionType", typeof(string) ) );
			dt.Columns.Add( new DataColumn( "DefaultRate", typeof(double) ) );
			dt.Columns.Add( new DataColumn( "ID", typeof(int) ) );

			ecmContext.CommissionType value;
			// Enum.GetNames returns names in ascending value order, so the break below leaves out
			// FirstNonSource and every member after it.
			foreach( string s in Enum.GetNames( typeof(ecmContext.CommissionType) ) )
			{
				value = (ecmContext.CommissionType)Enum.Parse( typeof(ecmContext.CommissionType), s );

				if( ecmContext.CommissionType.FirstNonSource == value )
					break;

				// we don't want to create standard commission for credit memos.
				if( ecmContext.CommissionType.StandardCreditMemo == value )
					continue;

				row = dt.NewRow();
				row.BeginEdit();
				row[0] = value.ToString();
				// The decimal literal is converted to the double column type, so each type starts
				// at a rate of 1.0.
				row[1] = 1.0m;
				// The hidden ID column carries the enum's numeric value, which ExecuteSchemaScript
				// uses to build the @Type<id>Rate token.
				row[2] = ( (int)value ).ToString( "D" );
				row.EndEdit();

				dt.Rows.Add( row );
			}

			return dt;
		}

		/// <summary>
		/// Fires when typed cell text cannot be converted to the double column. Setting
		/// ThrowException to false replaces the grid's default error handling with this message
		/// box.
		/// </summary>
		private void dataGridCommissionTypes_DataError( object sender, DataGridViewDataErrorEventArgs e )
		{
			MessageBox.Show( e.Exception.Message + Environment.NewLine + "Please enter numeric value between 0.0 and 1.0 inclusive",
				Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error );
			e.ThrowException = false;
		}

		/// <summary>
		/// Collects every problem into one message instead of stopping at the first one, and
		/// returns true only when nothing was found. Grid rows are checked first, then the ten
		/// category text boxes in order.
		/// </summary>
		private bool UserDataValidated()
		{
			double rate = 0;
			StringBuilder sb = new StringBuilder();
			DataTable dt = (System.Data.DataTable)dataGridCommissionTypes.DataSource;
			int count = dt.Rows.Count;
			for( int i = 0; i < count; i++ )
			{
				// A cleared cell holds DBNull, whose ToString is the empty string, so it is caught
				// here as "no rate".
				string sRate = dt.Rows[i][1].ToString();
				string type = dt.Rows[i][0].ToString();
				if( sRate == "" )
				{
					sb.Append( Environment.NewLine + "\tType [" + type + "] has no rate!" );
					continue;
				}
				try
				{
					// Parse uses the current culture. For example, "1.5" parses but fails the 0–1
					// range check, while "abc" throws and lands in the catch.
					rate = Double.Parse( sRate );
					if( 0 > rate || 1 < rate )
					{
						sb.Append( Environment.NewLine + "\tType [" + type + "] default rate must be between 0.0 and 1.0 inclusive." );
					}
				}
				catch
				{
					sb.Append( Environment.NewLine + "\tType[" + type + "] default rate is not a valid number!" );
				}
			}

			// Each text box goes through the same parse-then-range check; the matching label's
			// text names the category in the message. An empty box makes Parse throw and is
			// reported as not a number.
			try
			{
				rate = Double.Parse( textDefaultCat1.Text );
				if( 0 > rate || 1 < rate )
				{
					sb.Append( Environment.NewLine + "\tSales person " + this.labelCat1.Text + " default rate must be between 0.0 and 1.0 inclusive." );
				}
			}
			catch
			{
				sb.Append( Environment.NewLine + "\tSales person " + this.labelCat1.Text + " default rate is not a valid number." );
			}

			try
			{
				rate = Double.Parse( textDefaultCat2.Text );
				if( 0 > rate || 1 < rate )
				{
					sb.Append( Environment.NewLine + "\tSales person " + this.labelCat2.Text + " default rate must be between 0.0 and 1.0 inclusive." );
				}
			}
			catch
			{
				sb.Append( Environment.NewLine + "\tSales person " + this.labelCat2.Text + " default rate is not a value number." );
			}

			try
			{
				rate = Double.Parse( textDefaultCat3.Text );
				if( 0 > rate || 1 < rate )
				{
					sb.Append( Environment.NewLine + "\tSales person " + this.labelCat3.Text + " default rate must be between 0.0 and 1.0 inclusive." );
				}
			}
			catch
			{
				sb.Append( Environment.NewLine + "\tSales person " + this.labelCat3.Text + " default rate is not a value number." );
			}

			try
			{
				rate = Double.Parse( textDefaultCat4.Text );
				if( 0 > rate || 1 < rate )
				{
					sb.Append( Environment.NewLine + "\tSales person " + this.labelCat4.Text + " default rate must be between 0.0 and 1.0 inclusive." );
				}
			}
			catch
			{
				sb.Append( Environment.NewLine + "\tSales person " + this.labelCat4.Text + " default rate is not a value number." );
			}

			try
			{
				rate = Double.Parse( textDefaultCat5.Text );
				if( 0 > rate || 1 < rate )
				{
					sb.Append( Environment.NewLine + "\tSales person " + this.labelCat5.Text + " default rate must be between 0.0 and 1.0 inclusive." );
				}
			}
			catch
			{
				sb.Append( Environment.NewLine + "\tSales person " + this.labelCat5.Text + " default rate is not a value number." );
			}

			try
			{
				rate = Double.Parse( textDefaultCat6.Text );
				if( 0 > rate || 1 < rate )
				{
					sb.Append( Environment.NewLine + "\tSales person " + this.labelCat6.Text + " default rate must be between 0.0 and 1.0 inclusive." );
				}
			}
			catch
			{
				sb.Append( Environment.NewLine + "\tSales person " + this.labelCat6.Text + " default rate is not a value number." );
			}

			try
			{
				rate = Double.Parse( textDefaultCat7.Text );
				if( 0 > rate || 1 < rate )
				{
					sb.Append( Environment.NewLine + "\tSales person " + this.labelCat7.Text + " default rate must be between 0.0 and 1.0 inclusive." );
				}
			}
			catch
			{
				sb.Append( Environment.NewLine + "\tSales person OTH " + this.labelCat7.Text + " rate is not a value number." );
			}

			try
			{
				rate = Double.Parse( textDefaultCat8.Text );
				if( 0 > rate || 1 < rate )
				{
					sb.Append( Environment.NewLine + "\tSales person " + this.labelCat8.Text + " default rate must be between 0.0 and 1.0 inclusive." );
				}
			}
			catch
			{
				sb.Append( Environment.NewLine + "\tSales person " + this.labelCat8.Text + " default rate is not a value number." );
			}

			try
			{
				rate = Double.Parse( textDefaultCat9.Text );
				if( 0 > rate || 1 < rate )
				{
					sb.Append( Environment.NewLine + "\tSales person " + this.labelCat9.Text + " default rate must be between 0.0 and 1.0 inclusive." );
				}
			}
			catch
			{
				sb.Append( Environment.NewLine + "\tSales person " + this.labelCat9.Text + " default rate is not a value number." );
			}

			try
			{
				rate = Double.Parse( textDefaultCat10.Text );
				if( 0 > rate || 1 < rate )
				{
					sb.Append( Environment.NewLine + "\tSales person " + this.labelCat10.Text + " default rate must be between 0.0 and 1.0 inclusive." );
				}
			}
			catch
			{
				sb.Append( Environment.NewLine + "\tSales person " + this.labelCat10.Text + " default rate is not a value number." );
			}

			// All collected errors appear in a single message box, and the dialog stays open for
			// correction.
			if( sb.Length > 0 )
			{
				MessageBox.Show( "Some errors exist:" + sb.ToString(),
					Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error );

			}

			return sb.Length == 0;
		}

		/// <summary>
		/// Re-emits the number in invariant culture so the SQL always gets a dot decimal. For
		/// example, "0,25" under a comma-decimal culture parses to 0.25 and becomes "0.25". Text
		/// that does not parse becomes "0".
		/// </summary>
		private static string SqlRate( string text )
		{
			double rate;
			if( Double.TryParse( text, out rate ) )
			{
				return rate.ToString( CultureInfo.InvariantCulture );
			}
			return "0";
		}

		private bool ExecuteSchemaScript()
		{
			bool ok = false;
			string script = _schemaScript;
			string msgs = null;

			// Set the defaults rates of the commission types
			DataTable dt = (System.Data.DataTable)dataGridCommissionTypes.DataSource;
			int count = dt.Rows.Count;
			for( int i = 0; i < count; i++ )
			{
				// Validation has already rejected empty rates, so this unboxing cast sees a
				// double. For example, a row with ID 3 and rate 0.5 turns every "@Type3Rate" into
				// "0.5". "@Type1Rate" cannot match inside "@Type10Rate" because "Rate" must follow
				// the digits.
				double rate = (double)dt.Rows[i][1];
				int id = (int)dt.Rows[i][2];
				script = script.Replace( "@Type" + id.ToString() + "Rate", rate.ToString( CultureInfo.InvariantCulture ) );
			}
			// Assign 100% to FirstNonSource
			script = script.Replace( "@Type20Rate", "1.0" );

			//set the defaults for the category rates
			script = script
			.Replace( "@Rate10", SqlRate( textDefaultCat10.Text ) )
			.Replace( "@Rate9", SqlRate( textDefaultCat9.Text ) )
			.Replace( "@Rate8", SqlRate( textDefaultCat8.Text ) )
			.Replace( "@Rate7", SqlRate( textDefaultCat7.Text ) )
			.Replace( "@Rate6", SqlRate( textDefaultCat6.Text ) )
			.Replace( "@Rate5", SqlRate( textDefaultCat5.Text ) )
			.Replace( "@Rate4", SqlRate( textDefaultCat4.Text ) )
			.Replace( "@Rate3", SqlRate( textDefaultCat3.Text ) )
			.Replace( "@Rate2", SqlRate( textDefaultCat2.Text ) )
			.Replace( "@Rate1", SqlRate( textDefaultCat1.Text ) );

			// Replace system object queries based on SQL version.
			if( 9 > _sqlVersion )
			{
				// Plain string replacement changes every occurrence in the script, including any
				// text that merely contains "object_id".
				script = script
				.Replace( "sys.objects", "sysobjects" )
				.Replace( "object_id", "id" )
				.Replace( "sys.columns", "syscolumns" );
			}

			// When the trace folder exists, the fully substituted script is written out before it
			// runs, overwriting the previous file.
			if( System.IO.Directory.Exists( @"C:\ECM_Trace" ) )
			{
				System.IO.StreamWriter sw = new System.IO.StreamWriter( @"C:\ECM_Trace\ECM_SchemaLoad.sql" );
				sw.Write( script );
				sw.Close();
			}

			try
			{
				// Both a false return (with the collected messages) and an exception produce an
				// error box, and in both cases the method returns false.
				if( Connection.RunScriptFromString( script, ref msgs ) )
				{
					ok = true;
				}
				else
				{
					MessageBox.Show( "Errors loading ECM schema: " + msgs, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error );
				}
			}
			catch( Exception ex )
			{
				MessageBox.Show( "Failed to load ECM schema: " + ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error );
			}

			return ok;
		}

		private void btnCopyRates_Click( object sender, System.EventArgs e )
		{
			// The hardware text is copied unchanged to the other nine boxes; it is checked only
			// when OK is pressed.
			if( 0 < textDefaultCat1.Text.Length )
			{
				string rate = textDefaultCat1.Text;
				textDefaultCat2.Text = rate;
				textDefaultCat3.Text = rate;
				textDefaultCat4.Text = rate;
				textDefaultCat5.Text = rate;
				textDefaultCat6.Text = rate;
				textDefaultCat7.Text = rate;
				textDefaultCat8.Text = rate;
				textDefaultCat9.Text = rate;
				textDefaultCat10.Text = rate;
			}
		}

		private void btnOK_Click( object sender, System.EventArgs e )
		{
			// If validation fails, the method returns early, leaving the form open and every input
			// editable.
			if( !UserDataValidated() )
			{
				return;
			}
			else
			{
				this.Cursor = Cursors.WaitCursor;
				try
				{
					// The inputs are disabled so nothing can be edited while the script runs. They
					// are never re-enabled, because every path from here closes the form.
					dataGridCommissionTypes.Enabled = false;
					textDefaultCat1.Enabled = false;
					textDefaultCat2.Enabled = false;
					textDefaultCat3.Enabled = false;
					textDefaultCat4.Enabled = false;
					textDefaultCat5.Enabled = false;
					textDefaultCat6.Enabled = false;
					textDefaultCat7.Enabled = false;
					textDefaultCat8.Enabled = false;
					textDefaultCat9.Enabled = false;
					textDefaultCat10.Enabled = false;

					if( this.ExecuteSchemaScript() )
					{
						this.DialogResult = DialogResult.OK;
					}
					else
						this.DialogResult = DialogResult.Abort;
				}
				catch( Exception exc )
				{
					MessageBox.Show( "Unexpected exception: " + exc.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error );
					this.DialogResult = DialogResult.Abort;
				}
				finally
				{
					this.Cursor = Cursors.Default;
				}
				this.Close();
			}
		}

		private void btnCancel_Click( object sender, System.EventArgs e )
		{
			// The designer also assigns Cancel to this button's DialogResult and makes it the
			// form's CancelButton, so Esc reaches the same result.
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}

		private void frmSchemaLoad_KeyUp( object sender, KeyEventArgs e )
		{
			// Because KeyPreview is set in the designer, the form sees key-up events before its
			// child controls and hands them to the help system with this form's context id.
			HelpSystem.CaptureAppKeys( sender, e, HelpSystem.ContextIDs.frmSchemaLoad );
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Designer layout: every category text box starts at "0.0", btnOK is the AcceptButton and
		/// btnCancel the CancelButton, and the grid's DataError event is wired to the handler
		/// above.
		/// </summary>
		private void InitializeComponent()
		{
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.dataGridCommissionTypes = new System.Windows.Forms.DataGridView();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.textDefaultCat10 = new System.Windows.Forms.TextBox();
			this.labelCat10 = new System.Windows.Forms.Label();
			this.textDefaultCat9 = new System.Windows.Forms.TextBox();
			this.labelCat9 = new System.Windows.Forms.Label();
			this.textDefaultCat8 = new System.Windows.Forms.TextBox();
			this.labelCat8 = new System.Windows.Forms.Label();
			this.textDefaultCat7 = new System.Windows.Forms.TextBox();
			this.labelCat7 = new System.Windows.Forms.Label();
			this.textDefaultCat6 = new System.Windows.Forms.TextBox();
			this.labelCat6 = new System.Windows.Forms.Label();
			this.textDefaultCat5 = new System.Windows.Forms.TextBox();
			this.labelCat5 = new System.Windows.Forms.Label();
			this.textDefaultCat4 = new System.Windows.Forms.TextBox();
			this.labelCat4 = new System.Windows.Forms.Label();
			this.textDefaultCat3 = new System.Windows.Forms.TextBox();
			this.labelCat3 = new System.Windows.Forms.Label();
			this.textDefaultCat2 = new System.Windows.Forms.TextBox();
			this.labelCat2 = new System.Windows.Forms.Label();
			this.textDefaultCat1 = new System.Windows.Forms.TextBox();
			this.labelCat1 = new System.Windows.Forms.Label();
			this.btnCopyRates = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.dataGridCommissionTypes)).BeginInit();
			this.SuspendLayout();
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point( 355, 470 );
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size( 75, 23 );
			this.btnOK.TabIndex = 24;
			this.btnOK.Text = "OK";
			this.btnOK.UseVisualStyleBackColor = true;
			this.btnOK.Click += new System.EventHandler( this.btnOK_Click );
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point( 491, 470 );
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size( 75, 23 );
			this.btnCancel.TabIndex = 25;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new System.EventHandler( this.btnCancel_Click );
			// 
			// dataGridCommissionTypes
			// 
			this.dataGridCommissionTypes.AllowUserToAddRows = false;
			this.dataGridCommissionTypes.AllowUserToDeleteRows = false;
			this.dataGridCommissionTypes.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dataGridCommissionTypes.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
			this.dataGridCommissionTypes.Location = new System.Drawing.Point( 12, 30 );
			this.dataGridCommissionTypes.MultiSelect = false;
			this.dataGridCommissionTypes.Name = "dataGridCommissionTypes";
			this.dataGridCommissionTypes.ScrollBars = System.Windows.Forms.ScrollBars.None;
			this.dataGridCommissionTypes.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
			this.dataGridCommissionTypes.Size = new System.Drawing.Size( 290, 463 );
			this.dataGridCommissionTypes.TabIndex = 1;
			this.dataGridCommissionTypes.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler( this.dataGridCommissionTypes_DataError );
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font( "Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( (byte)( 0 ) ) );
			this.label1.Location = new System.Drawing.Point( 12, 0 );
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size( 290, 28 );
			this.label1.TabIndex = 0;
			this.label1.Text = "Default Commission Type Rates:";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label2
			// 
			this.label2.Font = new System.Drawing.Font( "Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( (byte)( 0 ) ) );
			this.label2.Location = new System.Drawing.Point( 352, 0 );
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size( 207, 28 );
			this.label2.TabIndex = 2;
			this.label2.Text = "Sales Person Rates by Category:";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// textDefaultCat10
			// 
			this.textDefaultCat10.Location = new System.Drawing.Point( 466, 274 );
			this.textDefaultCat10.Name = "textDefaultCat10";
			this.textDefaultCat10.Size = new System.Drawing.Size( 100, 20 );
			this.textDefaultCat10.TabIndex = 22;
			this.textDefaultCat10.Text = "0.0";
			this.textDefaultCat10.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// labelCat10
			// 
			this.labelCat10.AutoSize = true;
			this.labelCat10.Location = new System.Drawing.Point( 352, 277 );
			this.labelCat10.Name = "labelCat10";
			this.labelCat10.Size = new System.Drawing.Size( 77, 13 );
			this.labelCat10.TabIndex = 21;
			this.labelCat10.Text = "OTH4: Other 4";
			// 
			// textDefaultCat9
			// 
			this.textDefaultCat9.Location = new System.Drawing.Point( 466, 248 );
			this.textDefaultCat9.Name = "textDefaultCat9";
			this.textDefaultCat9.Size = new System.Drawing.Size( 100, 20 );
			this.textDefaultCat9.TabIndex = 20;
			this.textDefaultCat9.Text = "0.0";
			this.textDefaultCat9.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// labelCat9
			// 
			this.labelCat9.AutoSize = true;
			this.labelCat9.Location = new System.Drawing.Point( 352, 251 );
			this.labelCat9.Name = "labelCat9";
			this.labelCat9.Size = new System.Drawing.Size( 77, 13 );
			this.labelCat9.TabIndex = 19;
			this.labelCat9.Text = "OTH3: Other 3";
			// 
			// textDefaultCat8
			// 
			this.textDefaultCat8.Location = new System.Drawing.Point( 466, 222 );
			this.textDefaultCat8.Name = "textDefaultCat8";
			this.textDefaultCat8.Size = new System.Drawing.Size( 100, 20 );
			this.textDefaultCat8.TabIndex = 18;
			this.textDefaultCat8.Text = "0.0";
			this.textDefaultCat8.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// labelCat8
			// 
			this.labelCat8.AutoSize = true;
			this.labelCat8.Location = new System.Drawing.Point( 352, 225 );
			this.labelCat8.Name = "labelCat8";
			this.labelCat8.Size = new System.Drawing.Size( 77, 13 );
			this.labelCat8.TabIndex = 17;
			this.labelCat8.Text = "OTH2: Other 2";
			// 
			// textDefaultCat7
			// 
			this.textDefaultCat7.Location = new System.Drawing.Point( 466, 196 );
			this.textDefaultCat7.Name = "textDefaultCat7";
			this.textDefaultCat7.Size = new System.Drawing.Size( 100, 20 );
			this.textDefaultCat7.TabIndex = 16;
			this.textDefaultCat7.Text = "0.0";
			this.textDefaultCat7.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// labelCat7
			// 
			this.labelCat7.AutoSize = true;
			this.labelCat7.Location = new System.Drawing.Point( 352, 199 );
			this.labelCat7.Name = "labelCat7";
			this.labelCat7.Size = new System.Drawing.Size( 62, 13 );
			this.labelCat7.TabIndex = 15;
			this.labelCat7.Text = "OTH: Other";
			// 
			// textDefaultCat6
			// 
			this.textDefaultCat6.Location = new System.Drawing.Point( 466, 170 );
			this.textDefaultCat6.Name = "textDefaultCat6";
			this.textDefaultCat6.Size = new System.Drawing.Size( 100, 20 );
			this.textDefaultCat6.TabIndex = 14;
			this.textDefaultCat6.Text = "0.0";
			this.textDefaultCat6.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// labelCat6
			// 
			this.labelCat6.AutoSize = true;
			this.labelCat6.Location = new System.Drawing.Point( 352, 173 );
			this.labelCat6.Name = "labelCat6";
			this.labelCat6.Size = new System.Drawing.Size( 92, 13 );
			this.labelCat6.TabIndex = 13;
			this.labelCat6.Text = "CONS: Consulting";
			// 
			// textDefaultCat5
			// 
			this.textDefaultCat5.Location = new System.Drawing.Point( 466, 144 );
			this.textDefaultCat5.Name = "textDefaultCat5";
			this.textDefaultCat5.Size = new System.Drawing.Size( 100, 20 );
			this.textDefaultCat5.TabIndex = 12;
			this.textDefaultCat5.Text = "0.0";
			this.textDefaultCat5.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// labelCat5
			// 
			this.labelCat5.AutoSize = true;
			this.labelCat5.Location = new System.Drawing.Point( 352, 147 );
			this.labelCat5.Name = "labelCat5";
			this.labelCat5.Size = new System.Drawing.Size( 86, 13 );
			this.labelCat5.TabIndex = 11;
			this.labelCat5.Text = "SFTW: Software";
			// 
			// textDefaultCat4
			// 
			this.textDefaultCat4.Location = new System.Drawing.Point( 466, 118 );
			this.textDefaultCat4.Name = "textDefaultCat4";
			this.textDefaultCat4.Size = new System.Drawing.Size( 100, 20 );
			this.textDefaultCat4.TabIndex = 10;
			this.textDefaultCat4.Text = "0.0";
			this.textDefaultCat4.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// labelCat4
			// 
			this.labelCat4.AutoSize = true;
			this.labelCat4.Location = new System.Drawing.Point( 352, 121 );
			this.labelCat4.Name = "labelCat4";
			this.labelCat4.Size = new System.Drawing.Size( 80, 13 );
			this.labelCat4.TabIndex = 9;
			this.labelCat4.Text = "CTR: Contracts";
			// 
			// textDefaultCat3
			// 
			this.textDefaultCat3.Location = new System.Drawing.Point( 466, 92 );
			this.textDefaultCat3.Name = "textDefaultCat3";
			this.textDefaultCat3.Size = new System.Drawing.Size( 100, 20 );
			this.textDefaultCat3.TabIndex = 8;
			this.textDefaultCat3.Text = "0.0";
			this.textDefaultCat3.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// labelCat3
			// 
			this.labelCat3.AutoSize = true;
			this.labelCat3.Location = new System.Drawing.Point( 352, 95 );
			this.labelCat3.Name = "labelCat3";
			this.labelCat3.Size = new System.Drawing.Size( 70, 13 );
			this.labelCat3.TabIndex = 7;
			this.labelCat3.Text = "SVC: Service";
			// 
			// textDefaultCat2
			// 
			this.textDefaultCat2.Location = new System.Drawing.Point( 466, 66 );
			this.textDefaultCat2.Name = "textDefaultCat2";
			this.textDefaultCat2.Size = new System.Drawing.Size( 100, 20 );
			this.textDefaultCat2.TabIndex = 6;
			this.textDefaultCat2.Text = "0.0";
			this.textDefaultCat2.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// labelCat2
			// 
			this.labelCat2.AutoSize = true;
			this.labelCat2.Location = new System.Drawing.Point( 352, 69 );
			this.labelCat2.Name = "labelCat2";
			this.labelCat2.Size = new System.Drawing.Size( 75, 13 );
			this.labelCat2.TabIndex = 5;
			this.labelCat2.Text = "SUP: Supplies";
			// 
			// textDefaultCat1
			// 
			this.textDefaultCat1.Location = new System.Drawing.Point( 466, 40 );
			this.textDefaultCat1.Name = "textDefaultCat1";
			this.textDefaultCat1.Size = new System.Drawing.Size( 100, 20 );
			this.textDefaultCat1.TabIndex = 4;
			this.textDefaultCat1.Text = "0.0";
			this.textDefaultCat1.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// labelCat1
			// 
			this.labelCat1.AutoSize = true;
			this.labelCat1.Location = new System.Drawing.Point( 352, 43 );
			this.labelCat1.Name = "labelCat1";
			this.labelCat1.Size = new System.Drawing.Size( 78, 13 );
			this.labelCat1.TabIndex = 3;
			this.labelCat1.Text = "HW: Hardware";
			// 
			// btnCopyRates
			// 
			this.btnCopyRates.Location = new System.Drawing.Point( 459, 324 );
			this.btnCopyRates.Name = "btnCopyRates";
			this.btnCopyRates.Size = new System.Drawing.Size( 109, 23 );
			this.btnCopyRates.TabIndex = 23;
			this.btnCopyRates.Text = "Copy hardware rate";
			this.btnCopyRates.UseVisualStyleBackColor = true;
			this.btnCopyRates.Click += new System.EventHandler( this.btnCopyRates_Click );
			// 
			// frmSchemaLoad
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size( 594, 507 );
			this.Controls.Add( this.btnCopyRates );
			this.Controls.Add( this.textDefaultCat10 );
			this.Controls.Add( this.labelCat10 );
			this.Controls.Add( this.textDefaultCat9 );
			this.Controls.Add( this.labelCat9 );
			this.Controls.Add( this.textDefaultCat8 );
			this.Controls.Add( this.labelCat8 );
			this.Controls.Add( this.textDefaultCat7 );
			this.Controls.Add( this.labelCat7 );
			this.Controls.Add( this.textDefaultCat6 );
			this.Controls.Add( this.labelCat6 );
			this.Controls.Add( this.textDefaultCat5 );
			this.Controls.Add( this.labelCat5 );
			this.Controls.Add( this.textDefaultCat4 );
			this.Controls.Add( this.labelCat4 );
			this.Controls.Add( this.textDefaultCat3 );
			this.Controls.Add( this.labelCat3 );
			this.Controls.Add( this.textDefaultCat2 );
			this.Controls.Add( this.labelCat2 );
			this.Controls.Add( this.textDefaultCat1 );
			this.Controls.Add( this.labelCat1 );
			this.Controls.Add( this.label2 );
			this.Controls.Add( this.label1 );
			this.Controls.Add( this.dataGridCommissionTypes );
			this.Controls.Add( this.btnCancel );
			this.Controls.Add( this.btnOK );
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmSchemaLoad";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "e-automate Commission Module Schema Defaults";
			this.Load += new System.EventHandler( this.frmSchemaLoad_Load );
			this.KeyUp += new System.Windows.Forms.KeyEventHandler( this.frmSchemaLoad_KeyUp );
			( (System.ComponentModel.ISupportInitialize)( this.dataGridCommissionTypes ) ).EndInit();
			this.ResumeLayout( false );
			this.PerformLayout();

		}
		#endregion
	}
}
