using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ecmAPP;
using Xunit;

namespace ecmTests
{
    /// <summary>frmConfiguration's tabs Sales Splits to Recurring Ad Hocs, through the calls their handlers make.</summary>
    public class ConfigurationBTests
    {
        private static List<int> Tags(ListView list)
        {
            return list.Items.Cast<ListViewItem>().Select(i => (int)i.Tag).ToList();
        }

        [Fact]
        public void SalesSplitsTakeNewMembersAndOneRatePerCategoryAndPeriod()
        {
            TestDb.Reset();
            ListView members = new ListView(), rates = new ListView();
            ecmContext.PopulateNewSplitMembersList(members, 1);
            Assert.Equal(new[] { 2, 3 }, Tags(members));     // Lee, Wong; not the leader
            ecmContext.AddSplitForMember(1, 2, 202601);
            Assert.Throws<Exception>(() => ecmContext.AddSplitForMember(1, 2, 202602));
            ecmContext.PopulateNewSplitMembersList(members, 1);
            Assert.Equal(new[] { 3 }, Tags(members));
            ecmContext.PopulateSplitMembersList(members, 1);
            Assert.Equal(new[] { 2 }, Tags(members));

            ecmContext.AddTeamSplitRecord(1, 2, 1, 202601, 0.25);
            ecmContext.AddTeamSplitRecord(1, 2, 1, 202607, 0.5);
            Assert.Equal("There is already a split rate for this category effective from that period!",
                         Assert.Throws<Exception>(() => ecmContext.AddTeamSplitRecord(1, 2, 1, 202607, 0.4)).Message);
            ecmContext.UpdateSplitRecord(1, 2, 1, 202607, 0.3);
            ecmContext.DeleteSplitRecord(1, 2, 1, 202601);
            ecmContext.PopulateSplitMemberRates(rates, 1, 2);
            Assert.Equal(new object[] { "202607", 1, 0.3 }, new object[] { rates.Items[0].Text, rates.Items[0].SubItems[1].Tag, rates.Items[0].SubItems[2].Tag });
            Assert.Single(rates.Items);
        }

        [Fact]
        public void SalesTeamsAreDefinedWithTheirMembersAndThresholds()
        {
            TestDb.Reset();
            using (frmTeamDefinition form = Ui.New<frmTeamDefinition>(new object[] { null }))
            {
                form.Show();
                Assert.Equal("You must enter a team name!", Ui.Messages(() => Ui.Click(form, "btnOK")).Single());
                Ui.Get<TextBox>(form, "textTeamName").Text = "North";
                Ui.Get<ListView>(form, "listManager").Items[0].Selected = true;      // Jane Doe
                Assert.Empty(Ui.Messages(() => Ui.Click(form, "btnOK")));
                Assert.Equal(DialogResult.OK, form.DialogResult);
            }
            using (frmTeamDefinition form = Ui.New<frmTeamDefinition>(new object[] { null }))
            {
                form.Show();
                Ui.Get<TextBox>(form, "textTeamName").Text = "North";
                Assert.Equal("Team not added: There already is a sales team named North!", Ui.Messages(() => Ui.Click(form, "btnOK")).Single());
            }
            ListView teams = new ListView(), members = new ListView(), details = new ListView();
            ecmContext.PopulateSalesTeamList(teams);
            int team = (int)teams.Items[0].Tag;
            ecmContext.UpdateSalesTeamDetails(team, 2, (int)ecmContext.CommissionMode.GP, false);
            ecmContext.PopulateSalesTeamList(teams);
            ListViewItem.ListViewSubItemCollection row = teams.Items[0].SubItems;
            Assert.Equal(new object[] { "Bob Lee", 2, ecmContext.CommissionMode.GP, false }, new object[] { row[1].Text, row[1].Tag, (ecmContext.CommissionMode)(int)row[3].Tag, row[4].Tag });

            ecmContext.PopulateSalesTeamMembersList(members, team, true);
            Assert.Equal(new[] { 1, 3 }, Tags(members));      // not the manager
            ecmContext.AddSalesTeamMember(team, 1);
            ecmContext.AddSalesTeamMember(team, 3);
            Assert.Throws<Exception>(() => ecmContext.AddSalesTeamMember(team, 3));
            ecmContext.PopulateSalesTeamMembersList(members, team);
            int doe = (int)members.Items[0].Tag, wong = (int)members.Items[1].Tag;

            ecmContext.AddSalesTeamMemberDetails(doe, 202601, 1, 1000, 50);
            Assert.Equal("There is already a threshold for this category effective from that period!",
                         Assert.Throws<Exception>(() => ecmContext.AddSalesTeamMemberDetails(doe, 202601, 1, 2000, 60)).Message);
            ecmContext.AddSalesTeamMemberDetails(doe, 202601, 2, 500, 20);
            ecmContext.UpdateSalesTeamMemberDetails(doe, 202601, 1, 1500, 55);
            ecmContext.DeleteSalesTeamMemberDetails(doe, 202601, 2);
            ecmContext.PopulateSalesTeamMemberDetailsList(details, doe);
            Assert.Equal(new object[] { 202601, 1, 1500.0, 55.0 }, new object[] { details.Items[0].Tag, details.Items[0].SubItems[1].Tag, details.Items[0].SubItems[2].Tag, details.Items[0].SubItems[3].Tag });
            Assert.Single(details.Items);

            ecmContext.AddSalesTeamMemberDetails(wong, 202601, 1, 1000, 50);
            ecmContext.DeleteSalesTeamMember(team, wong);
            ecmContext.PopulateSalesTeamMembersList(members, team);
            Assert.Equal(new[] { doe }, Tags(members));
            ecmContext.DeleteSalesTeam(team);
            Assert.Equal(0, TestDb.Scalar("SELECT COUNT(*) FROM CTSalesTeams") + TestDb.Scalar("SELECT COUNT(*) FROM CTSalesTeamMembers") + TestDb.Scalar("SELECT COUNT(*) FROM CTSalesTeamTargets"));
        }

