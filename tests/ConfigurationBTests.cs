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
