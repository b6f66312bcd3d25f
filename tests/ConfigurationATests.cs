using System;
using System.Linq;
using System.Windows.Forms;
using ecmAPP;
using Xunit;

namespace ecmTests
{
    /// <summary>
    /// The configuration window's members of part A, called as its handlers call them, and the
    /// window's refusals on its part A tabs.
    /// </summary>
    public class ConfigurationATests
    {
        private static string[] Rows(ListView list)
        {
            return list.Items.Cast<ListViewItem>().Select(i => string.Join("|", i.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text))).ToArray();
        }

        [Fact]
        public void GeneralCategoriesAreListedAndRenamed()
        {
            TestDb.Reset();
            ListView list = new ListView();
            ecmContext.PopulateComissionCategoriesList(list);
            Assert.Equal(10, list.Items.Count);
            Assert.Equal("Hardware|HW", Rows(list)[0]);

            ecmContext.UpdateCommissionCategory((int)list.Items[0].Tag, "Hardware and MFP", "HWM");
            ecmContext.PopulateComissionCategoriesList(list);
            Assert.Equal("Hardware and MFP|HWM", Rows(list)[0]);
        }

        [Fact]
        public void InvoiceModesAreAddedUpdatedAndDeletedPerTypeAndGroup()
        {
            TestDb.Reset();
            ListView types = new ListView(), details = new ListView();
            ecmContext.PopulateCommissionTypeList(types, ecmContext.CommissionTypeSelection.SourceAndAwards);
            Assert.Equal(new[] { 1, 2, 3, 4, 5, 6, 20 }, types.Items.Cast<ListViewItem>().Select(i => (int)i.Tag));
            ecmContext.PopulateCommissionTypeList(types, ecmContext.CommissionTypeSelection.SourceLessVoids);
            Assert.Equal(new[] { 1, 2, 3, 4, 6 }, types.Items.Cast<ListViewItem>().Select(i => (int)i.Tag));
            ComboBox modes = new ComboBox();
            ecmContext.PopulateCommissionModeDropDown(modes, 0);
            Assert.Equal(new[] { "Revenue", "GP", "GPO" }, modes.Items.Cast<ecmReference>().Select(r => r.Name));
            Assert.Equal(-1, modes.SelectedIndex);

            ecmContext.AddInvoiceMode(1, 1, 202701, (int)ecmContext.CommissionMode.Revenue);
            ecmContext.AddInvoiceMode(1, 1, 202604, (int)ecmContext.CommissionMode.GP);
            Assert.Contains("already an invoice mode", Assert.ThrowsAny<Exception>(() => ecmContext.AddInvoiceMode(1, 1, 202604, 3)).Message);
            ecmContext.PopulateInvoiceModes(details, 1, 1);
            Assert.Equal(new[] { "202604|GP", "202701|Revenue" }, Rows(details));
            Assert.Equal(ecmContext.CommissionMode.GP, (ecmContext.CommissionMode)(int)details.Items[0].SubItems[1].Tag);

            ecmContext.UpdateInvoiceMode((int)details.Items[0].Tag, 202604, (int)ecmContext.CommissionMode.GPO);
            ecmContext.DeleteInvoiceMode((int)details.Items[1].Tag);
            ecmContext.PopulateInvoiceModes(details, 1, 1);
            Assert.Equal(new[] { "202604|GPO" }, Rows(details));
            ecmContext.PopulateInvoiceModes(details, 1, 2);
            Assert.Empty(details.Items);
        }

        [Fact]
        public void CategoryMappingsKeepACategoryPerTypeQualifierAndPeriod()
        {
            TestDb.Reset();
            string name;
            bool hasDictionary;
            ListView qualifiers = new ListView(), mappings = new ListView();
            ecmContext.CommissionTypeQualifier(20, out name, out hasDictionary);
            Assert.Equal("Ad hoc", name);
            Assert.False(hasDictionary);
            ecmContext.CommissionTypeQualifier(1, out name, out hasDictionary);
            Assert.Equal("Item category", name);
            Assert.True(hasDictionary);
            ecmContext.PopulateCommissionTypeQualifierList(qualifiers, 1);
            Assert.Equal(new[] { "Hardware|0", "Service|0", "Supplies|0" }, Rows(qualifiers));
            int supplies = (int)qualifiers.Items[2].Tag;

            ecmContext.AddCommissionTypeMappingRecord(1, supplies, 202611, (int)ecmContext.CommissionCategory.HW);
            ecmContext.AddCommissionTypeMappingRecord(1, supplies, 202701, (int)ecmContext.CommissionCategory.SUP);
            Assert.ThrowsAny<Exception>(() => ecmContext.AddCommissionTypeMappingRecord(1, supplies, 202701, 7));
            ecmContext.UpdateCommissionTypeMappingRecord(1, supplies, 202611, (int)ecmContext.CommissionCategory.OTH);
            ecmContext.PopulateCommissionMappings(1, supplies, mappings);
            Assert.Equal(new[] { "202611|Other", "202701|Supplies" }, Rows(mappings));
            Assert.Equal(202611, (int)mappings.Items[0].Tag);
            Assert.Equal(7, (int)mappings.Items[0].SubItems[1].Tag);

            ecmContext.DeleteCommissionTypeMappingRecord(1, supplies, 202611);
            ecmContext.PopulateCommissionMappings(1, supplies, mappings);
            Assert.Equal(new[] { "202701|Supplies" }, Rows(mappings));
        }