        [Fact]
        public void CommissionRulesKeepTheirSettingsSalesRepsAndRates()
        {
            TestDb.Reset();
            SetWeeklyPeriods();
            ComboBox types = new ComboBox(), queries = new ComboBox();
            ecmContext.PopulateRuleTypesDropDown(types);
            ecmContext.PopulateRuleQueriesDropDown(queries);
            Assert.Equal(new[] { 1, 2, 3 }, types.Items.Cast<ecmReference>().Select(r => r.ID));
            Assert.NotEmpty(queries.Items);

            ecmContext.AddCommissionRule(ecmContext.RuleType.Quota, "Printers", -1, 0, true, false, false, 3, 1, 202601, 0, -1.0);
            ecmContext.AddCommissionRule(ecmContext.RuleType.ContextEligibility, "Invoices", 1, 0, false, false, false, 1, 0, 202603, 202612, -1.0);
            ListView rules = new ListView();
            ecmContext.PopulateCommissionRuleList(rules);
            Assert.Equal(new[] { "Invoices", "Printers" }, rules.Items.Cast<ListViewItem>().Select(i => i.Text));
            ecmCommissionRule ce = (ecmCommissionRule)rules.Items[0].Tag, quota = (ecmCommissionRule)rules.Items[1].Tag;
            Assert.Equal(new object[] { 1, 1, 2026, 3, 2026, 12, false }, new object[] { ce.TypeID, ce.SQLID, ce.EffectiveFromYear, ce.EffectiveFromPeriod, ce.EffectiveToYear, ce.EffectiveToPeriod, ce.NeverExpires });
            Assert.Equal(new object[] { 0, true, true, false, -1.0 }, new object[] { quota.SQLID, quota.NeverExpires, quota.UseSumOfRevenue, quota.UseExernalActivity, quota.Hurdle });

            Assert.Equal(4, ecmContext.CommissionPeriodsInRulePeriod(3));     // a monthly rule holds 4 weekly periods
            ecmContext.AddCommissionRuleRateEntry(quota.ID, 1000, 0.02, -1, -1, 4);

            // A shorter rule period caps the boost periods; a null name keeps the name.
            ecmContext.UpdateCommissionRule(quota.ID, null, 2, 202601, 202652, 1, 0, 0, false, true, false, -1.0, true);
            ecmContext.PopulateCommissionRuleList(rules);
            quota = (ecmCommissionRule)rules.Items[1].Tag;
            Assert.Equal(new object[] { "Printers", 2, 202652, true }, new object[] { quota.Name, quota.PeriodTypeID, quota.EffectiveTo, quota.UseSumOfGP });
            Assert.Equal(2, TestDb.Scalar("SELECT PeriodCount FROM CTCommissionRuleRates WHERE Threshold = 1000"));

            ListView reps = new ListView();
            ecmContext.PopulateSalesReps(reps);
            ecmContext.UpdateCommissionRuleSalesReps(quota.ID, new List<int> { 1, 3 });
            ecmContext.IndicateCommissionRuleSalesReps(quota.ID, reps);
            Assert.Equal(new[] { 1, 3 }, reps.Items.Cast<ListViewItem>().Where(i => i.Selected).Select(i => (int)i.Tag).OrderBy(i => i));

            ecmContext.DeleteCommissionRule(quota.ID);
            Assert.Equal(0, TestDb.Scalar("SELECT COUNT(*) FROM CTCommissionRuleRates") + TestDb.Scalar("SELECT COUNT(*) FROM CTCommissionRuleSalesReps"));
            ecmContext.PopulateCommissionRuleList(rules);
            Assert.Single(rules.Items);
        }

