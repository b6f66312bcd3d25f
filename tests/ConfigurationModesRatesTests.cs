/*
 * Drives the configuration window end to end, from the General tab through invoice modes, category
 * mappings, rate tables, sales people and sales splits. Each test starts with TestDb.Reset, opens
 * frmConfiguration on a tab through Open, works its controls and buttons, and checks the messages
 * and list rows shown. Many tests then open a second window to confirm that the edits were written
 * to the database. Driving runs actions that open modal dialogs by queueing a callback into each
 * new modal form. LockConfig makes CTConfig updates fail on demand, so that a refused save can be
 * tested.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DG.Controls;
using ecmAPP;
using Xunit;

namespace ecmTests
{
    /// <summary>
    /// The configuration window's tabs General to Sales Splits, driven through its
    /// controls and buttons as a user would.
    /// </summary>
    public class ConfigurationModesRatesTests
    {
        /// <summary>
        /// Reads only each item's Text, which is its first column, in list order; used where a test
        /// cares about labels rather than whole rows.
        /// </summary>
        private static string[] Texts(ListView list)
        {
            return list.Items.Cast<ListViewItem>().Select(i => i.Text).ToArray();
        }

        /// <summary>Opens the window (as the main window does, shown) on the given page.</summary>
        private static frmConfiguration Open(string page = "General")
        {
            frmConfiguration form = new frmConfiguration(null);
            // Show rather than ShowDialog, so the call returns and the test keeps the thread. A
            // control's Visible also reads false while its form is not shown, so the Visible
            // assertions depend on this.
            form.Show();
            TabControl tabs = Ui.Get<TabControl>(form, "tabConfigurationBasic");
            // TabPages[string] looks pages up by their Name key, so callers pass names such as
            // "RateTables", not the tab captions.
            tabs.SelectedTab = tabs.TabPages[page];
            return form;
        }

        /// <summary>
        /// Runs the action; act is run in each dialog that it shows (in the dialog's own loop; the
        /// dialog is closed after it) and each message box is answered. Returns the messages.
        /// </summary>
        private static List<string> Driving(Action action, Action<Form> act, DialogResult answer = DialogResult.OK)
        {
            List<string> texts = new List<string>();
            // The scan lambda may run many times while one dialog is open; HashSet.Add returns
            // false for a form already recorded, so each modal form is handled once.
            HashSet<Form> seen = new HashSet<Form>();
            // An exception thrown inside a dialog callback happens in that dialog's message loop
            // and would not reach the test by itself, so the first one is kept here and rethrown
            // after the action ends.
            Exception failure = null;
            Ui.Ticking(() =>
            {
                // ToList runs the filter, including its seen.Add side effect, before any form is
                // touched; enumerating Application.OpenForms lazily while dialogs open or close
                // could throw InvalidOperationException.
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal && seen.Add(f)).ToList())
                {
                    // Only forms for which Ui.AnswerBox returns false get the act callback; the
                    // answer and the texts list are passed along on every check.
                    if (!Ui.AnswerBox(f, answer, texts))
                    {
                        // BeginInvoke posts the callback to the dialog's own queue, so act runs
                        // once that dialog's loop is pumping, not inside the scan.
                        f.BeginInvoke((Action)(() =>
                        {
                            // The ?? keeps only the first failure when several dialogs throw.
                            try { act(f); }
                            catch (Exception ex) { failure = failure ?? ex; }
                            // Closing the dialog lets the modal call that opened it return, so the
                            // action can finish; a dialog that act already closed is no longer
                            // Visible and is left alone.
                            if (f.Visible) f.Close();
                        }));
                    }
                }
            }, action);
            if (failure != null)
                throw failure;
            return texts;
        }

        /// <summary>
        /// A MySQL trigger that raises SQLSTATE 45000 before every row update of CTConfig, so any
        /// save to it fails until the trigger is dropped.
        /// </summary>
        private const string LockConfig = "CREATE TRIGGER CTConfigLocked BEFORE UPDATE ON CTConfig FOR EACH ROW SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = 'locked'";

        /// <summary>
        /// Covers the General tab: the contract-mode radio, the discount check box, a refused save
        /// followed by a good one, category-name checks, and the prompt on close, then checks all
        /// of it in a new window.
        /// </summary>
        [Fact]
        public void GeneralSavesTheContractModeAndDiscountsAndRenamesACategory()
        {
            TestDb.Reset();
            using (frmConfiguration form = Open())
            {
                Assert.StartsWith("Frequency: Monthly", Ui.Get<Label>(form, "lblPeriodFrequency").Text);
                Ui.Get<RadioButton>(form, "radioACV").PerformClick();
                Ui.Get<CheckBox>(form, "cbApplyInvoiceLevelDiscounts").Checked = true;
                // btnCancel is still disabled after the edits and enabled only after the
                // successful save two steps below.
                Assert.False(Ui.Get<Button>(form, "btnCancel").Enabled);
                // A save the database refuses is tried again, and then written.
                TestDb.Exec(LockConfig);
                // Exactly one message is shown, starting "Save error: ". The edits stay on the
                // form, so the click after the trigger is dropped writes them, as the count query
                // then shows.
                Assert.StartsWith("Save error: ", Ui.Messages(() => Ui.Click(form, "btnSave")).Single());
                TestDb.Exec("DROP TRIGGER CTConfigLocked");
                Ui.Click(form, "btnSave");
                Assert.True(Ui.Get<Button>(form, "btnCancel").Enabled);
                // One CTConfig row must carry both the annual-contract-value flag and the
                // invoice-discount flag.
                Assert.Equal(1, TestDb.Scalar("SELECT COUNT(*) FROM CTConfig WHERE UseAnnualContractValue = 1 AND ApplyInvoiceDiscounts = 1"));

                ListView categories = Ui.Get<ListView>(form, "listCategories");
                TextBox longName = Ui.Get<TextBox>(form, "textLongName"), shortName = Ui.Get<TextBox>(form, "textShortName");
                Program.SelectListEntry("Hardware", categories);
                // A single space checks that names made only of spaces are refused, not just empty
                // ones.
                longName.Text = " ";
                Assert.Equal("You must specify a long name (1-32 characters); cannot be only spaces!", Ui.Messages(() => Ui.Click(form, "btnUpdateCategory")).Single());
                // The long name is made valid first, so that only the short-name message can
                // appear on the next click.
                longName.Text = "Hardware and MFP";
                shortName.Text = "";
                Assert.Equal("You must specify a short name (1-4 characters); cannot be only spaces!", Ui.Messages(() => Ui.Click(form, "btnUpdateCategory")).Single());
                shortName.Text = "HWM";
                // No message means the rename went through; the first row then shows the new long
                // and short names joined by '|'.
                Assert.Empty(Ui.Messages(() => Ui.Click(form, "btnUpdateCategory")));
                Assert.Equal("Hardware and MFP|HWM", Ui.Rows(categories)[0]);

                // Closing with an unsaved change asks; 'No' saves it.
                Ui.Get<RadioButton>(form, "radioContactInvoices").PerformClick();
                Assert.Contains("do you wish to discard those changes?", Ui.Answering(DialogResult.No, () => form.Close()).Single());
            }
            // In the new window, the contact-invoices radio chosen just before closing is checked.
            // Together with the discount box and the renamed category, this shows that every
            // General change reached the database.
            using (frmConfiguration form = Open())
            {
                Assert.True(Ui.Get<RadioButton>(form, "radioContactInvoices").Checked);
                Assert.True(Ui.Get<CheckBox>(form, "cbApplyInvoiceLevelDiscounts").Checked);
                Assert.Equal("Hardware and MFP|HWM", Ui.Rows(Ui.Get<ListView>(form, "listCategories"))[0]);
            }
        }

        [Fact]
        public void GeneralEditsTheFrequencyAndTheSalesGroupsThatInvoiceModesList()
        {
            TestDb.Reset();
            using (frmConfiguration form = Open("InvoiceModes"))
            {
                // The window opens on InvoiceModes and then moves to General, so the group added
                // below is seen in listIMGroups, a list that belongs to the InvoiceModes tab.
                Ui.Get<TabControl>(form, "tabConfigurationBasic").SelectedIndex = 0;
                // In the sales-groups dialog a name is typed and added; Driving closes the dialog
                // afterwards.
                Driving(() => Ui.Click(form, "btnSalesGroups"), f =>
                {
                    Ui.Get<TextBox>(f, "textGroupName").Text = "North";
                    Ui.Click(f, "btnAddSalesGroup");
                });
                // The new group follows Default in the InvoiceModes group list without the window
                // being reopened.
                Assert.Equal(new[] { "Default", "North" }, Texts(Ui.Get<ListView>(form, "listIMGroups")));

                // Both saves run in one visit to the frequency dialog: the first while the trigger
                // blocks CTConfig updates, the second after it is dropped. The stored FrequencyID
                // and the label then show the second save took effect.
                Driving(() => Ui.Click(form, "btnEditPeriodFrequency"), f =>
                {
                    Program.SelectDropDownItem((int)ecmContext.PeriodType.Weekly, Ui.Get<ComboBox>(f, "comboFrequency"));
                    Program.SelectDropDownItem((int)DayOfWeek.Monday, Ui.Get<ComboBox>(f, "comboFirstWeekDay"));
                    TestDb.Exec(LockConfig);
                    Ui.Click(f, "btnSave");
                    TestDb.Exec("DROP TRIGGER CTConfigLocked");
                    Ui.Click(f, "btnSave");
                });
                Assert.Equal(1, TestDb.Scalar("SELECT FrequencyID FROM CTConfig"));
                Assert.StartsWith("Frequency: Weekly", Ui.Get<Label>(form, "lblPeriodFrequency").Text);
                // With a weekly frequency the period combo lists 52 or 53 periods, depending on
                // the year; the monthly tests only use indices 0 to 11.
                Assert.InRange(Ui.Get<ComboBox>(form, "comboIMPeriod").Items.Count, 52, 53);
                Type shown = null;
                // This only records which form type btnEditEligibilities opens; Driving closes it
                // without edits.
                Driving(() => Ui.Click(form, "btnEditEligibilities"), f => shown = f.GetType());
                Assert.Equal(typeof(frmInvoiceEligibility), shown);
            }
        }

        [Fact]
        public void ExportedSettingsImportBackThroughTheFileDialogs()
        {
            TestDb.Reset();
            // A fixed temp path; it is deleted first so an earlier run's file cannot stand in for
            // this export. File.Delete does not throw when the file is missing.
            string file = Path.Combine(Path.GetTempPath(), "configuration-test.ecm");
            File.Delete(file);
            // Sets values before the export that the import must later bring back: ACV mode on, a
            // North group, and a sales invoice mode and a contract rate for group 2. The later
            // DELETE by GroupID = 2 treats group 2 as that North row.
            ecmConfiguration.Instance.SaveACVMode(true, true);
            TestDb.Exec("INSERT INTO CTSalesGroups (Name, UpdaterID, LastUpdate) VALUES ('North', 'ADMIN', CURRENT_TIMESTAMP)");
            ecmContext.AddInvoiceMode((int)ecmContext.CommissionType.SalesInvoice, 2, 202701, (int)ecmContext.CommissionMode.GP);
            ecmContext.AddRateTableRecord((int)ecmContext.CommissionType.ContractInvoice, 2, 202701, 0.1, 0.05.ToString());
            using (frmConfiguration form = Open())
            {
                // The first Export click has no file name and is refused; the second, after the
                // name is typed, writes the file. Both messages are checked in order below.
                List<string> shown = Driving(() => Ui.Click(form, "btnExportConfiguration"), f =>
                {
                    Ui.Click(f, "btnExport");
                    Ui.Get<TextBox>(f, "textFileName").Text = file;
                    Ui.Click(f, "btnExport");
                });
                Assert.Equal(new[] { "You must specify a settings file!", "Configuration settings exported to [" + file + "]." }, shown);

                // Changed after the export: the North group is gone, another takes a new identity.
                TestDb.Exec("DELETE FROM CTSalesGroups WHERE GroupID = 2");
                TestDb.Exec("DELETE FROM CTInvoiceModes");
                TestDb.Exec("INSERT INTO CTSalesGroups (Name, UpdaterID, LastUpdate) VALUES ('South', 'ADMIN', CURRENT_TIMESTAMP)");
                // ACV mode is turned off and the rate deleted, so both can only return through the
                // import.
                ecmConfiguration.Instance.SaveACVMode(false, false);
                ecmContext.DeleteRateTableRecord((int)ecmContext.CommissionType.ContractInvoice, 2, 202701);

                shown = Driving(() => Ui.Click(form, "btnImportConfiguration"), f =>
                {
                    // The open-file dialog's controls are not looked up by name. Instead the loop
                    // walks them breadth-first: it reads controls.Count on every pass, so children
                    // appended during the walk are visited too.
                    List<Control> controls = new List<Control> { f };
                    for (int i = 0; i < controls.Count; i++)
                        controls.AddRange(controls[i].Controls.Cast<Control>());
                    // GetType() == typeof(ComboBox) matches only plain combo boxes, not
                    // subclasses; the first one with empty text gets the path, and then the button
                    // captioned Open is clicked.
                    controls.First(c => c.GetType() == typeof(ComboBox) && c.Text == "").Text = file;
                    ((Button)controls.First(c => c is Button && c.Text == "Open")).PerformClick();
                });
                Assert.Equal("Configuration settings imported from [" + file + "].", shown.Single());
                // After the import the ACV radio is checked again, South is gone, Default keeps
                // GroupID 1, and the 0.05 supply rate is back. So the imported groups replace the
                // ones present before.
                Assert.True(Ui.Get<RadioButton>(form, "radioACV").Checked);
                Assert.Equal(0, TestDb.Scalar("SELECT COUNT(*) FROM CTSalesGroups WHERE Name = 'South'"));
                Assert.Equal(1, TestDb.Scalar("SELECT COUNT(*) FROM CTSalesGroups WHERE GroupID = 1 AND Name = 'Default'"));
                Assert.Equal(1, TestDb.Scalar("SELECT COUNT(*) FROM CTRateTables WHERE SupplyRate = 0.05"));

                // The North group's sales invoice mode, deleted after the export, shows again
                // under InvoiceModes.
                Ui.Get<TabControl>(form, "tabConfigurationBasic").SelectedTab = Ui.Get<TabPage>(form, "InvoiceModes");
                Program.SelectListEntry("Sales invoice", Ui.Get<ListView>(form, "listIMCommissionType"));
                Program.SelectListEntry("North", Ui.Get<ListView>(form, "listIMGroups"));
                Assert.Equal(new[] { "202701|GP" }, Ui.Rows(Ui.Get<ListView>(form, "listIMDetails")));
            }
        }

        [Fact]
        public void OnceAPeriodIsProcessedItsInvoicesAreReassignedAndImportAndFrequencyAreLocked()
        {
            TestDb.Reset();
            // Bob Lee's INV-1005: printers (hardware) and installation (service).
            ecmContext.AddCommissionTypeMappingRecord((int)ecmContext.CommissionType.SalesInvoice, 1, 200501, (int)ecmContext.CommissionCategory.HW);
            ecmContext.AddCommissionTypeMappingRecord((int)ecmContext.CommissionType.SalesInvoice, 3, 200501, (int)ecmContext.CommissionCategory.SVC);
            ecmContext.AddSalesRepRateRecord(2, (int)ecmContext.CommissionCategory.HW, 200501, 0.05);
            ecmContext.AddSalesRepRateRecord(2, (int)ecmContext.CommissionCategory.SVC, 200501, 0.05);
            ecmContext.ProcessCommissionPeriod(202612, text => { });
            using (frmConfiguration form = Open())
            {
                // Once a period has been processed, the import and frequency buttons are disabled.
                // The call below shows that ecmContext itself also refuses the import, with a
                // message about processed periods.
                Assert.False(Ui.Get<Button>(form, "btnImportConfiguration").Enabled);
                Assert.False(Ui.Get<Button>(form, "btnEditPeriodFrequency").Enabled);
                string problem = null;
                Assert.Contains("before any commission period is processed", Assert.ThrowsAny<Exception>(() => ecmContext.ImportConfigurationSettings("none.ecm", ref problem)).Message);

                string[] before = null, after = null;
                // btnCommissionReps opens frmCommissionReps. Its Reassign button opens a second
                // modal dialog, which the repeated scan finds as a new form and handles in the
                // else branch. The confirmation is answered Yes.
                List<string> shown = Driving(() => Ui.Click(form, "btnCommissionReps"), f =>
                {
                    if (f is frmCommissionReps)
                    {
                        ListView invoices = Ui.Get<ListView>(f, "listInvoices");
                        before = Ui.Rows(invoices);
                        Program.SelectListEntry("INV-1005", invoices);
                        Ui.Click(f, "btnReassign");
                        // The rows are read again once the Reassign click has returned, after the
                        // nested dialog and its confirmation are done.
                        after = Ui.Rows(invoices);
                    }
                    else
                    {
                        Program.SelectDropDownItem("Carla Wong", Ui.Get<ComboBox>(f, "comboNewSalesPerson"));
                        Ui.Click(f, "btnReassignInvoice");
                    }
                }, DialogResult.Yes);
                Assert.Contains("from Bob Lee to Carla Wong?", shown.Single());
                // Rows come sorted by document number, so index 2 is INV-1005 both before and
                // after; its last column changes from the old rep to the new one.
                Assert.Equal(new[] { "CM-1007", "INV-1004", "INV-1005", "INV-1006" }, before.Select(r => r.Split('|')[0]));
                Assert.EndsWith("|Birch and Co Accountants|Bob Lee", before[2]);
                Assert.EndsWith("|Birch and Co Accountants|Carla Wong", after[2]);
            }
        }

        [Fact]
        public void InvoiceModesAreAddedUpdatedAndDeletedButNotTheLast()
        {
            TestDb.Reset();
            using (frmConfiguration form = Open("InvoiceModes"))
            {
                ListView types = Ui.Get<ListView>(form, "listIMCommissionType"), details = Ui.Get<ListView>(form, "listIMDetails");
                NumericUpDown year = Ui.Get<NumericUpDown>(form, "nudIMYear");
                ComboBox period = Ui.Get<ComboBox>(form, "comboIMPeriod"), mode = Ui.Get<ComboBox>(form, "comboIMMode");
                // Seven commission types in this order; the rate-table test lists five of them,
                // without Voided invoice and Ad hoc.
                Assert.Equal(new[] { "Sales invoice", "Standard credit memo", "Service invoice", "Contract invoice", "Voided invoice", "SO shipment", "Ad hoc" }, Texts(types));
                Assert.Equal(new[] { "Revenue", "GP", "GPO" }, mode.Items.Cast<ecmReference>().Select(r => r.Name));
                Program.SelectListEntry("Sales invoice", types);
                Program.SelectListEntry("Default", Ui.Get<ListView>(form, "listIMGroups"));
                // The Default group starts with no sales invoice modes, so the two adds below are
                // its only rows.
                Assert.Empty(details.Items);

                // Period code is year * 100 + index + 1: 2026 with index 0 gives 202601, and 2027
                // with index 2 gives 202703. Rows are listed by period.
                year.Value = 2026;
                period.SelectedIndex = 0;
                Program.SelectDropDownItem((int)ecmContext.CommissionMode.GP, mode);
                Ui.Click(form, "btnIMAdd");
                year.Value = 2027;
                period.SelectedIndex = 2;
                Program.SelectDropDownItem((int)ecmContext.CommissionMode.Revenue, mode);
                Ui.Click(form, "btnIMAdd");
                Assert.Equal(new[] { "202601|GP", "202703|Revenue" }, Ui.Rows(details));
                // Year and period are still 2027 and index 2, so a second mode for 202703 is
                // refused, whatever mode is chosen.
                Program.SelectDropDownItem((int)ecmContext.CommissionMode.GP, mode);
                Assert.Equal("Failed to add new entry: There is already an invoice mode effective from that period!", Ui.Messages(() => Ui.Click(form, "btnIMAdd")).Single());

                Program.SelectListEntry("202601", details);
                Program.SelectDropDownItem((int)ecmContext.CommissionMode.GPO, mode);
                Ui.Click(form, "btnIMUpdate");
                Assert.Equal(new[] { "202601|GPO", "202703|Revenue" }, Ui.Rows(details));
                // Moving the combo to GP and back to GPO ends on the stored value. The update is
                // refused, which shows the check compares against the stored mode rather than
                // noticing that the combo was touched.
                Program.SelectListEntry("202601", details);
                Program.SelectDropDownItem((int)ecmContext.CommissionMode.GP, mode);
                Program.SelectDropDownItem((int)ecmContext.CommissionMode.GPO, mode);
                Assert.Equal("Not updated: no changes entered!", Ui.Messages(() => Ui.Click(form, "btnIMUpdate")).Single());

                // 202601 is deleted; 202703 is then the only row left and cannot be deleted.
                Program.SelectListEntry("202601", details);
                Ui.Click(form, "btnIMDelete");
                Program.SelectListEntry("202703", details);
                Assert.Equal("Cannot delete the last record for this commission type and sales rep group!", Ui.Messages(() => Ui.Click(form, "btnIMDelete")).Single());
            }
            // The new window shows only 202703, so the first delete was written and the refused
            // one removed nothing.
            using (frmConfiguration form = Open("InvoiceModes"))
            {
                Program.SelectListEntry("Sales invoice", Ui.Get<ListView>(form, "listIMCommissionType"));
                Program.SelectListEntry("Default", Ui.Get<ListView>(form, "listIMGroups"));
                Assert.Equal(new[] { "202703|Revenue" }, Ui.Rows(Ui.Get<ListView>(form, "listIMDetails")));
            }
        }

        [Fact]
        public void CategoryMappingsAreKeptPerTypeQualifierAndPeriodButNotTheLastRemoved()
        {
            TestDb.Reset();
            using (frmConfiguration form = Open("CategoryMappings"))
            {
                ListView types = Ui.Get<ListView>(form, "listCMCommissionType"), qualifiers = Ui.Get<ListView>(form, "listCMQualifier"), mappings = Ui.Get<ListView>(form, "listCMMappings");
                NumericUpDown year = Ui.Get<NumericUpDown>(form, "nudCMYear");
                ComboBox period = Ui.Get<ComboBox>(form, "comboCMPeriod"), category = Ui.Get<ComboBox>(form, "comboCMCategory");
                // A type without values of its own has the one qualifier, chosen for the user.
                Program.SelectListEntry("Ad hoc", types);
                Assert.Equal(new[] { "Ad hoc" }, Texts(qualifiers));
                // Ad hoc's single qualifier is chosen without a click, so its mappings list is
                // already shown.
                Assert.True(mappings.Visible);
                Program.SelectListEntry("Sales invoice", types);
                // The qualifier column header follows the chosen type; for sales invoices it is
                // "Item category".
                Assert.Equal("Item category", qualifiers.Columns[0].Text);
                Assert.Equal(new[] { "Hardware", "Service", "Supplies" }, Texts(qualifiers));
                Program.SelectListEntry("Supplies", qualifiers);

                // 2026 with index 10 gives 202611 (Hardware); 2027 with index 0 gives 202701
                // (Supplies).
                year.Value = 2026;
                period.SelectedIndex = 10;
                Program.SelectDropDownItem((int)ecmContext.CommissionCategory.HW, category);
                Ui.Click(form, "btnCMAdd");
                year.Value = 2027;
                period.SelectedIndex = 0;
                Program.SelectDropDownItem((int)ecmContext.CommissionCategory.SUP, category);
                Ui.Click(form, "btnCMAdd");
                Assert.Equal(new[] { "202611|Hardware", "202701|Supplies" }, Ui.Rows(mappings));
                // The same period, 202701, is refused even with a different category.
                year.Value = 2027;
                period.SelectedIndex = 0;
                Program.SelectDropDownItem((int)ecmContext.CommissionCategory.OTH, category);
                Assert.Equal("Not added: There is already a category mapping effective from that period!", Ui.Messages(() => Ui.Click(form, "btnCMAdd")).Single());

                Program.SelectListEntry("202611", mappings);
                // Selecting a mapping row loads its category into the combo.
                Assert.Equal("Hardware", category.Text);
                Program.SelectDropDownItem((int)ecmContext.CommissionCategory.OTH, category);
                Ui.Click(form, "btnCMUpdate");
                Assert.Equal(new[] { "202611|Other", "202701|Supplies" }, Ui.Rows(mappings));
                // The combo ends on the category just stored (Other), so no change is reported.
                Program.SelectDropDownItem((int)ecmContext.CommissionCategory.HW, category);
                Program.SelectDropDownItem((int)ecmContext.CommissionCategory.OTH, category);
                Assert.Equal("Not updated: no change in commission category!", Ui.Messages(() => Ui.Click(form, "btnCMUpdate")).Single());

                Program.SelectListEntry("202611", mappings);
                // The confirmation names type, qualifier and period, and Yes deletes 202611;
                // 202701 is then the last one and is kept.
                Assert.Equal("Are you certain you wish to delete the Sales invoice/Supplies/202611 mapping entry?", Ui.Answering(DialogResult.Yes, () => Ui.Click(form, "btnCMDelete")).Single());
                Program.SelectListEntry("202701", mappings);
                Assert.Equal("Cannot remove the last mapping record for a Commission Type and qualifier!", Ui.Messages(() => Ui.Click(form, "btnCMDelete")).Single());
            }
            using (frmConfiguration form = Open("CategoryMappings"))
            {
                Program.SelectListEntry("Sales invoice", Ui.Get<ListView>(form, "listCMCommissionType"));
                Program.SelectListEntry("Supplies", Ui.Get<ListView>(form, "listCMQualifier"));
                Assert.Equal(new[] { "202701|Supplies" }, Ui.Rows(Ui.Get<ListView>(form, "listCMMappings")));
            }
        }

        [Fact]
        public void RateTablesTakeRatesAndSupplyRatesInZeroToOneButKeepTheLast()
        {
            TestDb.Reset();
            using (frmConfiguration form = Open("RateTables"))
            {
                ListView types = Ui.Get<ListView>(form, "listRTCommissionType"), qualifiers = Ui.Get<ListView>(form, "listRTQualifier"), rates = Ui.Get<ListView>(form, "listRTRates");
                NumericUpDown year = Ui.Get<NumericUpDown>(form, "nudRTYear");
                ComboBox period = Ui.Get<ComboBox>(form, "comboRTPeriod");
                DGCalc rate = Ui.Get<DGCalc>(form, "dgCalcRTRate"), supply = Ui.Get<DGCalc>(form, "dgCalcRTSupplyRate");
                // Five types take rate tables; Voided invoice and Ad hoc are left out.
                Assert.Equal(new[] { "Sales invoice", "Standard credit memo", "Service invoice", "Contract invoice", "SO shipment" }, Texts(types));
                Program.SelectListEntry("Contract invoice", types);
                Assert.Equal("Contract code", qualifiers.Columns[0].Text);
                Assert.Equal(new[] { "All-inclusive, supplies included", "Service only" }, Texts(qualifiers));
                Program.SelectListEntry("All-inclusive, supplies included", qualifiers);
                // The supply-rate box is shown for the all-inclusive qualifier and hidden for
                // service only, as checked near the end.
                Assert.True(supply.Visible);

                year.Value = 2027;
                period.SelectedIndex = 0;
                // The main rate is checked before the supply rate: 1.5 fails first, then with 0.1
                // the supply rate of -0.2 fails.
                rate.NumericValue = 1.5;
                Assert.Equal("Commission rate must be between 0.0 and 1.0!", Ui.Messages(() => Ui.Click(form, "btnRTAdd")).Single());
                rate.NumericValue = 0.1;
                supply.NumericValue = -0.2;
                Assert.Equal("Supply commission rate must be between 0.0 and 1.0!", Ui.Messages(() => Ui.Click(form, "btnRTAdd")).Single());
                supply.NumericValue = 0.05;
                Ui.Click(form, "btnRTAdd");
                // 2026 with index 11 gives 202612, which is listed before 202701.
                year.Value = 2026;
                period.SelectedIndex = 11;
                rate.NumericValue = 0.2;
                Ui.Click(form, "btnRTAdd");
                Assert.Equal(new[] { "202612|0.2|0", "202701|0.1|0.05" }, Ui.Rows(rates));

                Program.SelectListEntry("202612", rates);
                rate.NumericValue = 0.25;
                Ui.Click(form, "btnRTUpdate");
                Assert.Equal(new[] { "202612|0.25|0", "202701|0.1|0.05" }, Ui.Rows(rates));
                // Changing the rate and setting it back to the stored 0.25 leaves nothing to
                // update.
                rate.NumericValue = 0.3;
                rate.NumericValue = 0.25;
                Assert.Equal("Not updated: nochange in rate(s).", Ui.Messages(() => Ui.Click(form, "btnRTUpdate")).Single());

                // 202612 is removed after the Yes answer; 202701 is then the last rate and is
                // kept.
                Program.SelectListEntry("202612", rates);
                Assert.Contains("remove the Contract invoice/All-inclusive, supplies included/202612 rate entry?", Ui.Answering(DialogResult.Yes, () => Ui.Click(form, "btnRTDelete")).Single());
                Program.SelectListEntry("202701", rates);
                Assert.Equal("Cannot delete the last rate record!", Ui.Messages(() => Ui.Click(form, "btnRTDelete")).Single());
            }
            using (frmConfiguration form = Open("RateTables"))
            {
                Program.SelectListEntry("Contract invoice", Ui.Get<ListView>(form, "listRTCommissionType"));
                Program.SelectListEntry("All-inclusive, supplies included", Ui.Get<ListView>(form, "listRTQualifier"));
                Assert.Equal(new[] { "202701|0.1|0.05" }, Ui.Rows(Ui.Get<ListView>(form, "listRTRates")));

                // A qualifier without supplies takes no supply rate.
                Program.SelectListEntry("Service only", Ui.Get<ListView>(form, "listRTQualifier"));
                Assert.False(Ui.Get<DGCalc>(form, "dgCalcRTSupplyRate").Visible);
                DGCalc rate = Ui.Get<DGCalc>(form, "dgCalcRTRate");
                // Year and period are not set in this window, yet the row appears under the period
                // ecmContext gives for today, so the new window starts at the current period. The
                // supply column is empty for this qualifier.
                rate.NumericValue = 0.15;
                Ui.Click(form, "btnRTAdd");
                string current = ecmContext.CommissionPeriodForDate(DateTime.Now).ToString();
                Assert.Equal(new[] { current + "|0.15|" }, Ui.Rows(Ui.Get<ListView>(form, "listRTRates")));
                Program.SelectListEntry(current, Ui.Get<ListView>(form, "listRTRates"));
                // Selecting the new row loads 0.15 back into the rate box.
                Assert.Equal(0.15, rate.NumericValue);
            }
        }

        [Fact]
        public void SalesPeopleAddBaseRatesInZeroToOneAndOnlyUpdateBoostRates()
        {
            TestDb.Reset();
            using (frmConfiguration form = Open("SalesPeople"))
            {
                ListView reps = Ui.Get<ListView>(form, "listSRReps"), categories = Ui.Get<ListView>(form, "listSRCategory"), rates = Ui.Get<ListView>(form, "listSRRates");
                NumericUpDown year = Ui.Get<NumericUpDown>(form, "nudSRYear");
                ComboBox period = Ui.Get<ComboBox>(form, "comboSRPeriod");
                DGCalc rate = Ui.Get<DGCalc>(form, "dgCalcSRRate");
                // Three reps in this order; each has ten categories.
                Assert.Equal(new[] { "Jane Doe", "Bob Lee", "Carla Wong" }, Texts(reps));
                Program.SelectListEntry("Jane Doe", reps);
                Assert.Equal(10, categories.Items.Count);
                Program.SelectListEntry("Hardware", categories);

                year.Value = 2026;
                period.SelectedIndex = 11;
                // A rate of 2 is refused; 0.4 at 202612 is added.
                rate.NumericValue = 2;
                Assert.Equal("Commission rate must be between 0.0 and 1.0!", Ui.Messages(() => Ui.Click(form, "btnSRAdd")).Single());
                rate.NumericValue = 0.4;
                Ui.Click(form, "btnSRAdd");
                // With only one rate row, delete is refused.
                Program.SelectListEntry("202612", rates);
                Assert.Equal("Cannot remove the last entry in the list!", Ui.Messages(() => Ui.Click(form, "btnSRDelete")).Single());
                year.Value = 2027;
                period.SelectedIndex = 0;
                rate.NumericValue = 0.5;
                Ui.Click(form, "btnSRAdd");

                // A boost, as a rule gives it: updated only, and a new period makes a new base rate.
                TestDb.Exec("INSERT INTO CTSalesRepRates (SalesRepID, CategoryID, RateTypeID, EffectiveFrom, Rate, UpdaterID, LastUpdate) VALUES (1, 1, 2, 202701, 0.05, 'ADMIN', CURRENT_TIMESTAMP)");
                // Selecting the category again reloads the rates, so the boost row inserted
                // directly in the database shows as the third row.
                Program.SelectListEntry("Hardware", categories);
                Assert.Equal(new[] { "202612|Base|0.4", "202701|Base|0.5", "202701|Boost|0.05" }, Ui.Rows(rates));
                // With the boost row selected, Delete is disabled; once the rate is edited, Add
                // stays disabled and Update writes 0.07 to the boost.
                rates.Items[2].Selected = true;
                Assert.False(Ui.Get<Button>(form, "btnSRDelete").Enabled);
                rate.NumericValue = 0.07;
                Assert.False(Ui.Get<Button>(form, "btnSRAdd").Enabled);
                Ui.Click(form, "btnSRUpdate");
                // Year is still 2027, so index 3 gives 202704. A period change disables Update,
                // and Add then creates a base rate with the 0.07 still in the box.
                period.SelectedIndex = 3;
                Assert.False(Ui.Get<Button>(form, "btnSRUpdate").Enabled);
                Ui.Click(form, "btnSRAdd");
                Assert.Equal(new[] { "202612|Base|0.4", "202701|Base|0.5", "202701|Boost|0.07", "202704|Base|0.07" }, Ui.Rows(rates));

                Program.SelectListEntry("202612", rates);
                rate.NumericValue = 0.45;
                Ui.Click(form, "btnSRUpdate");
                // Two rows start with 202701. The new window shows the base row gone and the boost
                // kept, so the entry selected and deleted here is the base one.
                Program.SelectListEntry("202701", rates);
                Assert.Equal("Are you certain you wish to delete the selected rate entry?", Ui.Answering(DialogResult.Yes, () => Ui.Click(form, "btnSRDelete")).Single());
            }
            using (frmConfiguration form = Open("SalesPeople"))
            {
                Program.SelectListEntry("Jane Doe", Ui.Get<ListView>(form, "listSRReps"));
                Program.SelectListEntry("Hardware", Ui.Get<ListView>(form, "listSRCategory"));
                Assert.Equal(new[] { "202612|Base|0.45", "202701|Boost|0.07", "202704|Base|0.07" }, Ui.Rows(Ui.Get<ListView>(form, "listSRRates")));
            }
        }

        [Fact]
        public void SalesSplitsLoseAMemberWithItsRatesAndAreRemovedOrCancelledAtTheirLeader()
        {
            TestDb.Reset();
            // Jane Doe leads Bob Lee (with a hardware split) and Carla Wong.
            ecmContext.AddSplitForMember(1, 2, 202603);
            ecmContext.AddSplitForMember(1, 3, 202603);
            TestDb.Exec("INSERT INTO CTSplitRates (LeaderID, MemberID, CategoryID, EffectiveFrom, Rate, UpdaterID, LastUpdate) VALUES (1, 2, 1, 202603, 0.3, 'ADMIN', CURRENT_TIMESTAMP)");
            using (frmConfiguration form = Open("SalesTeams"))
            {
                ListView members = Ui.Get<ListView>(form, "listSTMembers");
                Program.SelectListEntry("Jane Doe", Ui.Get<ListView>(form, "listSTTeams"));
                Assert.Equal(new[] { "Bob Lee", "Carla Wong" }, Texts(members));
                Program.SelectListEntry("Bob Lee", members);
                // After Yes the member is removed, and CTSplitRates is then empty, so that
                // member's rates went with it.
                Assert.Equal("Are you certain you wish to remove the selected team member?", Ui.Answering(DialogResult.Yes, () => Ui.Click(form, "btnSTDeleteMember")).Single());
                Assert.Equal(new[] { "Carla Wong" }, Texts(members));
                Assert.Equal(0, TestDb.Scalar("SELECT COUNT(*) FROM CTSplitRates"));
                Program.SelectListEntry("Carla Wong", members);
                // Answering No to the last-member warning keeps the member and the team.
                Assert.StartsWith("Warning: removing the last team member will also remove the team!", Ui.Answering(DialogResult.No, () => Ui.Click(form, "btnSTDeleteMember")).Single());

                // A new split is cancelled at its leader; a leader leads one split.
                Driving(() => Ui.Click(form, "btnSTAddTeam"), f => Ui.Click(f, "btnOK"));
                Assert.Equal(new[] { "Bob Lee", "Carla Wong" }, Texts(members));
                Assert.Equal("Cancel", Ui.Get<Button>(form, "btnSTDeleteMember").Text);
                Ui.Click(form, "btnSTDeleteMember");
                Assert.False(members.Visible);
                Assert.True(Ui.Get<ListView>(form, "listSTTeams").Enabled);
            }
            // In the new window the team still has only its one remaining member, so the cancelled
            // split wrote nothing.
            using (frmConfiguration form = Open("SalesTeams"))
            {
                ListView teams = Ui.Get<ListView>(form, "listSTTeams");
                Program.SelectListEntry("Jane Doe", teams);
                Assert.Equal(new[] { "Carla Wong" }, Texts(Ui.Get<ListView>(form, "listSTMembers")));
                // Deleting the team, answered Yes, clears the team list and every CTSplitMembers
                // row.
                Ui.Answering(DialogResult.Yes, () => Ui.Click(form, "btnSTDeleteTeam"));
                Assert.Empty(teams.Items);
                Assert.Equal(0, TestDb.Scalar("SELECT COUNT(*) FROM CTSplitMembers"));
            }
        }
    }
}