        [Fact]
        public void RateTablesKeepARateAndASupplyRateWhereTheQualifierHasOne()
        {
            TestDb.Reset();
            string name;
            bool hasDictionary;
            ListView qualifiers = new ListView(), rates = new ListView();
            ecmContext.CommissionTypeQualifier(4, out name, out hasDictionary);
            Assert.Equal("Contract code", name);
            ecmContext.PopulateCommissionTypeQualifierList(qualifiers, 4);
            Assert.Equal(new[] { "All-inclusive, supplies included|1", "Service only|0" }, Rows(qualifiers));

            ecmContext.AddRateTableRecord(4, 2, 202701, 0.1, 0.05.ToString());
            ecmContext.AddRateTableRecord(4, 2, 202612, 0.2, null);
            ecmContext.UpdateRateTableRecord(4, 2, 202612, 0.25, 0.02.ToString());
            ecmContext.PopulateRateTables(4, 2, rates);
            Assert.Equal(new[] { "202612|0.25|0.02", "202701|0.1|0.05" }, Rows(rates));
            Assert.Equal(0.02, (double)rates.Items[0].SubItems[2].Tag);

            ecmContext.UpdateRateTableRecord(4, 2, 202612, 0.3, null);
            ecmContext.DeleteRateTableRecord(4, 2, 202701);
            ecmContext.PopulateRateTables(4, 2, rates);
            Assert.Equal(new[] { "202612|0.3|" }, Rows(rates));
            Assert.Equal(0.0, (double)rates.Items[0].SubItems[2].Tag);
        }

        [Fact]
        public void SalesPeopleHaveBaseRatesAddedAndBoostRatesOnlyUpdated()
        {
            TestDb.Reset();
            ListView categories = new ListView(), rates = new ListView();
            ecmContext.PopulateSalesRepCategoryList(categories, 1);
            Assert.Equal(10, categories.Items.Count);

            ecmContext.AddSalesRepRateRecord(1, 1, 202701, 0.5);
            ecmContext.AddSalesRepRateRecord(1, 1, 202612, 0.4);
            Assert.ThrowsAny<Exception>(() => ecmContext.AddSalesRepRateRecord(1, 1, 202612, 0.3));
            // A boost, as a rule would give it.
            TestDb.Exec("INSERT INTO CTSalesRepRates (SalesRepID, CategoryID, RateTypeID, EffectiveFrom, Rate, UpdaterID, LastUpdate) VALUES (1, 1, 2, 202701, 0.05, 'ADMIN', CURRENT_TIMESTAMP)");
            ecmContext.PopulateSalesRepRates(rates, 1, 1);
            Assert.Equal(new[] { "202612|Base|0.4", "202701|Base|0.5", "202701|Boost|0.05" }, Rows(rates));
            ListViewItem boost = rates.Items[2];
            Assert.Equal(ecmContext.SalesRateTypes.Boost, (ecmContext.SalesRateTypes)(int)boost.SubItems[1].Tag);
            Assert.Equal(0.05, double.Parse(boost.SubItems[2].Text));

            ecmContext.UpdateSalesRepRateRecord(1, 1, (int)boost.SubItems[1].Tag, (int)boost.Tag, 0.1);
            ecmContext.DeleteSalesRepRateRecord(1, 1, (int)ecmContext.SalesRateTypes.Base, 202612);
            ecmContext.PopulateSalesRepRates(rates, 1, 1);
            Assert.Equal(new[] { "202701|Base|0.5", "202701|Boost|0.1" }, Rows(rates));
        }