        [Fact]
        public void ContractualDatesAreKeptOncePerContractOfTheHost()
        {
            TestDb.Reset();
            Assert.Equal("There is no contract number (major) [CT-9999]!", Assert.Throws<Exception>(() => ecmContext.ValidateContractMajor("CT-9999", true)).Message);
            ecmContext.ValidateContractMajor("CT-2001", true);
            ecmContext.CreateContractBaseDateRecord("CT-2001", new DateTime(2024, 3, 1, 10, 30, 0));
            Assert.Throws<Exception>(() => ecmContext.ValidateContractMajor("CT-2001", true));
            ecmContext.ValidateContractMajor("CT-2001", false);       // a reassignment may name it
            ecmContext.UpdateContractBaseDateRecord("CT-2001", new DateTime(2024, 2, 1));
            ListView list = new ListView();
            ecmContext.PopulateContractBaseDateList(list);
            Assert.Equal(new object[] { "CT-2001", new DateTime(2024, 2, 1) }, new object[] { list.Items[0].Text, list.Items[0].SubItems[1].Tag });
            ecmContext.DeleteContractBaseDateRecord("CT-2001");
            ecmContext.PopulateContractBaseDateList(list);
            Assert.Empty(list.Items);
        }

        [Fact]
        public void ContractAgeTablesHoldOneTablePerTypeAndPeriodAndOneRatePerAge()
        {
            TestDb.Reset();
            ListView codes = new ListView(), tables = new ListView(), rates = new ListView();
            ecmContext.PopulateContractCodesList(codes);
            Assert.Equal(new[] { 2, 1 }, Tags(codes));      // by description
            ecmContext.AddContractAgeTable(1, 202601);
            ecmContext.AddContractAgeTable(1, 202701);
            Assert.Throws<Exception>(() => ecmContext.AddContractAgeTable(1, 202701));
            ecmContext.PopulateContractAgeTablesList(tables);
            ListViewItem later = tables.Items[1];
            Assert.Equal(new object[] { "Service only", 202701, 1 }, new object[] { later.Text, later.SubItems[1].Tag, later.SubItems[2].Tag });
            Assert.Throws<Exception>(() => ecmContext.UpdateContractAgeTable((int)later.Tag, 1, 202601));
            ecmContext.UpdateContractAgeTable((int)later.Tag, 1, 202607);

            int table = (int)tables.Items[0].Tag;
            ecmContext.AddContractAgeRate(table, 0, 0.05);
            ecmContext.AddContractAgeRate(table, 12, 0.03);
            Assert.Equal("There is already a rate for an age of 12 months!", Assert.Throws<Exception>(() => ecmContext.AddContractAgeRate(table, 12, 0.02)).Message);
            ecmContext.PopulateContractAgeRatesList(rates, table);
            ecmContext.UpdateContractAgeRate((int)rates.Items[1].Tag, table, 24, 0.02);
            Assert.Throws<Exception>(() => ecmContext.UpdateContractAgeRate((int)rates.Items[1].Tag, table, 0, 0.02));
            ecmContext.DeleteContractAgeRate((int)rates.Items[0].Tag);
            ecmContext.PopulateContractAgeRatesList(rates, table);
            Assert.Equal(new object[] { "24", 0.02 }, new object[] { rates.Items.Cast<ListViewItem>().Single().Text, rates.Items[0].SubItems[1].Tag });

            ecmContext.DeleteContractAgeTable(table);
            ecmContext.PopulateContractAgeTablesList(tables);
            Assert.Equal(new object[] { 1, 202607, 0 }, new object[] { tables.Items.Count, tables.Items[0].SubItems[1].Tag, TestDb.Scalar("SELECT COUNT(*) FROM CTContractAgeRates") });
        }

        [Fact]
        public void ContractReassignmentsNameARepAndARateAdjustmentFromADate()
        {
            TestDb.Reset();
            ecmContext.CreateContractReassignmentRecord("CT-2002", new DateTime(2026, 7, 1, 9, 0, 0), -0.5, 3);
            ListView list = new ListView();
            ecmContext.PopulateContractReassignmentsList(list);
            ListViewItem item = list.Items[0];
            Assert.Equal(new object[] { "CT-2002", new DateTime(2026, 7, 1), "Carla Wong", 3, -0.5 },
                         new object[] { item.Text, item.SubItems[1].Tag, item.SubItems[2].Text, item.SubItems[2].Tag, item.SubItems[3].Tag });
            ecmContext.UpdateContractReassignment((int)item.Tag, new DateTime(2026, 8, 1), 0.25, 1);
            ecmContext.PopulateContractReassignmentsList(list);
            Assert.Equal(new object[] { new DateTime(2026, 8, 1), "Jane Doe", 0.25 }, new object[] { list.Items[0].SubItems[1].Tag, list.Items[0].SubItems[2].Text, list.Items[0].SubItems[3].Tag });
            ecmContext.DeleteContractReassignment((int)list.Items[0].Tag);
            ecmContext.PopulateContractReassignmentsList(list);
            Assert.Empty(list.Items);
        }

