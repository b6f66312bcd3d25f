/*
 * Drives the configuration window's Sales Splits, Sales Teams, External Activities, Commission
 * Rules, Recurring Ad Hocs and contract tabs the way a user would, together with the team
 * definition, rule rates and period dialogs those tabs open, and checks both the lists on screen
 * and rows in the test database. Every test first resets the database and then opens the window on
 * one tab through Open. It then fills controls, presses buttons, and captures or answers message
 * boxes through the Ui helpers. Several tests close and reopen the window through Reopen and read
 * the lists again, so saved data is checked in a new window instance. Rows are picked through
 * Select, which replaces any earlier selection, and periods are set through SetPeriod, which
 * splits a year * 100 + n value across its two controls.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using DG.Controls;
using ecmAPP;
using Xunit;

namespace ecmTests
{
    /// <summary>
    /// frmConfiguration's tabs Sales Splits (its member handling) to Contract Reassigns, driven as a
    /// user drives them: the window opened on the tab, controls set, buttons pressed.
    /// </summary>
    public class ConfigurationTeamsRulesContractsTests
    {
        /// <summary>Opens the configuration window on a tab; the advanced tabs behind the Advanced button.</summary>
        private static frmConfiguration Open(string tab)
        {
            // The window is shown first. The tab is then looked for among the basic tabs, and the
            // Advanced button is pressed only when the tab is missing there, after which the
            // advanced tab control is searched instead.
            frmConfiguration form = new frmConfiguration(null);
            form.Show();
            TabControl tabs = Ui.Get<TabControl>(form, "tabConfigurationBasic");
            if (!tabs.TabPages.ContainsKey(tab))
            {
                Ui.Click(form, "btnConfigMode");
                tabs = Ui.Get<TabControl>(form, "tabConfigurationAdvanced");
            }
            tabs.SelectedTab = tabs.TabPages[tab];
            return form;
        }

        /// <summary>
        /// Closes the window and opens a fresh one on the same tab, so later checks run against a
        /// new instance rather than the controls that made the edits. Callers must keep the
        /// returned window and look its controls up again, because earlier references belong to the
        /// closed one.
        /// </summary>
        private static frmConfiguration Reopen(frmConfiguration form, string tab)
        {
            form.Close();
            return Open(tab);
        }

        /// <summary>Selects the rows with these texts, and only those.</summary>
        private static void Select(ListView list, params string[] texts)
        {
            // Every row is visited and assigned, so rows not named lose any earlier selection. An
            // empty texts array clears the selection, and rows that share a text are all selected.
            // Only each row's main text is matched, never its subitems.
            foreach (ListViewItem item in list.Items)
                item.Selected = texts.Contains(item.Text);
        }

        /// <summary>Sets a year box and its period drop-down to a period (year * 100 + n).</summary>
        private static void SetPeriod(Form form, string year, string combo, int period)
        {
            // Integer division and remainder split the period: 202707 gives year 2027 and index 7
            // - 1 = 6, the seventh drop-down entry. The n part must lie between 1 and the
            // drop-down's item count. An n of 0 gives index -1, which clears the selection, and a
            // larger n makes the index assignment throw.
            Ui.Get<NumericUpDown>(form, year).Value = period / 100;
            Ui.Get<ComboBox>(form, combo).SelectedIndex = period % 100 - 1;
        }

        private static void SetWeeklyPeriods()
        {
            // The statement has no WHERE clause, so every CTConfig row changes. The refresh comes
            // after the update so that the configuration instance is reloaded with the new
            // frequency. Tests that call this go on to expect 4 periods in a monthly rule.
            TestDb.Exec("UPDATE CTConfig SET FrequencyID = 1");
            ecmConfiguration.Instance.Refresh();
        }

        private static int Count(string table)
        {
            // The table name is joined into the statement text, so only literal table names from
            // these tests are passed. The result is the row count as TestDb.Scalar returns it.
            return TestDb.Scalar("SELECT COUNT(*) FROM " + table);
        }

        /// <summary>
        /// Covers the whole Sales Splits flow: a split is created, members are added over several
        /// clicks, and rate rows are added, updated and deleted. The result is checked after
        /// reopening, along with the split's start period in the database.
        /// </summary>
        [Fact]
        public void SalesSplitsTabAddsASplitItsMembersAndTheirRates()
        {
            TestDb.Reset();
            frmConfiguration form = Open("SalesTeams");
            ListView members = Ui.Get<ListView>(form, "listSTMembers"), rates = Ui.Get<ListView>(form, "listSTDetails");
            Ui.Answering(DialogResult.OK, () => Ui.Click(form, "btnSTAddTeam"));      // from the current period
            // The leader is picked and the add-member button pressed. That click fills the member
            // list with candidates, and the asserted rows show the leader left out.
            Select(members, "Jane Doe");
            Ui.Click(form, "btnSTAddMember");
            Assert.Equal(new[] { "Bob Lee", "Carla Wong" }, Ui.Rows(members));          // not the leader
            Select(members, "Bob Lee");
            // With one candidate picked, the add button reports the new split in exactly one
            // message. Single fails the test on zero or on several messages.
            Assert.Equal("New split and members added; edit to define actual splits.", Ui.Messages(() => Ui.Click(form, "btnSTAddMember")).Single());
            // Pressing the button again, with its dialog answered OK, lists the candidates anew
            // without the member just added.
            Ui.Answering(DialogResult.OK, () => Ui.Click(form, "btnSTAddMember"));
            Assert.Equal(new[] { "Carla Wong" }, Ui.Rows(members));
            Select(members, "Carla Wong");
            // The last candidate is added the same way; its message is captured and not checked.
            Ui.Messages(() => Ui.Click(form, "btnSTAddMember"));

            // Two Hardware rate rows are added for the same member. The later one is then changed
            // from 0.4 to 0.35 and the earlier one is deleted, and the reopened list confirms both
            // steps.
            Select(members, "Bob Lee");
            Ui.Get<ComboBox>(form, "comboSTCategory").SelectedIndex = 0;                    // Hardware
            SetPeriod(form, "nudSTYear", "comboSTPeriod", 202701);
            Ui.Get<DGCalc>(form, "dgCalcSTSplitRate").NumericValue = 0.25;
            Ui.Click(form, "btnSTAddDetails");
            Ui.Get<ComboBox>(form, "comboSTCategory").SelectedIndex = 0;
            SetPeriod(form, "nudSTYear", "comboSTPeriod", 202707);
            Ui.Get<DGCalc>(form, "dgCalcSTSplitRate").NumericValue = 0.4;
            Ui.Click(form, "btnSTAddDetails");
            Select(rates, "202707");
            Ui.Get<DGCalc>(form, "dgCalcSTSplitRate").NumericValue = 0.35;
            Ui.Click(form, "btnSTUpdateDetails");
            // Deleting the 202701 row is allowed here because another row remains. The next test
            // shows that the last row cannot be deleted.
            Select(rates, "202701");
            Ui.Click(form, "btnSTDeleteDetails");

            // In the reopened window the leader is picked before its members are read, and a
            // member before its rate rows are read, in the order a user would go.
            form = Reopen(form, "SalesTeams");
            ListView teams = Ui.Get<ListView>(form, "listSTTeams");
            members = Ui.Get<ListView>(form, "listSTMembers");
            Assert.Equal(new[] { "Jane Doe" }, Ui.Rows(teams));
            Select(teams, "Jane Doe");
            Assert.Equal(new[] { "Bob Lee", "Carla Wong" }, Ui.Rows(members));
            Select(members, "Bob Lee");
            Assert.Equal(new[] { "202707|Hardware|0.35" }, Ui.Rows(Ui.Get<ListView>(form, "listSTDetails")));
            // The earliest EffectiveFrom for leader ID 1 must equal the commission period of
            // today's date, which matches the OK answer given when the split was added.
            Assert.Equal(ecmContext.CommissionPeriodForDate(DateTime.Now), TestDb.Scalar("SELECT MIN(EffectiveFrom) FROM CTSplitMembers WHERE LeaderID = 1"));
            form.Close();
        }

        /// <summary>
        /// Starts from a seeded split with one Hardware rate row and checks four refusals: deleting
        /// the only row, updating with no change, adding a second rate for the same category and
        /// period, and adding an oversized rate.
        /// </summary>
        [Fact]
        public void SalesSplitRatesKeepTheLastRowAndOneRatePerCategoryAndPeriod()
        {
            TestDb.Reset();
            // Seeded through ecmContext, so the tab opens on existing data: a split for IDs 1 and
            // 2 from 202601 with one 0.25 Hardware rate.
            ecmContext.AddSplitForMember(1, 2, 202601);
            ecmContext.AddTeamSplitRecord(1, 2, (int)ecmContext.CommissionCategory.HW, 202601, 0.25);
            frmConfiguration form = Open("SalesTeams");
            Select(Ui.Get<ListView>(form, "listSTTeams"), "Jane Doe");
            Select(Ui.Get<ListView>(form, "listSTMembers"), "Bob Lee");
            ListView rates = Ui.Get<ListView>(form, "listSTDetails");
            DGCalc rate = Ui.Get<DGCalc>(form, "dgCalcSTSplitRate");
            Select(rates, "202601");
            Assert.Equal("Cannot delete the last entry!", Ui.Messages(() => Ui.Click(form, "btnSTDeleteDetails")).Single());
            // The rate is moved away and then back, so the control has been edited but ends on the
            // stored value. The update must then see no change and refuse.
            rate.NumericValue = 0.3;
            rate.NumericValue = 0.25;
            Assert.Equal("Cannot update: no changes in split rates!", Ui.Messages(() => Ui.Click(form, "btnSTUpdateDetails")).Single());

            rates.SelectedItems.Clear();                                             // a new entry for the same key
            Ui.Get<ComboBox>(form, "comboSTCategory").SelectedIndex = 0;
            SetPeriod(form, "nudSTYear", "comboSTPeriod", 202601);
            rate.NumericValue = 0.3;
            Assert.Equal("There is already a split rate for this category effective from that period!", Ui.Messages(() => Ui.Click(form, "btnSTAddDetails")).Single());
            // Switching to the second category avoids the duplicate refusal, so the rate of
            // 1000000 is what gets refused. StartsWith allows more text after the first part of
            // the message.
            Ui.Get<ComboBox>(form, "comboSTCategory").SelectedIndex = 1;
            rate.NumericValue = 1000000;
            Assert.StartsWith("Split Rate value is too large!", Ui.Messages(() => Ui.Click(form, "btnSTAddDetails")).Single());
            // None of the refused actions changed the list: the seeded row is still the only one.
            Assert.Equal(new[] { "202601|Hardware|0.25" }, Ui.Rows(rates));
            form.Close();
        }

        /// <summary>
        /// Builds a sales team through the definition dialog, then edits its manager, reference and
        /// reward kind on the tab. It adds two members and a threshold, checks all of this after
        /// reopening, and deletes a member and then the team.
        /// </summary>
        [Fact]
        public void SalesTeamsTabDefinesATeamItsMembersAndTheirThresholds()
        {
            TestDb.Reset();
            frmConfiguration form = Open("ManagementTeams");
            ListView teams = Ui.Get<ListView>(form, "listMTTeams"), members = Ui.Get<ListView>(form, "listMTMembers"), manager = Ui.Get<ListView>(form, "listMTManager");
            // Driving runs the first argument's steps on the frmTeamDefinition that the second
            // argument's add-team click opens.
            Ui.Driving<frmTeamDefinition>(d =>
            {
                Ui.Get<TextBox>(d, "textTeamName").Text = "North";
                Select(Ui.Get<ListView>(d, "listManager"), "Jane Doe");
                Program.SelectDropDownItem((int)ecmContext.CommissionMode.GP, Ui.Get<ComboBox>(d, "comboReference"));
                Ui.Get<RadioButton>(d, "radioDollars").Checked = true;
                Ui.Click(d, "btnOK");
            }, () => Ui.Click(form, "btnMTAddTeam"));
            // Each team row reads name, manager, mode code, mode description and reward kind, as
            // the asserted text shows.
            Assert.Equal(new[] { "North|Jane Doe|GP|Gross profit|Dollars" }, Ui.Rows(teams));

            Select(teams, "North");
            // Edit details loads the selected team into the tab's controls. The assert checks that
            // the stored manager and the GP reference are shown before they are changed.
            Ui.Click(form, "btnMTEditDetails");
            Assert.Equal(new[] { true, true }, new[] { manager.Items[0].Selected, Ui.Get<RadioButton>(form, "radioMTRefGP").Checked });
            Select(manager, "Bob Lee");
            Ui.Get<RadioButton>(form, "radioMTRefGPO").PerformClick();
            Ui.Get<RadioButton>(form, "radioMTRewPercentage").PerformClick();
            Ui.Click(form, "btnMTUpdateTeamDetails");
            Assert.Equal(new[] { "North|Bob Lee|GPO|Gross Profit outcost|Percentage" }, Ui.Rows(teams));

            Select(teams, "North");
            Ui.Click(form, "btnMTAddMember");
            Assert.Equal(new[] { "Jane Doe", "Carla Wong" }, Ui.Rows(members));        // not the manager
            // Two candidates picked together are added by one click, with a single message for
            // both.
            Select(members, "Jane Doe", "Carla Wong");
            Assert.Equal("New Sales Team member(s) added; edit to define details.", Ui.Messages(() => Ui.Click(form, "btnMTAddMember")).Single());
            Select(members, "Jane Doe");
            Ui.Get<ComboBox>(form, "comboMTDetailCategory").SelectedIndex = 0;
            SetPeriod(form, "nudMTDetailYear", "comboMTDetailPeriod", 202701);
            Ui.Get<DGCalc>(form, "dgCalcMTDetailThreshold").NumericValue = 1000;
            Ui.Get<DGCalc>(form, "dgCalcMTDetailReward").NumericValue = 50;
            Ui.Click(form, "btnMTAddDetails");
            // The threshold row is picked by its period text before the update. The update changes
            // its threshold from 1000 to 1500 and keeps the reward of 50.
            Select(Ui.Get<ListView>(form, "listMTMemberDetails"), "202701");
            Ui.Get<DGCalc>(form, "dgCalcMTDetailThreshold").NumericValue = 1500;
            Ui.Click(form, "btnMTUpdateDetails");

            form = Reopen(form, "ManagementTeams");
            teams = Ui.Get<ListView>(form, "listMTTeams");
            members = Ui.Get<ListView>(form, "listMTMembers");
            Select(teams, "North");
            Select(members, "Jane Doe");
            // Amounts come back formatted with thousands separators and two decimals.
            Assert.Equal(new[] { "202701|Hardware|1,500.00|50.00" }, Ui.Rows(Ui.Get<ListView>(form, "listMTMemberDetails")));
            Select(members, "Carla Wong");
            // Each delete asks for confirmation, which is answered Yes here.
            Ui.Answering(DialogResult.Yes, () => Ui.Click(form, "btnMTDeleteMember"));
            Assert.Equal(new[] { "Jane Doe" }, Ui.Rows(members));
            Ui.Answering(DialogResult.Yes, () => Ui.Click(form, "btnMTDeleteTeam"));
            Assert.Empty(teams.Items);
            // Deleting the team leaves no member or threshold rows at all, including the remaining
            // member's threshold.
            Assert.Equal(0, Count("CTSalesTeamMembers") + Count("CTSalesTeamTargets"));
            form.Close();
        }

        /// <summary>
        /// Checks the team name rules in the definition dialog. It also checks that the tab shows
        /// each team's own settings rather than those of the team shown before, and covers the
        /// no-change and duplicate refusals for thresholds.
        /// </summary>
        [Fact]
        public void SalesTeamsNeedAUniqueNameShowTheirOwnSettingsAndTakeOneThresholdPerCategoryAndPeriod()
        {
            TestDb.Reset();
            // Ui.New builds the dialog with a single null constructor argument, and the using
            // block disposes of it after each round.
            using (frmTeamDefinition form = Ui.New<frmTeamDefinition>(new object[] { null }))
            {
                form.Show();
                // An empty name gives one message. Once a name is entered, the OK press gives none
                // and saves the team, which the second dialog then collides with.
                Assert.Equal("You must enter a team name!", Ui.Messages(() => Ui.Click(form, "btnOK")).Single());
                Ui.Get<TextBox>(form, "textTeamName").Text = "North";
                Assert.Empty(Ui.Messages(() => Ui.Click(form, "btnOK")));
            }
            using (frmTeamDefinition form = Ui.New<frmTeamDefinition>(new object[] { null }))
            {
                form.Show();
                Ui.Get<TextBox>(form, "textTeamName").Text = "North";
                Assert.Equal("Team not added: There already is a sales team named North!", Ui.Messages(() => Ui.Click(form, "btnOK")).Single());
            }
            // The second team, a member of team 1 and a Hardware threshold from 202601 are seeded
            // directly through ecmContext.
            ecmContext.AddSalesTeam("South", 2, (int)ecmContext.CommissionMode.GPO, false);
            ecmContext.AddSalesTeamMember(1, 1);
            ecmContext.AddSalesTeamMemberDetails(1, 202601, (int)ecmContext.CommissionCategory.HW, 1000, 50);

            frmConfiguration config = Open("ManagementTeams");
            ListView teams = Ui.Get<ListView>(config, "listMTTeams"), manager = Ui.Get<ListView>(config, "listMTManager");
            // The second team is loaded first, so that any of its settings left in the controls
            // would show when the first team is picked next.
            Select(teams, "South");
            Ui.Click(config, "btnMTEditDetails");
            Select(teams, "North");                                                  // no manager yet: its own settings
            Assert.Equal(new[] { false, true, true }, new[] { manager.Items.Cast<ListViewItem>().Any(i => i.Selected),
                         Ui.Get<RadioButton>(config, "radioMTRefRevenue").Checked, Ui.Get<RadioButton>(config, "radioMTRewDollars").Checked });
            Select(manager, "Bob Lee");
            Ui.Click(config, "btnMTUpdateTeamDetails");
            // Updating only the manager keeps the Revenue reference and the Dollars reward shown
            // before.
            Assert.Equal("North|Bob Lee|Revenue|Revenue|Dollars", Ui.Rows(teams)[0]);

            Select(teams, "North");
            Select(Ui.Get<ListView>(config, "listMTMembers"), "Jane Doe");
            Select(Ui.Get<ListView>(config, "listMTMemberDetails"), "202601");
            DGCalc threshold = Ui.Get<DGCalc>(config, "dgCalcMTDetailThreshold");
            // The threshold is moved away and back to its stored 1000, so the update must report
            // no change.
            threshold.NumericValue = 2000;
            threshold.NumericValue = 1000;
            Assert.Equal("No changes to update!", Ui.Messages(() => Ui.Click(config, "btnMTUpdateDetails")).Single());
            // With no row selected, a threshold for the stored category and period is entered and
            // refused as a duplicate.
            Ui.Get<ListView>(config, "listMTMemberDetails").SelectedItems.Clear();
            Ui.Get<ComboBox>(config, "comboMTDetailCategory").SelectedIndex = 0;
            SetPeriod(config, "nudMTDetailYear", "comboMTDetailPeriod", 202601);
            threshold.NumericValue = 2000;
            Assert.Equal("There is already a threshold for this category effective from that period!", Ui.Messages(() => Ui.Click(config, "btnMTAddDetails")).Single());
            config.Close();
        }

        /// <summary>
        /// Creates an external activity and widens its end period, then checks it after reopening.
        /// It finally deletes the activity after data has been recorded against it.
        /// </summary>
        [Fact]
        public void ExternalActivitiesTabAddsUpdatesAndDeletesWithTheirData()
        {
            TestDb.Reset();
            frmConfiguration form = Open("ExternalActivities");
            Ui.Get<TextBox>(form, "textEAName").Text = "Demos";
            Ui.Get<TextBox>(form, "textEAUnits").Text = "Visits";
            SetPeriod(form, "nudEAYearFrom", "comboEAPeriodFrom", 202701);
            SetPeriod(form, "nudEAYearTo", "comboEAPeriodTo", 202706);
            Ui.Click(form, "btnEACreate");
            ListView list = Ui.Get<ListView>(form, "listEAActivities");
            Select(list, "Demos");
            Ui.Get<TextBox>(form, "textEAUnits").Text = "Calls";
            SetPeriod(form, "nudEAYearTo", "comboEAPeriodTo", 202712);
            Ui.Click(form, "btnEAUpdate");

            form = Reopen(form, "ExternalActivities");
            list = Ui.Get<ListView>(form, "listEAActivities");
            Assert.Equal(new[] { "Demos|Calls|202701|202712" }, Ui.Rows(list));
            // Data is recorded through ecmContext using the row's Tag, which holds the activity ID
            // as an int, so the delete that follows has dependent rows to remove.
            ecmContext.AddExternalActivityData((int)list.Items[0].Tag, 1, new DateTime(2027, 3, 9), 4, 202703);
            Select(list, "Demos");
            // Answering returns the messages shown while the dialog is answered Yes; the single
            // message is the delete confirmation.
            Assert.Equal("Are you certain you wish to remove the selected external activities?", Ui.Answering(DialogResult.Yes, () => Ui.Click(form, "btnEADelete")).Single());
            Assert.Empty(list.Items);
            // Both the activity and its recorded data are gone.
            Assert.Equal(0, Count("CTExternalActivities") + Count("CTExternalActivityData"));
            form.Close();
        }

        /// <summary>
        /// Checks that backwards period ranges are refused on the external activity, rule and
        /// recurring ad hoc tabs. It also checks that an activity's range cannot leave out a period
        /// that already has data.
        /// </summary>
        [Fact]
        public void PeriodRangesCannotRunBackwardsNorLeaveOutRecordedActivity()
        {
            TestDb.Reset();
            ecmContext.AddExternalActivity("Demos", "Visits", 202701, 202706);
            // Data in 202703 sets the limits: the end period may not move before it and the start
            // period may not move after it.
            ecmContext.AddExternalActivityData(1, 1, new DateTime(2027, 3, 9), 4, 202703);
            frmConfiguration form = Open("ExternalActivities");
            Select(Ui.Get<ListView>(form, "listEAActivities"), "Demos");
            SetPeriod(form, "nudEAYearTo", "comboEAPeriodTo", 202702);
            Assert.Equal("External activity data exists; effective to date cannot be earlier than 202703!", Ui.Messages(() => Ui.Click(form, "btnEAUpdate")).Single());
            // The end is restored first, so only the moved start is at issue in the next check.
            SetPeriod(form, "nudEAYearTo", "comboEAPeriodTo", 202706);
            SetPeriod(form, "nudEAYearFrom", "comboEAPeriodFrom", 202704);
            Assert.Equal("External activity data exists; effective from date cannot be later than 202703!", Ui.Messages(() => Ui.Click(form, "btnEAUpdate")).Single());
            SetPeriod(form, "nudEAYearTo", "comboEAPeriodTo", 202701);
            // Here the end of 202701 is also before the data in 202703, yet the order message is
            // the one shown. The order check therefore comes before the data checks.
            Assert.Equal("Effective to period is earlier than effective from period!", Ui.Messages(() => Ui.Click(form, "btnEAUpdate")).Single());
            // The list still shows the seeded range, so none of the refused updates was saved.
            Assert.Equal(new[] { "Demos|Visits|202701|202706" }, Ui.Rows(Ui.Get<ListView>(form, "listEAActivities")));

            // The button switches to the advanced tab set. The rule controls are then set by name
            // without selecting their tab.
            Ui.Click(form, "btnConfigMode");
            TabControl advanced = Ui.Get<TabControl>(form, "tabConfigurationAdvanced");
            Ui.Get<ComboBox>(form, "comboCRRuleType").SelectedIndex = 2;                 // Quota
            Ui.Get<TextBox>(form, "textCRRuleName").Text = "Printers";
            SetPeriod(form, "nudCRYearFrom", "comboCRPeriodFrom", 202707);
            SetPeriod(form, "nudCRYearTo", "comboCRPeriodTo", 202706);
            Assert.Equal("Effective to period is earlier than effective from period!", Ui.Messages(() => Ui.Click(form, "btnCRCreate")).Single());

            advanced.SelectedTab = advanced.TabPages["RecurringAdHocs"];
            // The create button starts a new entry and the update button saves it. Here the save
            // is refused because the first period comes after the last.
            Ui.Click(form, "btnRAHCreate");
            Ui.Get<TextBox>(form, "textRAHDescription").Text = "Car allowance";
            Select(Ui.Get<ListView>(form, "listRAHSalesReps"), "Bob Lee");
            Ui.Get<DGCalc>(form, "dgCalcRAHCommission").NumericValue = 150;
            SetPeriod(form, "nudRAHFirstYear", "comboRAHFirstPeriod", 202707);
            SetPeriod(form, "nudRAHLastYear", "comboRAHLastPeriod", 202706);
            Assert.Equal("First period cannot be later than last period!", Ui.Messages(() => Ui.Click(form, "btnRAHUpdate")).Single());
            // Neither refused save left a rule or a recurring ad hoc row.
            Assert.Equal(0, Count("CTCommissionRules") + Count("CTRecurringAdHocs"));
            form.Close();
        }

        /// <summary>
        /// Creates one rule of each of three types, then edits the quota rule's basis, end period,
        /// rate table and sales reps. Everything is checked after reopening, and then the reps are
        /// cleared and the rule is deleted.
        /// </summary>
        [Fact]
        public void CommissionRulesTabKeepsRulesTheirRateTablesAndSalesReps()
        {
            TestDb.Reset();
            // The seeded activity gives the hurdle rule an external activity to pick at index 0.
            ecmContext.AddExternalActivity("Demos", "Visits", 202601, 202612);
            frmConfiguration form = Open("CommissionRules");
            ComboBox type = Ui.Get<ComboBox>(form, "comboCRRuleType");
            TextBox name = Ui.Get<TextBox>(form, "textCRRuleName");
            type.SelectedIndex = 2;                                                  // Quota
            name.Text = "Printers";
            Program.SelectDropDownItem((int)ecmContext.PeriodType.Monthly, Ui.Get<ComboBox>(form, "comboCRPeriodType"));
            Program.SelectDropDownItem((int)ecmContext.CommissionCategory.HW, Ui.Get<ComboBox>(form, "comboCRCategory"));
            SetPeriod(form, "nudCRYearFrom", "comboCRPeriodFrom", 202701);
            // Never-expires is checked, which leaves the end-period drop-down disabled, as another
            // test checks.
            Ui.Get<CheckBox>(form, "checkCRNeverExpires").Checked = true;
            Ui.Click(form, "btnCRCreate");
            type.SelectedIndex = 1;                                                  // Hurdle
            name.Text = "Big deals";
            Ui.Get<DGCalc>(form, "dgCalcCRHurdle").NumericValue = 5000;
            // The hurdle rule is tied to the external activity through the radio button and the
            // drop-down. After reopening it reads back as the seeded activity's name.
            Ui.Get<RadioButton>(form, "radioCRExternalActivity").PerformClick();
            Ui.Get<ComboBox>(form, "comboCRExternalActivity").SelectedIndex = 0;
            Ui.Click(form, "btnCRCreate");
            type.SelectedIndex = 0;                                                  // Context eligibility
            name.Text = "Invoices";
            // The context eligibility rule gets its query by picking the query's text in the
            // drop-down.
            Program.SelectDropDownItem("Invoices issued", Ui.Get<ComboBox>(form, "comboCRSQLQuery"));
            Ui.Click(form, "btnCRCreate");
            ListView rules = Ui.Get<ListView>(form, "listCRRules");
            // Rules are listed in name order, not in the order they were created.
            Assert.Equal(new[] { "Big deals|Hurdle", "Invoices|Context eligibility", "Printers|Quota" }, Ui.Rows(rules));

            Select(rules, "Printers");
            // The switch to summed gross profit and the end period of 202712 are read back from
            // the rule object after reopening.
            Ui.Get<RadioButton>(form, "radioCRSumGP").PerformClick();
            Ui.Get<CheckBox>(form, "checkCRNeverExpires").Checked = false;
            SetPeriod(form, "nudCRYearTo", "comboCRPeriodTo", 202712);
            Ui.Click(form, "btnCRUpdate");
            Select(rules, "Printers");
            // Driving works the frmRuleRates dialog that the show-table button opens. One
            // threshold of 1000 with a reward of 50 is created, and the dialog is then left
            // through its exit button.
            Ui.Driving<frmRuleRates>(d =>
            {
                Ui.Get<TextBox>(d, "textThreshold").Text = "1000";
                Ui.Get<TextBox>(d, "textReward").Text = "50";
                Ui.Click(d, "btnCreate");
                Ui.Click(d, "btnExit");
            }, () => Ui.Click(form, "btnCRShowTable"));
            // Picking two reps and pressing the update button stores them. After reopening,
            // selecting the rule selects the same two reps.
            Select(Ui.Get<ListView>(form, "listCRSalesReps"), "Jane Doe", "Carla Wong");
            Ui.Click(form, "btnCRUpdateSalesReps");

            form = Reopen(form, "CommissionRules");
            rules = Ui.Get<ListView>(form, "listCRRules");
            ListView reps = Ui.Get<ListView>(form, "listCRSalesReps");
            Select(rules, "Printers");
            // Index 2 is the quota rule because the list is in name order. Its Tag holds the
            // ecmCommissionRule object.
            ecmCommissionRule printers = (ecmCommissionRule)rules.Items[2].Tag;
            // The threshold is read from the single CTCommissionRuleRates row that the dialog
            // created.
            Assert.Equal(new object[] { true, false, 202701, 202712, (int)ecmContext.CommissionCategory.HW, 1000 },
                         new object[] { printers.UseSumOfGP, printers.UseSumOfRevenue, printers.EffectiveFrom, printers.EffectiveTo, printers.CategoryID, TestDb.Scalar("SELECT Threshold FROM CTCommissionRuleRates") });
            Assert.Equal(new[] { "Jane Doe", "Carla Wong" }, reps.Items.Cast<ListViewItem>().Where(i => i.Selected).Select(i => i.Text));
            Select(rules, "Big deals");
            Assert.Equal(new object[] { 5000.0, "Demos" }, new object[] { Ui.Get<DGCalc>(form, "dgCalcCRHurdle").NumericValue, Ui.Get<ComboBox>(form, "comboCRExternalActivity").Text });
            Select(rules, "Invoices");
            Assert.Equal("Invoices issued", Ui.Get<ComboBox>(form, "comboCRSQLQuery").Text);

            Select(rules, "Printers");
            // Clearing the reps empties CTCommissionRuleSalesReps, and deleting the rule removes
            // its rate rows as well.
            Ui.Click(form, "btnCRClearSalesReps");
            Assert.Equal(0, Count("CTCommissionRuleSalesReps"));
            Assert.Equal("Are you certain that you wish to remove the rule [Printers]?", Ui.Answering(DialogResult.Yes, () => Ui.Click(form, "btnCRDelete")).Single());
            Assert.Equal(new[] { "Big deals|Hurdle", "Invoices|Context eligibility" }, Ui.Rows(rules));
            Assert.Equal(0, Count("CTCommissionRuleRates"));
            form.Close();
        }

        /// <summary>
        /// Works under the frequency set by SetWeeklyPeriods. It checks the hurdle amount on update
        /// and on add, and the no-change refusal. It also checks that changing a rule's period type
        /// rewrites the period count of its rate entries.
        /// </summary>
        [Fact]
        public void RulesNeedAHurdleAboveZeroAChangeToUpdateAndCapTheirBoostPeriods()
        {
            TestDb.Reset();
            SetWeeklyPeriods();
            // Seeded through ecmContext: a Hardware quota rule with one rate entry, and a hurdle
            // rule with a hurdle of 5000, both monthly from 202601.
            ecmContext.AddCommissionRule(ecmContext.RuleType.Quota, "Printers", -1, 0, true, false, false, (int)ecmContext.PeriodType.Monthly, (int)ecmContext.CommissionCategory.HW, 202601, 0, -1.0);
            ecmContext.AddCommissionRuleRateEntry(1, 1000, 0.02, -1, -1, 4);        // a monthly rule holds 4 weekly periods
            ecmContext.AddCommissionRule(ecmContext.RuleType.Hurdle, "Big deals", -1, 0, true, false, false, (int)ecmContext.PeriodType.Monthly, 0, 202601, 0, 5000);
            frmConfiguration form = Open("CommissionRules");
            ListView rules = Ui.Get<ListView>(form, "listCRRules");
            Select(rules, "Big deals");
            // A hurdle of 0 is refused on update.
            Ui.Get<DGCalc>(form, "dgCalcCRHurdle").NumericValue = 0;
            Assert.Equal("Cannot update: invalid hurdle amount!", Ui.Messages(() => Ui.Click(form, "btnCRUpdate")).Single());

            Select(rules, "Printers");
            TextBox name = Ui.Get<TextBox>(form, "textCRRuleName");
            // The name is changed and then restored, so the update must find no change.
            name.Text = "Copiers";
            name.Text = "Printers";
            Assert.Equal("Cannot update: no changes!", Ui.Messages(() => Ui.Click(form, "btnCRUpdate")).Single());
            // Changing only the period type counts as a change: there is no message, and the rate
            // entry's period count goes from the seeded 4 to 2.
            Program.SelectDropDownItem((int)ecmContext.PeriodType.TwoWeekly, Ui.Get<ComboBox>(form, "comboCRPeriodType"));
            Assert.Empty(Ui.Messages(() => Ui.Click(form, "btnCRUpdate")));
            Assert.Equal(2, TestDb.Scalar("SELECT PeriodCount FROM CTCommissionRuleRates"));

            // With no rule selected, the same zero hurdle is refused on create too, and the rule
            // count stays at the seeded 2.
            rules.SelectedItems.Clear();
            Ui.Get<ComboBox>(form, "comboCRRuleType").SelectedIndex = 1;                 // Hurdle
            name.Text = "Small deals";
            Ui.Get<DGCalc>(form, "dgCalcCRHurdle").NumericValue = 0;
            Assert.Equal("Cannot add: invalid hurdle amount!", Ui.Messages(() => Ui.Click(form, "btnCRCreate")).Single());
            Assert.Equal(2, Count("CTCommissionRules"));
            form.Close();
        }

        /// <summary>
        /// Makes the tab's first load fail by renaming a table it reads. It then checks that the
        /// window still reacts to its controls and that creating a rule with no type selected is
        /// refused.
        /// </summary>
        [Fact]
        public void RulesTabAnswersItsControlsAfterAFailedRefreshAndRefusesARuleWithoutAType()
        {
            TestDb.Reset();
            // The rename makes reads of CTExternalActivities fail while the window opens. It is
            // undone right afterwards, so the later steps see the table again.
            TestDb.Exec("RENAME TABLE CTExternalActivities TO CTExternalActivitiesOff");
            frmConfiguration form = null;
            // form is assigned inside the lambda, so the window opened while messages were
            // captured stays available. Exactly one message comes from the failed load.
            Assert.Single(Ui.Messages(() => form = Open("CommissionRules")));
            TestDb.Exec("RENAME TABLE CTExternalActivitiesOff TO CTExternalActivities");
            Ui.Get<CheckBox>(form, "checkCRNeverExpires").Checked = true;
            // Checking never-expires still disables the end-period drop-down, so that handler
            // works despite the failed load.
            Assert.False(Ui.Get<ComboBox>(form, "comboCRPeriodTo").Enabled);
            // The click handler is called directly by name with a null sender. The captured
            // messages must include the no-type refusal, and Contains allows other messages beside
            // it.
            Assert.Contains("No (valid) rule type selected!", Ui.Messages(() => Ui.Call(form, "btnCRCreate_Click", null, EventArgs.Empty)));
            form.Close();
        }

        /// <summary>
        /// Changes the period frequency from the General tab through the period dialog. It then
        /// returns to the rules tab and expects its period lists to follow the new frequency.
        /// </summary>
        [Fact]
        public void CommissionRulesTabFollowsAFrequencyChangeMadeInTheSameWindow()
        {
            TestDb.Reset();
            frmConfiguration form = Open("CommissionRules");
            Ui.Click(form, "btnConfigMode");                                         // back to General
            // Driving works the frmConfigPeriod dialog that the edit-frequency button opens: the
            // weekly frequency is picked, saved, and the dialog closed.
            Ui.Driving<frmConfigPeriod>(d =>
            {
                Program.SelectDropDownItem((int)ecmContext.PeriodType.Weekly, Ui.Get<ComboBox>(d, "comboFrequency"));
                Ui.Click(d, "btnSave");
                Ui.Click(d, "btnClose");
            }, () => Ui.Click(form, "btnEditPeriodFrequency"));
            Ui.Click(form, "btnConfigMode");
            TabControl advanced = Ui.Get<TabControl>(form, "tabConfigurationAdvanced");
            // Another advanced page is selected first, so that selecting the rules page is a real
            // change of the selected tab.
            advanced.SelectedTab = advanced.TabPages["ContractBaseDates"];
            advanced.SelectedTab = advanced.TabPages["CommissionRules"];
            int now = ecmContext.CommissionPeriodForDate(DateTime.Now);
            ComboBox from = Ui.Get<ComboBox>(form, "comboCRPeriodFrom");
            // The selected start period's ID must equal the current period's number within its
            // year, so for a current period of 202714 the ID must be 14. The drop-down must also
            // hold at least 52 periods.
            Assert.Equal(now % 100, ((ecmReference)from.SelectedItem).ID);
            Assert.True(from.Items.Count >= 52);
            form.Close();
        }

        /// <summary>
        /// Works the rule rates dialog directly on a quota rule with category 0, under the
        /// frequency set by SetWeeklyPeriods. It covers the periods limit, the category requirement
        /// for rate adjustments, one entry per threshold, and updating and deleting a row.
        /// </summary>
        [Fact]
        public void RuleRatesTakeOneRewardPerThresholdAndRateBoostsOnlyForACategory()
        {
            TestDb.Reset();
            SetWeeklyPeriods();
            ecmContext.AddCommissionRule(ecmContext.RuleType.Quota, "Printers", -1, 0, true, false, false, (int)ecmContext.PeriodType.Monthly, 0, 202601, 0, -1.0);
            // A ListView made only to be filled by PopulateCommissionRuleList supplies the rule
            // object from its first row's Tag. The dialog receives that object and a null second
            // argument.
            ListView rules = new ListView();
            ecmContext.PopulateCommissionRuleList(rules);
            using (frmRuleRates form = Ui.New<frmRuleRates>((ecmCommissionRule)rules.Items[0].Tag, null))
            {
                form.Show();
                ListView list = Ui.Get<ListView>(form, "listRuleRates");
                // The periods control tops out at 4 for this monthly rule under these settings.
                Assert.Equal(4, (int)Ui.Get<NumericUpDown>(form, "nudEffectivePeriods").Maximum);
                Ui.Get<TextBox>(form, "textThreshold").Text = "1000";
                Ui.Get<RadioButton>(form, "radioRateAdjustment").Checked = true;
                Ui.Get<TextBox>(form, "textReward").Text = "0.02";
                // A rate adjustment reward is refused for this rule, and the message mentions a
                // specific commission category.
                Assert.Contains("unless the rule is associated with a specific commission category", Ui.Messages(() => Ui.Click(form, "btnCreate")).Single());

                Ui.Get<RadioButton>(form, "radioDollar").Checked = true;
                Ui.Get<TextBox>(form, "textReward").Text = "50";
                Assert.Empty(Ui.Messages(() => Ui.Click(form, "btnCreate")));
                // The same threshold with a different reward is refused, so entries are unique by
                // threshold alone.
                Ui.Get<TextBox>(form, "textThreshold").Text = "1000";
                Ui.Get<TextBox>(form, "textReward").Text = "60";
                Assert.Equal("Entry not added: There already is an entry for this threshold!", Ui.Messages(() => Ui.Click(form, "btnCreate")).Single());

                // Selecting the row loads its reward into the text box, formatted with two
                // decimals.
                list.Items[0].Selected = true;
                Assert.Equal("50.00", Ui.Get<TextBox>(form, "textReward").Text);
                Ui.Get<RadioButton>(form, "radioPercentage").Checked = true;
                Ui.Get<TextBox>(form, "textReward").Text = "5";
                Assert.Empty(Ui.Messages(() => Ui.Click(form, "btnUpdate")));
                // After switching to percentage and updating, the row keeps the threshold of 1000
                // as a double in its Tag. Its second column's Tag is 3, and the reward shows as
                // 5.0.
                Assert.Equal(new object[] { 1000.0, 3, "5.0" }, new object[] { list.Items[0].Tag, list.Items[0].SubItems[1].Tag, list.Items[0].SubItems[2].Text });

                list.Items[0].Selected = true;
                Ui.Answering(DialogResult.Yes, () => Ui.Click(form, "btnDelete"));
                Assert.Empty(list.Items);
            }
        }

        /// <summary>
        /// Creates a contract's date and checks the no-change refusal. It then changes the date,
        /// checks it after reopening, and deletes it.
        /// </summary>
        [Fact]
        public void ContractualDateTabAddsUpdatesAndDeletesAContractsDate()
        {
            TestDb.Reset();
            frmConfiguration form = Open("ContractBaseDates");
            // The create button starts a new entry and the update button saves it, both for new
            // entries and for a selected row.
            Ui.Click(form, "btnCBCreateBaseDate");
            Ui.Get<TextBox>(form, "textCBMajor").Text = "CT-2001";
            Ui.Get<DateTimePicker>(form, "dtpCBDate").Value = new DateTime(2024, 3, 1);
            Ui.Click(form, "btnCBUpdateBaseDate");
            ListView list = Ui.Get<ListView>(form, "listCBBaseDates");
            Select(list, "CT-2001");
            // The date is moved away and back, so the control has been edited but equals the
            // stored date, and the update must refuse.
            Ui.Get<DateTimePicker>(form, "dtpCBDate").Value = new DateTime(2024, 3, 15);
            Ui.Get<DateTimePicker>(form, "dtpCBDate").Value = new DateTime(2024, 3, 1);
            Assert.Equal("No changes to update!", Ui.Messages(() => Ui.Click(form, "btnCBUpdateBaseDate")).Single());
            Ui.Get<DateTimePicker>(form, "dtpCBDate").Value = new DateTime(2024, 3, 15);
            Ui.Click(form, "btnCBUpdateBaseDate");

            form = Reopen(form, "ContractBaseDates");
            list = Ui.Get<ListView>(form, "listCBBaseDates");
            // The first column is the contract number, and the second column's Tag holds the date
            // as a DateTime. Single also checks that there is only one row.
            Assert.Equal(new object[] { "CT-2001", new DateTime(2024, 3, 15) }, new object[] { list.Items[0].Text, list.Items.Cast<ListViewItem>().Single().SubItems[1].Tag });
            Select(list, "CT-2001");
            Ui.Answering(DialogResult.Yes, () => Ui.Click(form, "btnCBDeleteBaseDate"));
            Assert.Empty(list.Items);
            form.Close();
        }

        /// <summary>
        /// Creates an age rate table for one contract code, adds rates by age and updates one, and
        /// changes the table's start period. Everything is checked after reopening before a rate
        /// and then the table are deleted.
        /// </summary>
        [Fact]
        public void ContractAgeTabKeepsTablesAndTheirRatesByAge()
        {
            TestDb.Reset();
            frmConfiguration form = Open("ContractAgeRates");
            Ui.Click(form, "btnCARTableCreate");
            ListView tables = Ui.Get<ListView>(form, "listCARTables"), rates = Ui.Get<ListView>(form, "listCARRates");
            // The contract code list offers the two codes present after the reset.
            Assert.Equal(new[] { "All-inclusive, supplies included", "Service only" }, Ui.Rows(Ui.Get<ListView>(form, "listCARContractCodes")));
            Select(Ui.Get<ListView>(form, "listCARContractCodes"), "Service only");
            SetPeriod(form, "nudCARTYear", "comboCARTPeriod", 202701);
            // The table update button saves the new table. It is used again later, with the table
            // selected, to move the start period to 202707.
            Ui.Click(form, "btnCARTableUpdate");
            Select(tables, "Service only");
            DGCalc age = Ui.Get<DGCalc>(form, "dgCalcCARTAge"), rate = Ui.Get<DGCalc>(form, "dgCalcCARTRate");
            age.NumericValue = 12;
            rate.NumericValue = 0.05;
            Ui.Click(form, "btnCARateCreate");
            age.NumericValue = 24;
            rate.NumericValue = 0.03;
            Ui.Click(form, "btnCARateCreate");
            Select(rates, "24");
            rate.NumericValue = 0.02;
            Ui.Click(form, "btnCARateUpdate");
            SetPeriod(form, "nudCARTYear", "comboCARTPeriod", 202707);
            Ui.Click(form, "btnCARTableUpdate");

            form = Reopen(form, "ContractAgeRates");
            tables = Ui.Get<ListView>(form, "listCARTables");
            rates = Ui.Get<ListView>(form, "listCARRates");
            // The table row shows the later start period and an empty third column.
            Assert.Equal(new[] { "Service only|202707|" }, Ui.Rows(tables));
            Select(tables, "Service only");
            // Ages show as whole numbers and rates with four decimals.
            Assert.Equal(new[] { "12|0.0500", "24|0.0200" }, Ui.Rows(rates));
            Select(rates, "12");
            Ui.Answering(DialogResult.Yes, () => Ui.Click(form, "btnCARateDelete"));
            Assert.Equal(new[] { "24|0.0200" }, Ui.Rows(rates));
            Ui.Answering(DialogResult.Yes, () => Ui.Click(form, "btnCARTableDelete"));
            Assert.Empty(tables.Items);
            // Deleting the table left no rate rows, including the rate still listed just before
            // the delete.
            Assert.Equal(0, Count("CTContractAgeRates"));
            form.Close();
        }

        /// <summary>
        /// Seeds a contract date and a 12-month age rate, then checks the refusals on the contract
        /// date, age rate and reassignment tabs. The closing counts show that nothing new was
        /// saved.
        /// </summary>
        [Fact]
        public void ContractTabsRefuseUnknownContractsRepeatsUnchangedTablesAndRatesOutOfRange()
        {
            TestDb.Reset();
            // Seeded through ecmContext: a date for CT-2001, and age table 1 from 202701 with a
            // 0.05 rate at 12 months.
            ecmContext.CreateContractBaseDateRecord("CT-2001", new DateTime(2024, 3, 1));
            ecmContext.AddContractAgeTable(1, 202701);
            ecmContext.AddContractAgeRate(1, 12, 0.05);
            frmConfiguration form = Open("ContractBaseDates");
            foreach (string major in new[] { "CT-9999", "CT-2001" })
            {
                Ui.Click(form, "btnCBCreateBaseDate");
                // The number box is emptied before each number is typed, so the assignment always
                // changes the text, even if the same text was there before.
                Ui.Get<TextBox>(form, "textCBMajor").Text = "";
                Ui.Get<TextBox>(form, "textCBMajor").Text = major;
                // An unknown number and a number that already has a date each give their own
                // message.
                Assert.Equal(major == "CT-2001" ? "Contract number (major) [CT-2001] already has a contractual date!" : "There is no contract number (major) [CT-9999]!",
                             Ui.Messages(() => Ui.Click(form, "btnCBUpdateBaseDate")).Single());
            }

            TabControl advanced = Ui.Get<TabControl>(form, "tabConfigurationAdvanced");
            advanced.SelectedTab = advanced.TabPages["ContractAgeRates"];
            Ui.Click(form, "btnCARTableCreate");
            Select(Ui.Get<ListView>(form, "listCARContractCodes"), "Service only");
            SetPeriod(form, "nudCARTYear", "comboCARTPeriod", 202701);
            // An age table for this code and start period already exists, so a new one is refused.
            Assert.Equal("There is already an age table for this contract type effective from that period!", Ui.Messages(() => Ui.Click(form, "btnCARTableUpdate")).Single());
            Select(Ui.Get<ListView>(form, "listCARTables"), "Service only");
            // The period is moved away and back, so the update of the selected table must find
            // nothing changed.
            SetPeriod(form, "nudCARTYear", "comboCARTPeriod", 202702);
            SetPeriod(form, "nudCARTYear", "comboCARTPeriod", 202701);
            Assert.Equal("Cannot update: nothing is changed!", Ui.Messages(() => Ui.Click(form, "btnCARTableUpdate")).Single());
            Ui.Get<DGCalc>(form, "dgCalcCARTAge").NumericValue = 12;
            Ui.Get<DGCalc>(form, "dgCalcCARTRate").NumericValue = 0.04;
            // Age 12 already has the seeded rate, so a second rate for it is refused. Age 24 is
            // then refused for a rate above 1.0.
            Assert.Equal("There is already a rate for an age of 12 months!", Ui.Messages(() => Ui.Click(form, "btnCARateCreate")).Single());
            Ui.Get<DGCalc>(form, "dgCalcCARTAge").NumericValue = 24;
            Ui.Get<DGCalc>(form, "dgCalcCARTRate").NumericValue = 1.5;
            Assert.Equal("Rate cannot exceed 1.0 (100%)!", Ui.Messages(() => Ui.Click(form, "btnCARateCreate")).Single());

            advanced.SelectedTab = advanced.TabPages["ContractReassignments"];
            Ui.Click(form, "btnCORCreate");
            Ui.Get<TextBox>(form, "textCORMajor").Text = "CT-9999";
            Select(Ui.Get<ListView>(form, "listCORSalesReps"), "Carla Wong");
            // The reassignment rate must lie between -1.0 and 1.0. The values -1.5 and 1.5 are
            // refused by the range checks before the contract number is looked up, and -0.5 passes
            // them only to be refused for CT-9999.
            Ui.Get<DGCalc>(form, "dgCalcCORRate").NumericValue = -1.5;
            Assert.Equal("The rate cannot be less than -1.0!", Ui.Messages(() => Ui.Click(form, "btnCORUpdate")).Single());
            Ui.Get<DGCalc>(form, "dgCalcCORRate").NumericValue = 1.5;
            Assert.Equal("The rate cannot be more than 1.0!", Ui.Messages(() => Ui.Click(form, "btnCORUpdate")).Single());
            Ui.Get<DGCalc>(form, "dgCalcCORRate").NumericValue = -0.5;
            Assert.Equal("There is no contract number (major) [CT-9999]!", Ui.Messages(() => Ui.Click(form, "btnCORUpdate")).Single());
            // Only the seeded age table and rate exist, and no reassignment was saved.
            Assert.Equal(new[] { 1, 1, 0 }, new[] { Count("CTContractAgeTables"), Count("CTContractAgeRates"), Count("CTContractReassignments") });
            form.Close();
        }

        /// <summary>
        /// Adds two recurring ad hocs, one of them with an invoice, checks the list, and refuses an
        /// unchanged update. It then changes the amount, rep and invoice, and after reopening
        /// deletes the first entry.
        /// </summary>
        [Fact]
        public void RecurringAdHocsTabKeepsARepAmountPeriodsAndAnOptionalInvoice()
        {
            TestDb.Reset();
            frmConfiguration form = Open("RecurringAdHocs");
            foreach (string description in new[] { "Car allowance", "Install bonus" })
            {
                Ui.Click(form, "btnRAHCreate");
                Ui.Get<TextBox>(form, "textRAHDescription").Text = description;
                Select(Ui.Get<ListView>(form, "listRAHSalesReps"), description == "Car allowance" ? "Bob Lee" : "Jane Doe");
                Ui.Get<DGCalc>(form, "dgCalcRAHCommission").NumericValue = description == "Car allowance" ? 150 : 75.5;
                SetPeriod(form, "nudRAHFirstYear", "comboRAHFirstPeriod", 202701);
                SetPeriod(form, "nudRAHLastYear", "comboRAHLastPeriod", 202706);
                if (description == "Install bonus")
                    Ui.Get<DGLookup>(form, "lkupRAHInvoice").SetIDFireLookupID(8);
                Ui.Click(form, "btnRAHUpdate");
            }
            ListView list = Ui.Get<ListView>(form, "listRAHList");
            // Rows read ID, description, rep, amount in currency format, first and last period,
            // and invoice, which is empty when none was set.
            Assert.Equal(new[] { "1|Car allowance|Bob Lee|$150.00|202701|202706|", "2|Install bonus|Jane Doe|$75.50|202701|202706|INV-1008" }, Ui.Rows(list));
            Select(list, "2");
            DGCalc commission = Ui.Get<DGCalc>(form, "dgCalcRAHCommission");
            // The amount is moved away and back to 75.5, so the update must refuse.
            commission.NumericValue = 80;
            commission.NumericValue = 75.5;
            Assert.Equal("Cannot update: no changes!", Ui.Messages(() => Ui.Click(form, "btnRAHUpdate")).Single());
            commission.NumericValue = 80;
            Select(Ui.Get<ListView>(form, "listRAHSalesReps"), "Carla Wong");
            // Setting the lookup ID to 0 removes the invoice, as the empty last column after
            // reopening shows.
            Ui.Get<DGLookup>(form, "lkupRAHInvoice").SetIDFireLookupID(0);
            Ui.Click(form, "btnRAHUpdate");

            form = Reopen(form, "RecurringAdHocs");
            list = Ui.Get<ListView>(form, "listRAHList");
            Assert.Equal("2|Install bonus|Carla Wong|$80.00|202701|202706|", Ui.Rows(list)[1]);
            Select(list, "1");
            Ui.Answering(DialogResult.Yes, () => Ui.Click(form, "btnRAHDelete"));
            // Only the second entry remains after the first one is deleted by its ID text.
            Assert.Equal(new[] { "2" }, list.Items.Cast<ListViewItem>().Select(i => i.Text));
            form.Close();
        }

        /// <summary>
        /// Reassigns a contract to a rep with a rate adjustment from a date, and checks the
        /// no-change refusal. It then changes the rep and rate, checks them after reopening, and
        /// deletes the reassignment.
        /// </summary>
        [Fact]
        public void ContractReassignsTabNamesARepAndARateAdjustmentFromADate()
        {
            TestDb.Reset();
            frmConfiguration form = Open("ContractReassignments");
            Ui.Click(form, "btnCORCreate");
            Ui.Get<TextBox>(form, "textCORMajor").Text = "CT-2002";
            Ui.Get<DateTimePicker>(form, "dtpCOREffective").Value = new DateTime(2026, 7, 1);
            Select(Ui.Get<ListView>(form, "listCORSalesReps"), "Carla Wong");
            Ui.Get<DGCalc>(form, "dgCalcCORRate").NumericValue = -0.5;
            Ui.Click(form, "btnCORUpdate");
            ListView list = Ui.Get<ListView>(form, "listCORContractReassignments");
            Select(list, "CT-2002");
            // The rate is moved to 0 and back, so the update must find no change.
            Ui.Get<DGCalc>(form, "dgCalcCORRate").NumericValue = 0;
            Ui.Get<DGCalc>(form, "dgCalcCORRate").NumericValue = -0.5;
            Assert.Equal("No changes to update!", Ui.Messages(() => Ui.Click(form, "btnCORUpdate")).Single());
            Select(Ui.Get<ListView>(form, "listCORSalesReps"), "Jane Doe");
            Ui.Get<DGCalc>(form, "dgCalcCORRate").NumericValue = 0.25;
            Ui.Click(form, "btnCORUpdate");

            form = Reopen(form, "ContractReassignments");
            list = Ui.Get<ListView>(form, "listCORContractReassignments");
            // The column tags hold the date as a DateTime and the rate as a double, while the rep
            // column is read as text.
            Assert.Equal(new object[] { "CT-2002", new DateTime(2026, 7, 1), "Jane Doe", 0.25 },
                         new object[] { list.Items[0].Text, list.Items[0].SubItems[1].Tag, list.Items[0].SubItems[2].Text, list.Items[0].SubItems[3].Tag });
            Select(list, "CT-2002");
            // The confirmation names the contract number, and answering Yes deletes the row.
            Assert.Equal("Are you certain you wish to delete the sales person reassignment for Contract Major [CT-2002]?", Ui.Answering(DialogResult.Yes, () => Ui.Click(form, "btnCORDelete")).Single());
            Assert.Empty(list.Items);
            form.Close();
        }
    }
}