        [Fact]
        public void SalesSplitsListLeadersMembersAndRatesAndAreRemovedWithTheirRates()
        {
            TestDb.Reset();
            ListView teams = new ListView(), members = new ListView(), rates = new ListView();
            // Jane Doe leads a split with Bob Lee and Carla Wong; Bob has a hardware rate.
            TestDb.Exec("INSERT INTO CTSplitMembers (LeaderID, MemberID, EffectiveFrom, UpdaterID, LastUpdate) VALUES (1, 2, 202701, 'ADMIN', CURRENT_TIMESTAMP), (1, 3, 202701, 'ADMIN', CURRENT_TIMESTAMP)");
            TestDb.Exec("INSERT INTO CTSplitRates (LeaderID, MemberID, CategoryID, EffectiveFrom, Rate, UpdaterID, LastUpdate) VALUES (1, 2, 1, 202701, 0.3, 'ADMIN', CURRENT_TIMESTAMP)");
            ecmContext.PopulateSplitTeamList(teams);
            Assert.Equal(new[] { "Jane Doe" }, Rows(teams));
            ecmContext.PopulateSplitLeadersList(members);
            Assert.Equal(new[] { "Bob Lee", "Carla Wong" }, Rows(members));
            ecmContext.PopulateSplitMembersList(members, (int)teams.Items[0].Tag);
            Assert.Equal(new[] { "Bob Lee", "Carla Wong" }, Rows(members));
            ecmContext.PopulateSplitMemberRates(rates, 1, (int)members.Items[0].Tag);
            Assert.Equal(new[] { "202701|Hardware|0.3" }, Rows(rates));
            Assert.Equal(0.3, (double)rates.Items[0].SubItems[2].Tag);

            ecmContext.DeleteSplitMember(1, 2);
            Assert.Equal(0, TestDb.Scalar("SELECT COUNT(*) FROM CTSplitRates"));
            ecmContext.PopulateSplitTeamList(teams);
            Assert.Single(teams.Items);
            ecmContext.DeleteSplitTeam(1);
            Assert.Equal(0, TestDb.Scalar("SELECT COUNT(*) FROM CTSplitMembers"));
            ecmContext.PopulateSplitTeamList(teams);
            Assert.Empty(teams.Items);
        }

        [Fact]
        public void ExportedSettingsImportBackOnlyBeforeAnyPeriodIsProcessed()
        {
            TestDb.Reset();
            string file = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "configa-test.ecm");
            ListView details = new ListView();
            ecmConfiguration.Instance.SaveACVMode(true, true);
            TestDb.Exec("INSERT INTO CTSalesGroups (Name, UpdaterID, LastUpdate) VALUES ('North', 'ADMIN', CURRENT_TIMESTAMP)");
            ecmContext.AddInvoiceMode(1, 2, 202701, (int)ecmContext.CommissionMode.GP);
            ecmContext.AddRateTableRecord(4, 2, 202701, 0.1, 0.05.ToString());
            using (Form form = Ui.New<frmExportSettings>((System.Drawing.Icon)null))
            {
                form.Show();
                Ui.Get<TextBox>(form, "textFileName").Text = file;
                Assert.Contains("exported to [" + file + "]", Ui.Messages(() => Ui.Click(form, "btnExport")).Single());
            }

            // Changed after the export: the North group is gone, another takes a new identity.
            TestDb.Exec("DELETE FROM CTSalesGroups WHERE GroupID = 2");
            TestDb.Exec("DELETE FROM CTInvoiceModes");
            TestDb.Exec("INSERT INTO CTSalesGroups (Name, UpdaterID, LastUpdate) VALUES ('South', 'ADMIN', CURRENT_TIMESTAMP)");
            ecmConfiguration.Instance.SaveACVMode(false, false);
            ecmContext.DeleteRateTableRecord(4, 2, 202701);

            string problem = null;
            ecmContext.ImportConfigurationSettings(file, ref problem);
            Assert.Equal("", problem);
            ecmConfiguration.Instance.Refresh();
            Assert.True(ecmConfiguration.Instance.UseACV);
            Assert.Equal(1, TestDb.Scalar("SELECT COUNT(*) FROM CTSalesGroups WHERE GroupID = 1 AND Name = 'Default'"));
            int north = TestDb.Scalar("SELECT GroupID FROM CTSalesGroups WHERE Name = 'North'");
            Assert.Equal(0, TestDb.Scalar("SELECT COUNT(*) FROM CTSalesGroups WHERE Name = 'South'"));
            ecmContext.PopulateInvoiceModes(details, 1, north);
            Assert.Equal(new[] { "202701|GP" }, Rows(details));
            ecmContext.PopulateRateTables(4, 2, details);
            Assert.Equal(new[] { "202701|0.1|0.05" }, Rows(details));

