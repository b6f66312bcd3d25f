/*
 * Code-behind for the configuration form: it edits commission categories, invoice modes, category
 * mappings and the rate-table selections, and it imports saved settings from a file. Each of these
 * goes through ecmContext, and each list is reloaded from ecmContext after every change. The
 * handlers share one flag, _inSetupMode. It is set while code fills lists or moves selections, so
 * that the change handlers ignore events that the user did not cause. Periods are stored as one
 * number, year * 100 + period, so 2023 with period 7 becomes 202307. Each tab fills its controls
 * on first entry only and then marks its TabPage.Tag so the next entry skips that work.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace ecmAPP
{
	public partial class frmConfiguration : System.Windows.Forms.Form
	{
		#region Category Assignments
		/// <summary>
		/// Saves the new long and short names for the category selected in listCategories. The
		/// item's Tag holds the category id. Both names must contain something other than spaces.
		/// The database is called only when one of the names differs from the current item text;
		/// either way the list is reloaded from ecmContext.
		/// </summary>
		private void btnUpdateCategory_Click(object sender, System.EventArgs e)
		{
			// With nothing selected the click does nothing.
			if (listCategories.SelectedItems.Count > 0)
			{
				ListViewItem i = listCategories.SelectedItems[0];
				int id = (int)i.Tag;
				string oldLong = i.Text;
				string oldShort = i.SubItems[1].Text;
				if (textLongName.Text.Trim().Length == 0)
				{
					MessageBox.Show("You must specify a long name (1-32 characters); cannot be only spaces!",Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Stop);
					return;
				}
				if (textShortName.Text.Trim().Length==0)
				{
					MessageBox.Show("You must specify a short name (1-4 characters); cannot be only spaces!",Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Stop);
					return;
				}
				// The comparison uses the untrimmed text, so adding only leading or trailing
				// spaces still counts as a change and is saved.
				if (oldLong != textLongName.Text || oldShort != textShortName.Text)
				{
					try
					{
						ecmContext.UpdateCommissionCategory(id,textLongName.Text,textShortName.Text);
						RefreshCommissionCategories();
					}
					catch (Exception x)
					{
						MessageBox.Show(x.Message,Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Stop);
					}
				}
				else
				{
					// Nothing changed, so the list is simply reloaded from ecmContext.
					RefreshCommissionCategories();
				}
			}
		}
		#endregion

		#region Commission Reps tab coding

        private void btnCommissionReps_Click(object sender, System.EventArgs e)
        {
            // Opens the commission reps dialog and passes it the last commission period that was
            // processed.
            frmCommissionReps.init(Icon, ecmContext.LastCommissionPeriodProcessed());
        }
        #endregion

		#region General coding

        private void btnExportConfiguration_Click(object sender, System.EventArgs e)
        {
            frmExportSettings.Init(Icon);
        }

        /// <summary>
        /// Lets the user choose a .ecm settings file and imports it through ecmContext. It then
        /// reloads the cached configuration and rebuilds the form state that depends on it.
        /// </summary>
        private void btnImportConfiguration_Click(object sender, System.EventArgs e)
        {
            OpenFileDialog ofDialog = new OpenFileDialog();
            ofDialog.AddExtension = true;
            ofDialog.CheckFileExists = true;
            ofDialog.DefaultExt = "ecm";
            ofDialog.FileName = "";
            ofDialog.Filter = "Settings file (*.ecm)|*.ecm|All files (*.*)|*.*";
            ofDialog.InitialDirectory = ".";
            ofDialog.Title = "Specify the saved configuration settings file...";
            if (ofDialog.ShowDialog() == DialogResult.OK)
            {

                // The wait cursor is put back in the finally block, so an import that throws still
                // restores the normal cursor.
                this.Cursor = Cursors.WaitCursor;
                try
                {
                    int savedPeriodType = (int)ecmConfiguration.Instance.CommissionPeriodType;
                    int savedCurrentPeriod = 0;
                    string strProblem = null;
                    // strProblem is filled by reference. If it comes back non-empty, it is added
                    // to the success message after a blank line rather than being treated as a
                    // failure.
                    ecmContext.ImportConfigurationSettings(ofDialog.FileName, ref strProblem);

                    MessageBox.Show("Configuration settings imported from [" + ofDialog.FileName + "]."
                        + (strProblem == null || strProblem.Length == 0 ? "" :
                            Environment.NewLine + Environment.NewLine + strProblem),
                        Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    // The singleton configuration is refreshed before the current period is worked
                    // out, so both use the imported settings.
                    ecmConfiguration.Instance.Refresh();
                    savedCurrentPeriod = ecmContext.CommissionPeriodForDate(DateTime.Now);

                    // Rebuilds the period drop-downs around the current period. It then resets the
                    // tab states and runs the General tab's enter handler again, so every tab
                    // shows the imported values.
                    PrepareFrequencyDropDowns(savedCurrentPeriod);
                    ResetTabStates(true);
                    General_Enter(sender, e);
                }
                catch (Exception x)
                {
                    MessageBox.Show("Failed to load configuration settings: " + x.Message,
                        Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                }
                finally
                {
                    this.Cursor = Cursors.Default;
                }
                return;
            }
        }
        #endregion

        #region Basic tab coding
        #region Invoice Eligiibility
        private void btnEditEligibilities_Click(object sender, System.EventArgs e)
		{
			frmInvoiceEligibility.Init(Icon);
		}
		#endregion

		#region Sales Groups
		/// <summary>
		/// After the sales groups dialog closes, the group list is reloaded only if the Invoice
		/// Modes tab has already been set up, which is the case when its Tag is non-null. An
		/// unvisited tab fills its lists when it is first entered.
		/// </summary>
		private void btnSalesGroups_Click(object sender, System.EventArgs e)
		{
			frmSalesGroups.Init(Icon);
			if (InvoiceModes.Tag!=null)
			{
				ecmContext.PopulateSalesGroups(listIMGroups);
			}
		}
		#endregion

		#region Invoice Modes
		/// <summary>
		/// Sets up the Invoice Modes tab on first entry. It fills the commission type list with
		/// source and award types, fills the sales group list and the mode drop-down, and sets the
		/// year to the current year. The edit controls stay hidden until both a type and a group
		/// are chosen.
		/// </summary>
		private void InvoiceModes_Enter(object sender, System.EventArgs e)
		{
			TabPage p = tabConfigurationBasic.TabPages["InvoiceModes"];
			if (p.Tag==null)
			{
				_inSetupMode = true;
				try
				{
					ecmContext.PopulateCommissionTypeList(listIMCommissionType,ecmContext.CommissionTypeSelection.SourceAndAwards);
					// Setting the width to -2 makes the list view size the column to fit its
					// header.
					listIMCommissionType.Columns[0].Width = -2;
					ecmContext.PopulateSalesGroups(listIMGroups);
					listIMGroups.Columns[0].Width = -2;
					listIMDetails.Columns[0].Width = -2;
					nudIMYear.Value = _currentYear;
					ecmContext.PopulateCommissionModeDropDown(comboIMMode,0);
					labelIMPeriod.Visible = false;
					nudIMYear.Visible = false;
					comboIMPeriod.Visible = false;
					labelIMMode.Visible = false;
					comboIMMode.Visible = false;
					btnIMDelete.Visible = false;
					btnIMAdd.Visible = false;
					btnIMUpdate.Visible= false;
				}
				finally
				{
					_inSetupMode = false;
				}
				// Tag is set only after setup has finished, so later entries skip the reload.
				p.Tag = true;
			}
		}

        /// <summary>
        /// Runs when either the commission type or the group selection changes. When both have a
        /// selection, it loads that pair's invoice mode rows into listIMDetails and shows the edit
        /// controls; otherwise it clears the rows and hides the controls. The buttons always start
        /// disabled and are turned on later by a row selection or by editing a field.
        /// </summary>
        private void listIM_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            _inSetupMode = true;
            if (listIMCommissionType.SelectedIndices.Count > 0 && listIMGroups.SelectedIndices.Count > 0)
            {
                ecmContext.PopulateInvoiceModes(listIMDetails, (int)listIMCommissionType.SelectedItems[0].Tag, (int)listIMGroups.SelectedItems[0].Tag);
                labelIMPeriod.Visible = true;
                nudIMYear.Visible = true;
                comboIMPeriod.Visible = true;
                labelIMMode.Visible = true;
                comboIMMode.Visible = true;
                btnIMDelete.Visible = true;
                btnIMAdd.Visible = true;
                btnIMUpdate.Visible = true;
            }
            else
            {
                listIMDetails.Items.Clear();
                labelIMPeriod.Visible = false;
                nudIMYear.Visible = false;
                comboIMPeriod.Visible = false;
                labelIMMode.Visible = false;
                comboIMMode.Visible = false;
                btnIMDelete.Visible = false;
                btnIMAdd.Visible = false;
                btnIMUpdate.Visible = false;
            }
            btnIMDelete.Enabled = false;
            btnIMAdd.Enabled = false;
            btnIMUpdate.Enabled = false;
            _inSetupMode = false;
        }

        /// <summary>
        /// Copies the selected invoice mode row into the edit fields. Only Delete is enabled,
        /// because the fields now match the saved row.
        /// </summary>
        private void listIMDetails_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (_inSetupMode==false)
			{
				_inSetupMode = true;
				if (listIMDetails.SelectedIndices.Count>0)
				{
					// The first column holds the encoded period, so "202307" gives year 202307 /
					// 100 = 2023 and period 202307 - 202300 = 7.
					int savedPeriod = Int32.Parse(listIMDetails.SelectedItems[0].Text);
					int year = savedPeriod / 100;
					int period = savedPeriod - (year * 100);
					// The mode id is kept in the Tag of the second column; its Text holds only the
					// display name.
					int savedMode = (int)listIMDetails.SelectedItems[0].SubItems[1].Tag;
					nudIMYear.Value = year;
					Program.SelectDropDownItem(period,comboIMPeriod);
					Program.SelectDropDownItem(savedMode,comboIMMode);
					btnIMDelete.Enabled = true;
					btnIMAdd.Enabled = false;
					btnIMUpdate.Enabled = false;
				}
				else
				{
					btnIMDelete.Enabled = false;
					btnIMAdd.Enabled = false;
					btnIMUpdate.Enabled = false;
				}
				_inSetupMode = false;
			}
		}

		/// <summary>
		/// Works out which invoice mode buttons apply after the year, period or mode is edited. Add
		/// is allowed when no row is selected or when the edited period differs from the selected
		/// row's period. Update is allowed only when the period is the same, which leaves only the
		/// mode to change.
		/// </summary>
		private void dataIMChanged(object sender, System.EventArgs e)
		{
			if (_inSetupMode==false)
			{
				bool canAdd = false;
				int savedPeriodID = 0;
				int year = (int)nudIMYear.Value;
				int period = comboIMPeriod.SelectedIndex >= 0 ? ((ecmReference)comboIMPeriod.SelectedItem).ID : 0;
				// Example: year 2023 with period id 8 gives 202308. If the selected row holds
				// 202307, canAdd is true, so Add is enabled and Update is disabled.
				int thisPeriodID = (year * 100) + period;
				if (listIMDetails.SelectedIndices.Count > 0)
				{
					savedPeriodID = Int32.Parse(listIMDetails.SelectedItems[0].Text);
				}
				canAdd = (listIMDetails.SelectedIndices.Count == 0) || (savedPeriodID != thisPeriodID);				
				btnIMDelete.Enabled = (listIMDetails.SelectedIndices.Count>0);
				btnIMAdd.Enabled = (canAdd && comboIMPeriod.SelectedIndex >= 0 && comboIMMode.SelectedIndex >= 0);
				btnIMUpdate.Enabled = (
					listIMDetails.SelectedIndices.Count>0
					&& comboIMPeriod.SelectedIndex >= 0 
					&& comboIMMode.SelectedIndex >= 0 
					&& !canAdd
					);
			}
		}

		/// <summary>
		/// Deletes the selected invoice mode by the id in the row's Tag and reloads the rows for
		/// the chosen type and group. A pair that has only one row is refused, so every type and
		/// group pair keeps at least one entry.
		/// </summary>
		private void btnIMDelete_Click(object sender, System.EventArgs e)
		{
			if (listIMDetails.Items.Count==1)
			{
				MessageBox.Show("Cannot delete the last record for this commission type and sales rep group!",Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			_inSetupMode = true;
			try
			{
				ecmContext.DeleteInvoiceMode((int)listIMDetails.SelectedItems[0].Tag);
				ecmContext.PopulateInvoiceModes(listIMDetails,(int)listIMCommissionType.SelectedItems[0].Tag,(int)listIMGroups.SelectedItems[0].Tag);
				btnIMDelete.Enabled = false;
				btnIMAdd.Enabled = false;
				btnIMUpdate.Enabled = false;
			}
			catch (Exception x)
			{
				MessageBox.Show("Failed to delete entry: " + x.Message,Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Stop);
			}
			_inSetupMode = false;
		}

		/// <summary>
		/// Adds an entry for the chosen type and group with the encoded year-period and the chosen
		/// mode, then reloads the rows. The button is enabled only when both drop-downs have a
		/// selection, which this code relies on.
		/// </summary>
		private void btnIMAdd_Click(object sender, System.EventArgs e)
		{
			int comPeriod = ((int)nudIMYear.Value * 100) + ((ecmReference)comboIMPeriod.SelectedItem).ID;
			try
			{
				ecmContext.AddInvoiceMode((int)listIMCommissionType.SelectedItems[0].Tag,(int)listIMGroups.SelectedItems[0].Tag,comPeriod,((ecmReference)comboIMMode.SelectedItem).ID);
				ecmContext.PopulateInvoiceModes(listIMDetails,(int)listIMCommissionType.SelectedItems[0].Tag,(int)listIMGroups.SelectedItems[0].Tag);
				btnIMDelete.Enabled = false;
				btnIMAdd.Enabled = false;
				btnIMUpdate.Enabled = false;
			}
			catch (Exception x)
			{
				MessageBox.Show("Failed to add new entry: " + x.Message,Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Stop);
			}
		}

		/// <summary>
		/// Saves the edit fields against the selected row, in one of three ways. If nothing
		/// changed, it only reports that. If only the mode changed, it updates the row in place and
		/// refreshes its display. If the period changed, it adds a new entry for the new period,
		/// leaves the old row as it is, and reloads the list.
		/// </summary>
		private void btnIMUpdate_Click(object sender, System.EventArgs e)
		{
			if (comboIMMode.SelectedIndex < 0)
			{
				MessageBox.Show("No invoice mode selected!",Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Stop);
				return;
			}
			try
			{
				int year		= (int)nudIMYear.Value;
				int period		= ((ecmReference)comboIMPeriod.SelectedItem).ID;
				int newPeriod	= year * 100 + period;
				int newMode		= ((ecmReference)comboIMMode.SelectedItem).ID;
				int invoiceModeID = (int)listIMDetails.SelectedItems[0].Tag;
				int oldPeriod	= Int32.Parse(listIMDetails.SelectedItems[0].Text);
				int oldMode		= (int)listIMDetails.SelectedItems[0].SubItems[1].Tag;
				if (oldPeriod==newPeriod && oldMode==newMode)
				{
					MessageBox.Show("Not updated: no changes entered!",Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Stop);
				}
				else if (oldPeriod==newPeriod)
				{
					ecmContext.UpdateInvoiceMode(invoiceModeID, newPeriod, newMode);
					// The row is updated in place rather than reloaded; the display text is the
					// name of the CommissionMode enum value that matches the new id.
					listIMDetails.SelectedItems[0].SubItems[1].Text = ((ecmContext.CommissionMode)newMode).ToString();
					listIMDetails.SelectedItems[0].SubItems[1].Tag = newMode;
					btnIMDelete.Enabled = false;
					btnIMAdd.Enabled = false;
					btnIMUpdate.Enabled = false;
					listIMDetails.Focus();
				}
				else
				{
					ecmContext.AddInvoiceMode((int)listIMCommissionType.SelectedItems[0].Tag,(int)listIMGroups.SelectedItems[0].Tag,newPeriod,newMode);
					ecmContext.PopulateInvoiceModes(listIMDetails,(int)listIMCommissionType.SelectedItems[0].Tag,(int)listIMGroups.SelectedItems[0].Tag);
				}
			}
			catch (Exception x)
			{
				MessageBox.Show(x.Message,Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Stop);
			}
		}
		#endregion
		#endregion

		#region Advanced tab coding
		#region Edit Sales Groups
		/// <summary>
		/// Opens the sales groups dialog and then reloads the invoice mode group list each time,
		/// whether or not that tab has been set up.
		/// </summary>
		private void btnEditSalesGroups_Click(object sender, System.EventArgs e)
		{
			frmSalesGroups.Init(Icon);
			ecmContext.PopulateSalesGroups(listIMGroups);
		}
		#endregion

		#region Category Mappings coding
		/// <summary>
		/// Sets up the Category Mappings tab on first entry. It fills the category drop-down with
		/// nothing selected and fills the type list. It hides the qualifier, mapping and edit
		/// controls, and preselects the current year and period. An error is shown as a warning,
		/// and the tab is still marked as set up.
		/// </summary>
		private void CategoryMappings_Enter(object sender, System.EventArgs e)
		{
			TabPage p = tabConfigurationBasic.TabPages["CategoryMappings"];
			if (p.Tag==null)
			{
				_inSetupMode = true;
				try
				{
					listCMCommissionType.Columns[0].Width = -2;
					ecmContext.PopulateCommissionCategoriesDropDown(comboCMCategory,-1);
					ecmContext.PopulateCommissionTypeList(listCMCommissionType,ecmContext.CommissionTypeSelection.SourceAndAwards);
					listCMQualifier.Visible = false;
					listCMMappings.Visible = false;
					labelCMPeriod.Visible = false;
					labelCMCategory.Visible = false;
					comboCMPeriod.Visible = false;
					nudCMYear.Visible = false;
					comboCMCategory.Visible = false;
					btnCMDelete.Visible = false;
					btnCMAdd.Visible = false;
					btnCMUpdate.Visible = false;
					comboCMCategory.SelectedIndex=-1;
					nudCMYear.Value = _currentYear;
					comboCMPeriod.SelectedIndex=_currentPeriodIndex;
				}
				catch (Exception x)
				{
					MessageBox.Show(x.Message,Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
				finally
				{
					_inSetupMode = false;
				}
				p.Tag = true;
			}
		}


        /// <summary>
        /// Runs when a commission type is chosen. It asks ecmContext for the type's qualifier name
        /// and whether that qualifier has its own list of values. If it does, those values are
        /// loaded. If not, a single item named after the qualifier, with id 1, stands in for it and
        /// is selected automatically.
        /// </summary>
        private void listCMCommissionType_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (_inSetupMode == false)
            {
                int savedSelectedIndex = -1;
                if (listCMCommissionType.SelectedItems.Count > 0)
                {
                    string qualifierName;
                    bool qualifierHasDictionary;
                    int typeID = (int)listCMCommissionType.SelectedItems[0].Tag;
                    ecmContext.CommissionTypeQualifier(typeID, out qualifierName, out qualifierHasDictionary);

                    _inSetupMode = true;
                    listCMQualifier.Items.Clear();
                    listCMQualifier.Columns[0].Text = qualifierName;
                    listCMQualifier.Columns[0].Width = -2;
                    try
                    {
                        if (qualifierHasDictionary)
                        {
                            ecmContext.PopulateCommissionTypeQualifierList(listCMQualifier, typeID);
                        }
                        else
                        {
                            ListViewItem i = new ListViewItem(qualifierName);
                            i.Tag = 1;
                            listCMQualifier.Items.Add(i);
                            savedSelectedIndex = 0;
                        }
                    }
                    finally
                    {
                        _inSetupMode = false;
                    }
                    // The selection is added only after _inSetupMode is cleared, so the qualifier
                    // selection handler is not suppressed and goes on to load the mappings.
                    if (savedSelectedIndex >= 0)
                    {
                        listCMQualifier.SelectedIndices.Add(savedSelectedIndex);
                    }
                    listCMQualifier.Visible = true;
                }
                else
                {
                    listCMQualifier.Visible = false;
                    listCMMappings.Visible = false;
                    labelCMPeriod.Visible = false;
                    labelCMCategory.Visible = false;
                    comboCMPeriod.Visible = false;
                    nudCMYear.Visible = false;
                    comboCMCategory.Visible = false;
                    btnCMDelete.Visible = false;
                    btnCMAdd.Visible = false;
                    btnCMUpdate.Visible = false;
                }
            }
        }

		/// <summary>
		/// Loads the mappings for the selected type and qualifier ids. When no qualifier is
		/// selected, it hides the mapping list and edit controls and clears the category.
		/// </summary>
		private void listCMQualifier_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (_inSetupMode==false)
			{
				if (listCMQualifier.SelectedItems.Count>0)
				{
					int typeID = (int)listCMCommissionType.SelectedItems[0].Tag;
					int qualifierID = (int)listCMQualifier.SelectedItems[0].Tag;
					RefreshCMMappingList(typeID,qualifierID);
				}
				else
				{
					listCMMappings.Visible = false;
					labelCMPeriod.Visible = false;
					labelCMCategory.Visible = false;
					comboCMPeriod.Visible = false;
					nudCMYear.Visible = false;
					comboCMCategory.Visible = false;
					btnCMDelete.Visible = false;
					btnCMAdd.Visible = false;
					btnCMUpdate.Visible = false;
					comboCMCategory.SelectedIndex=-1;
				}
			}
		}

		/// <summary>
		/// Reloads the mapping list for a type and qualifier and shows the edit controls with every
		/// button disabled. It resets the period and year to the current ones. Add, Delete and
		/// Update all call it after a change, so the fields return to the current period after each
		/// save.
		/// </summary>
		private void RefreshCMMappingList(int typeID, int qualifierID)
		{
			_inSetupMode = true;
			try
			{
				ecmContext.PopulateCommissionMappings(typeID,qualifierID,listCMMappings);
				listCMMappings.Visible = true;
				labelCMPeriod.Visible = true;
				labelCMCategory.Visible = true;
				comboCMPeriod.Visible = true;
				nudCMYear.Visible = true;
				comboCMCategory.Visible = true;
				btnCMDelete.Visible = true;
				btnCMAdd.Visible = true;
				btnCMUpdate.Visible = true;
				btnCMDelete.Enabled = false;
				btnCMAdd.Enabled = false;
				btnCMUpdate.Enabled = false;
				comboCMPeriod.SelectedIndex=_currentPeriodIndex;
				nudCMYear.Value = _currentYear;
			}
			finally
			{
				_inSetupMode = false;
			}
		}
		
		/// <summary>
		/// Copies the selected mapping into the edit fields and enables only Delete. Any other
		/// selection state, including changes made while _inSetupMode is set, disables all three
		/// buttons.
		/// </summary>
		private void listMappings_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (_inSetupMode==false && listCMMappings.SelectedItems.Count>0)
			{
				_inSetupMode = true;
				try
				{
					ListViewItem thisItem	= listCMMappings.SelectedItems[0];
					string year_period_Text = thisItem.Text;
					// The row text is split at a fixed position, so "202307" gives year 2023 and
					// period 7. The period drop-down is rebuilt for that year, and then index
					// period - 1 is selected, so period 7 is the seventh entry.
					int year				= Int32.Parse(year_period_Text.Substring(0,4));
					int period				= Int32.Parse(year_period_Text.Substring(4));
					int catID				= (int)thisItem.SubItems[1].Tag;

					nudCMYear.Value = year;
					ecmContext.PopulatePeriodDropDown(comboCMPeriod,year);
					comboCMPeriod.SelectedIndex=period-1;
					nudCMYear.Value = year;
					ecmContext.PopulateCommissionCategoriesDropDown(comboCMCategory,catID);
					btnCMDelete.Enabled = true;
					btnCMAdd.Enabled = false;
					btnCMUpdate.Enabled = false;
				}
				finally
				{
					_inSetupMode = false;
				}
			}
			else
			{
				btnCMDelete.Enabled = false;
				btnCMAdd.Enabled = false;
				btnCMUpdate.Enabled = false;
			}
		}

		/// <summary>
		/// A year change rebuilds the period drop-down for the new year and keeps the same index.
		/// It then re-checks the buttons against the selected mapping.
		/// </summary>
		private void nudCMYear_ValueChanged(object sender, System.EventArgs e)
		{
			if (_inSetupMode==false)
			{
				int resetPeriod = comboCMPeriod.SelectedIndex;
				_inSetupMode = true;
				ecmContext.PopulatePeriodDropDown(comboCMPeriod,(int)nudCMYear.Value);
				comboCMPeriod.SelectedIndex = resetPeriod;
				_inSetupMode = false;
				cmDetailChanged(sender,e);
			}
		}

		/// <summary>
		/// Text typed into the category box is matched to a drop-down item, and then the buttons
		/// are re-checked.
		/// </summary>
		private void comboCMCategory_TextChanged(object sender, System.EventArgs e)
		{
			if (_inSetupMode==false)
			{
				_inSetupMode=true;
				Program.SelectDropDownItem(comboCMCategory.Text,comboCMCategory);
				_inSetupMode=false;
				cmDetailChanged(sender,e);
			}
		}

		/// <summary>
		/// Compares the edited year-period with the selected mapping's Tag. If they differ, the
		/// selection is dropped, so the edit now describes a new mapping. Add is enabled only when
		/// Delete is off and a category is chosen. Update follows Delete, so it is on only while
		/// the selected row's period still matches.
		/// </summary>
		private void cmDetailChanged(object sender, System.EventArgs e)
		{
			if (_inSetupMode==false)
			{
				if (listCMMappings.SelectedItems.Count>0)
				{
					int savedYearPeriod	= (int)listCMMappings.SelectedItems[0].Tag;
					int year			= (int)nudCMYear.Value;
					int period			= ((ecmReference)comboCMPeriod.SelectedItem).ID;
					// Example: selected Tag 202307 and an edited period of 8 give 202308. The two
					// differ, so the row is deselected, Delete and Update turn off, and Add turns
					// on if a category is chosen.
					int stateYearPeriod	= (year * 100) + period;
					if (stateYearPeriod != savedYearPeriod)
					{
						btnCMDelete.Enabled = false;
						_inSetupMode = true;
						listCMMappings.SelectedItems.Clear();
						_inSetupMode = false;
					}
				}
				btnCMAdd.Enabled = (!btnCMDelete.Enabled && (comboCMCategory.SelectedIndex >= 0));
				btnCMUpdate.Enabled = btnCMDelete.Enabled;
			}
		}

		/// <summary>
		/// Deletes the selected mapping after the user confirms. The confirmation names the type,
		/// the qualifier and the period. The last mapping for a type and qualifier cannot be
		/// removed.
		/// </summary>
		private void btnCMDelete_Click(object sender, System.EventArgs e)
		{
			string typeName = listCMCommissionType.SelectedItems[0].Text;
			string qualifierName = listCMQualifier.SelectedItems[0].Text;
			string yearPeriodName = listCMMappings.SelectedItems[0].Text;
			int typeID = (int)listCMCommissionType.SelectedItems[0].Tag;
			int qualifierID = (int)listCMQualifier.SelectedItems[0].Tag;
			int yearPeriodID = (int)listCMMappings.SelectedItems[0].Tag;
			if (listCMMappings.Items.Count==1)
			{
				MessageBox.Show("Cannot remove the last mapping record for a Commission Type and qualifier!",Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			if (MessageBox.Show("Are you certain you wish to delete the " + typeName + "/" + qualifierName + "/" + yearPeriodName + " mapping entry?",Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question)==DialogResult.Yes)
			{
				try
				{
					ecmContext.DeleteCommissionTypeMappingRecord(typeID,qualifierID,yearPeriodID);
					RefreshCMMappingList(typeID,qualifierID);
				}
				catch (Exception x)
				{
					MessageBox.Show("Failed to remove entry: " + x.Message,Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Stop);
				}
			}
		}

		/// <summary>
		/// Adds a mapping from the edit fields. Text typed into either drop-down is first matched
		/// to an item. If a period or category is still missing, it reports which one and
		/// recomputes the button states. After a successful add, the list is reloaded and the
		/// category is cleared.
		/// </summary>
		private void btnCMAdd_Click(object sender, System.EventArgs e)
		{
			if (comboCMPeriod.SelectedItem==null && comboCMPeriod.Text.Length > 0)
			{
				// typed-in period
				_inSetupMode=true;
				Program.SelectDropDownItem(comboCMPeriod.Text,comboCMPeriod);
				_inSetupMode=false;
			}

			if (comboCMPeriod.SelectedIndex<0)
			{
				MessageBox.Show("No period selected!",Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Stop);
				btnCMAdd.Enabled = (!btnCMDelete.Enabled && (comboCMCategory.SelectedIndex >= 0));
				btnCMUpdate.Enabled = btnCMDelete.Enabled;
				return;
			}

			if (comboCMCategory.SelectedItem == null && comboCMCategory.Text.Length > 0)
			{
				// typed-in category
				_inSetupMode=true;
				Program.SelectDropDownItem(comboCMCategory.Text,comboCMCategory);
				_inSetupMode=false;
			}
			if (comboCMCategory.SelectedIndex<0)
			{
				MessageBox.Show("No category selected!",Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Stop);
				btnCMAdd.Enabled = (!btnCMDelete.Enabled && (comboCMCategory.SelectedIndex >= 0));
				btnCMUpdate.Enabled = btnCMDelete.Enabled;
				return;
			}

			int year = (int)nudCMYear.Value;
			int period = ((ecmReference)comboCMPeriod.SelectedItem).ID;
			// Example: year 2024 with period id 3 gives the yearPeriodID 202403 that is stored
			// with the mapping.
			int yearPeriodID = (year * 100) + period;
			int catID = ((ecmReference)comboCMCategory.SelectedItem).ID;
			int typeID = (int)listCMCommissionType.SelectedItems[0].Tag;
			int qualifierID = (int)listCMQualifier.SelectedItems[0].Tag;
			try
			{
				ecmContext.AddCommissionTypeMappingRecord(typeID,qualifierID,yearPeriodID,catID);
				RefreshCMMappingList(typeID,qualifierID);
				comboCMCategory.SelectedIndex=-1;
			}
			catch (Exception x)
			{
				MessageBox.Show("Not added: " + x.Message,Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Stop);
			}
		}

		/// <summary>
		/// Changes the category of the selected mapping for the period in the edit fields. The
		/// inputs are checked the same way as for Add. It refuses when the category is unchanged.
		/// </summary>
		private void btnCMUpdate_Click(object sender, System.EventArgs e)
		{
			if (comboCMPeriod.SelectedItem==null && comboCMPeriod.Text.Length > 0)
			{
				// typed-in period
				_inSetupMode=true;
				Program.SelectDropDownItem(comboCMPeriod.Text,comboCMPeriod);
				_inSetupMode=false;
			}

			if (comboCMPeriod.SelectedIndex<0)
			{
				MessageBox.Show("No period selected!",Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Stop);
				btnCMAdd.Enabled = (!btnCMDelete.Enabled && (comboCMCategory.SelectedIndex >= 0));
				btnCMUpdate.Enabled = btnCMDelete.Enabled;
				return;
			}

			if (comboCMCategory.SelectedItem == null && comboCMCategory.Text.Length > 0)
			{
				// typed-in category
				_inSetupMode=true;
				Program.SelectDropDownItem(comboCMCategory.Text,comboCMCategory);
				_inSetupMode=false;
			}
			if (comboCMCategory.SelectedIndex<0)
			{
				MessageBox.Show("No category selected!",Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Stop);
				btnCMAdd.Enabled = (!btnCMDelete.Enabled && (comboCMCategory.SelectedIndex >= 0));
				btnCMUpdate.Enabled = btnCMDelete.Enabled;
				return;
			}

			// The row index is captured before RefreshCMMappingList rebuilds the list, so the same
			// position can be scrolled into view and selected again afterwards.
			int itemIndex = listCMMappings.SelectedIndices[0];
			int year = (int)nudCMYear.Value;
			int period = ((ecmReference)comboCMPeriod.SelectedItem).ID;
			int yearPeriodID = (year * 100) + period;
			int catID = ((ecmReference)comboCMCategory.SelectedItem).ID;
			int oldCatID = (int)listCMMappings.SelectedItems[0].SubItems[1].Tag;
			int typeID = (int)listCMCommissionType.SelectedItems[0].Tag;
			int qualifierID = (int)listCMQualifier.SelectedItems[0].Tag;
			if (oldCatID == catID)
			{
				MessageBox.Show("Not updated: no change in commission category!",Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			try
			{
				// The record is identified by type, qualifier and the year-period from the edit
				// fields; Update is enabled only while that year-period matches the selected row.
				ecmContext.UpdateCommissionTypeMappingRecord(typeID,qualifierID,yearPeriodID,catID);
				RefreshCMMappingList(typeID,qualifierID);
				comboCMCategory.SelectedIndex=-1;
				listCMMappings.Items[itemIndex].EnsureVisible();
				listCMMappings.Items[itemIndex].Selected = true;
			}
			catch (Exception x)
			{
				MessageBox.Show("Not updated: " + x.Message,Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Stop);
			}
		}
		#endregion
		#endregion

		#region Rate Tables coding
		/// <summary>
		/// Sets up the Rate Tables tab on first entry. The type list is filled with the
		/// SourceLessVoids selection, and every qualifier, rate and edit control stays hidden until
		/// a type is chosen.
		/// </summary>
		private void RateTables_Enter(object sender, System.EventArgs e)
		{
			TabPage p = tabConfigurationBasic.TabPages["RateTables"];
			if (p.Tag==null)
			{
				_inSetupMode = true;
				try
				{
					listRTCommissionType.Columns[0].Width = -2;
					ecmContext.PopulateCommissionTypeList(listRTCommissionType,ecmContext.CommissionTypeSelection.SourceLessVoids);
					listRTQualifier.Visible = false;
					listRTRates.Visible = false;
					labelRTPeriod.Visible = false;
					labelRTRate.Visible = false;
					nudRTYear.Visible = false;
					comboRTPeriod.Visible = false;
					dgCalcRTRate.Visible = false;
					labelRTSupplyRate.Visible = false;
					dgCalcRTSupplyRate.Visible = false;
					btnRTDelete.Visible = false;
					btnRTAdd.Visible = false;
					btnRTUpdate.Visible = false;
				}
				catch (Exception x)
				{
					MessageBox.Show(x.Message,Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
				finally
				{
					_inSetupMode = false;
				}
				p.Tag = true;
			}
		}

        /// <summary>
        /// Loads qualifiers for the chosen rate table type, in the same way as the category
        /// mappings tab. A type without its own qualifier values gets one item with id 1, which is
        /// selected after _inSetupMode is cleared so the rate list loads.
        /// </summary>
        private void listRTCommissionType_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (_inSetupMode == false)
            {
                if (listRTCommissionType.SelectedItems.Count > 0)
                {
                    int savedSelectedIndex = -1;
                    string qualifierName;
                    bool qualifierHasDictionary;
                    int typeID = (int)listRTCommissionType.SelectedItems[0].Tag;
                    ecmContext.CommissionTypeQualifier(typeID, out qualifierName, out qualifierHasDictionary);

                    _inSetupMode = true;
                    try
                    {
                        listRTQualifier.Items.Clear();
                        listRTQualifier.Columns[0].Text = qualifierName;
                        listRTQualifier.Columns[0].Width = -2;
                        if (qualifierHasDictionary)
                        {
                            ecmContext.PopulateCommissionTypeQualifierList(listRTQualifier, typeID);
                        }
                        else
                        {
                            ListViewItem i = new ListViewItem(qualifierName);
                            i.Tag = 1;
                            i.SubItems.Add(new ListViewItem.ListViewSubItem(i,"0"));
                            listRTQualifier.Items.Add(i);
                            savedSelectedIndex = 0;
                        }
                    }
                    finally
                    {
                        _inSetupMode = false;
                    }
                    if (savedSelectedIndex >= 0)
                    {
                        listRTQualifier.SelectedIndices.Add(savedSelectedIndex);
                    }
                    listRTQualifier.Visible = true;
                }
                else
                {
                    listRTQualifier.Visible = false;
                    listRTRates.Visible = false;
                    labelRTPeriod.Visible = false;
                    labelRTRate.Visible = false;
                    nudRTYear.Visible = false;
                    comboRTPeriod.Visible = false;
                    dgCalcRTRate.Visible = false;
                    labelRTSupplyRate.Visible = false;
                    dgCalcRTSupplyRate.Visible = false;
                    btnRTDelete.Visible = false;
                    btnRTAdd.Visible = false;
                    btnRTUpdate.Visible = false;
                }
            }
        }

		/// <summary>
		/// Loads the rate table entries for the selected type and qualifier. When no qualifier is
		/// selected, it hides the rate list and all of its edit controls.
		/// </summary>
		private void listRTQualifier_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (_inSetupMode==false)
			{
				if (listRTQualifier.SelectedItems.Count>0)
				{
					int typeID = (int)listRTCommissionType.SelectedItems[0].Tag;
					int qualifierID = (int)listRTQualifier.SelectedItems[0].Tag;
					RefreshRTRateTableList(typeID,qualifierID);
				}
				else
				{
					listRTRates.Visible = false;
					labelRTPeriod.Visible = false;
					labelRTRate.Visible = false;
					labelRTSupplyRate.Visible = false;
					nudRTYear.Visible = false;
					comboRTPeriod.Visible = false;
					dgCalcRTRate.Visible = false;
					dgCalcRTSupplyRate.Visible = false;
					btnRTDelete.Visible = false;
					btnRTAdd.Visible = false;
					btnRTUpdate.Visible = false;
				}
			}
		}
		#endregion
	}
}