        [Fact]
        public void RecurringAdHocsKeepARepAmountPeriodsAndAnOptionalInvoice()
        {
            TestDb.Reset();
            ecmContext.CreateRecurringAdHocRecord(2, "Car allowance", (DG.DB.currency)150.0, -1, 202601, 202612);
            ecmContext.CreateRecurringAdHocRecord(1, "Install bonus", (DG.DB.currency)75.5, 8, 202701, 202703);
            ListView list = new ListView();
            ecmContext.PopulateRecurringAdHocsList(list);
            ListViewItem car = list.Items[0], bonus = list.Items[1];
            Assert.Equal(new object[] { "Car allowance", "Bob Lee", 2, (DG.DB.currency)150.0, 202601, 202612, -1 },
                         new object[] { car.SubItems[1].Text, car.SubItems[2].Text, car.SubItems[2].Tag, car.SubItems[3].Tag, car.SubItems[4].Tag, car.SubItems[5].Tag, car.SubItems[6].Tag });
            Assert.Equal(new object[] { "INV-1008", 8 }, new object[] { bonus.SubItems[6].Text, bonus.SubItems[6].Tag });

            ecmContext.UpdateRecurringAdHocRecord((int)bonus.Tag, 3, "Install bonus", (DG.DB.currency)80.0, -1, 202701, 202706);
            ecmContext.DeleteRecurringAdHocRecord((int)car.Tag);
            ecmContext.PopulateRecurringAdHocsList(list);
            bonus = list.Items.Cast<ListViewItem>().Single();
            Assert.Equal(new object[] { 3, (DG.DB.currency)80.0, 202706, -1 }, new object[] { bonus.SubItems[2].Tag, bonus.SubItems[3].Tag, bonus.SubItems[5].Tag, bonus.SubItems[6].Tag });
        }

        private static void SetWeeklyPeriods()
        {
            TestDb.Exec("UPDATE CTConfig SET FrequencyID = 1");
            typeof(ecmConfiguration).GetField("_instance", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
        }

        [Fact]
        public void RuleRatesTakeOneRewardPerThresholdAndRateBoostsOnlyForACategory()
        {
            TestDb.Reset();
            SetWeeklyPeriods();
            ecmContext.AddCommissionRule(ecmContext.RuleType.Quota, "Printers", -1, 0, true, false, false, 3, 0, 202601, 0, -1.0);
            ListView rules = new ListView();
            ecmContext.PopulateCommissionRuleList(rules);
            using (frmRuleRates form = Ui.New<frmRuleRates>((ecmCommissionRule)rules.Items[0].Tag, null))
            {
                form.Show();
                ListView list = Ui.Get<ListView>(form, "listRuleRates");
                Assert.Equal(4, (int)Ui.Get<NumericUpDown>(form, "nudEffectivePeriods").Maximum);
                Ui.Get<TextBox>(form, "textThreshold").Text = "1000";
                Ui.Get<RadioButton>(form, "radioRateAdjustment").Checked = true;
                Ui.Get<TextBox>(form, "textReward").Text = "0.02";
                Assert.Contains("unless the rule is associated with a specific commission category", Ui.Messages(() => Ui.Click(form, "btnCreate")).Single());

                Ui.Get<RadioButton>(form, "radioDollar").Checked = true;
                Ui.Get<TextBox>(form, "textReward").Text = "50";
                Assert.Empty(Ui.Messages(() => Ui.Click(form, "btnCreate")));
                Ui.Get<TextBox>(form, "textThreshold").Text = "1000";
                Ui.Get<TextBox>(form, "textReward").Text = "60";
                Assert.Equal("Entry not added: There already is an entry for this threshold!", Ui.Messages(() => Ui.Click(form, "btnCreate")).Single());

                list.Items[0].Selected = true;
                Assert.Equal("50.00", Ui.Get<TextBox>(form, "textReward").Text);
                Ui.Get<RadioButton>(form, "radioPercentage").Checked = true;
                Ui.Get<TextBox>(form, "textReward").Text = "5";
                Assert.Empty(Ui.Messages(() => Ui.Click(form, "btnUpdate")));
                Assert.Equal(new object[] { 1000.0, 3, "5.0" }, new object[] { list.Items[0].Tag, list.Items[0].SubItems[1].Tag, list.Items[0].SubItems[2].Text });

                list.Items[0].Selected = true;
                Ui.Answering(DialogResult.Yes, () => Ui.Click(form, "btnDelete"));
                Assert.Empty(list.Items);
            }
        }
    }
}