            TestDb.Exec("INSERT INTO CTCommissionPeriods (CommissionPeriod, StateID, UpdaterID, LastUpdate) VALUES (202701, 1, 'ADMIN', CURRENT_TIMESTAMP)");
            Assert.Contains("before any commission period is processed", Assert.ThrowsAny<Exception>(() => ecmContext.ImportConfigurationSettings(file, ref problem)).Message);
        }

        [Fact]
        public void CommissionRepsListThePeriodsInvoicesAndReassignOne()
        {
            TestDb.Reset();
            TestDb.Payable(4, 1, 10, ecmContext.CommissionStatus.Eligible);
            TestDb.Payable(5, 2, 10, ecmContext.CommissionStatus.Eligible);
            using (Form form = Ui.New<frmCommissionReps>(202612, (System.Drawing.Icon)null))
            {
                form.Show();
                ListView invoices = Ui.Get<ListView>(form, "listInvoices");
                Func<string[]> rows = () => invoices.Items.Cast<ListViewItem>().Select(i => i.Text + "|" + i.SubItems[2].Text + "|" + i.SubItems[3].Text).ToArray();
                Assert.Equal(new[] { "INV-1004|Acme Dental|Jane Doe", "INV-1005|Birch and Co Accountants|Bob Lee" }, rows());
                Assert.False(Ui.Get<Button>(form, "btnReassign").Enabled);

                // The reassignment dialog: Carla Wong as the new rep, confirmed.
                Timer timer = new Timer { Interval = 50 };
                timer.Tick += (sender, e) =>
                {
                    frmReassignInvoice dialog = Application.OpenForms.OfType<frmReassignInvoice>().FirstOrDefault();
                    if (dialog != null)
                    {
                        timer.Stop();
                        Program.SelectDropDownItem("Carla Wong", Ui.Get<ComboBox>(dialog, "comboNewSalesPerson"));
                        Ui.Answering(DialogResult.Yes, () => Ui.Click(dialog, "btnReassignInvoice"));
                    }
                };
                invoices.Items[0].Selected = true;
                timer.Start();
                Ui.Click(form, "btnReassign");
                timer.Dispose();
                Assert.Equal("INV-1004|Acme Dental|Carla Wong", rows()[0]);
            }
        }

        [Fact]
        public void ConfigurationWindowRefusesARateOutsideZeroToOneAndDeletingTheLastEntry()
        {
            TestDb.Reset();
            using (frmConfiguration form = new frmConfiguration(null))
            {
                form.Show();
                TabControl tabs = Ui.Get<TabControl>(form, "tabConfigurationBasic");
                Action<string> enter = page =>
                {
                    tabs.SelectedTab = Ui.Get<TabPage>(form, page);
                    Ui.Call(form, page + "_Enter", form, EventArgs.Empty);
                };

                enter("RateTables");
                Ui.Get<ListView>(form, "listRTCommissionType").Items[0].Selected = true;
                Ui.Get<ListView>(form, "listRTQualifier").Items[0].Selected = true;
                Ui.Get<DG.Controls.DGCalc>(form, "dgCalcRTRate").NumericValue = 1.5;
                Assert.Equal("Commission rate must be between 0.0 and 1.0!", Ui.Messages(() => Ui.Click(form, "btnRTAdd")).Single());
                Ui.Get<DG.Controls.DGCalc>(form, "dgCalcRTRate").NumericValue = 0.15;
                Assert.Empty(Ui.Messages(() => Ui.Click(form, "btnRTAdd")));
                Ui.Get<ListView>(form, "listRTRates").Items[0].Selected = true;
                Assert.Equal("Cannot delete the last rate record!", Ui.Messages(() => Ui.Click(form, "btnRTDelete")).Single());

                enter("SalesPeople");
                Ui.Get<ListView>(form, "listSRReps").Items[0].Selected = true;
                Ui.Get<ListView>(form, "listSRCategory").Items[0].Selected = true;
                Ui.Get<DG.Controls.DGCalc>(form, "dgCalcSRRate").NumericValue = 0.3;
                Assert.Empty(Ui.Messages(() => Ui.Click(form, "btnSRAdd")));
                Ui.Get<ListView>(form, "listSRRates").Items[0].Selected = true;
                Assert.Equal("Cannot remove the last entry in the list!", Ui.Messages(() => Ui.Click(form, "btnSRDelete")).Single());
                Assert.Equal(new[] { 1, 1 }, new[] { TestDb.Scalar("SELECT COUNT(*) FROM CTRateTables WHERE Rate = 0.15"), TestDb.Scalar("SELECT COUNT(*) FROM CTSalesRepRates WHERE Rate = 0.3") });
            }
        }
    }
}
