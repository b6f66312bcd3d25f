/*
 * Checks where commission periods fall on the calendar under each period setting, and how the
 * period configuration and period picker forms behave. A period number is the year times 100 plus
 * the period within that year, so 202602 is the second period of 2026. Configure rewrites the
 * CTConfig row and reloads ecmConfiguration.Instance. Every ecmContext period call that follows
 * uses those settings, so each group of asserts must come after the Configure it depends on.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using ecmAPP;
using Xunit;

namespace ecmTests
{
    public class PeriodsTests
    {
        /// <summary>Sets the period configuration in CTConfig and reloads it.</summary>
        private static void Configure(ecmContext.PeriodType type, ecmContext.WeekStartMode mode, DayOfWeek firstDay, int bias = 0)
        {
            // FirstDayOfWeek is stored one above its DayOfWeek value, so Sunday (0) is written as
            // 1 and Monday as 2, which the config form test reads back. Every value goes into the
            // SQL text as an integer cast from an enum or int, so nothing needs quoting.
            TestDb.Exec("UPDATE CTConfig SET FrequencyID = " + (int)type + ", WeekStartModeID = " + (int)mode + ", FirstDayOfWeek = " + ((int)firstDay + 1) + ", PayPeriodBias = " + bias);
            // The following ecmContext calls see the new row only after this reload, so it has to
            // follow every update.
            ecmConfiguration.Instance.Refresh();
        }

        /// <summary>
        /// Puts a period's start and end days into one "yyyy-MM-dd..yyyy-MM-dd" string, so each
        /// assert checks both ends at once. The bias is passed straight to
        /// DatesForCommissionPeriod.
        /// </summary>
        private static string Dates(int period, int bias = 0)
        {
            DateTime start, end;
            ecmContext.DatesForCommissionPeriod(period, bias, out start, out end);
            return start.ToString("yyyy-MM-dd") + ".." + end.ToString("yyyy-MM-dd");
        }

        [Fact]
        public void CalendarPlacesWeeklyTwoWeeklyAndMonthlyPeriodsAndStepsAcrossYearEnds()
        {
            TestDb.Reset();

            // Monthly (the installed default): the months; the bias moves both days on.
            Assert.Equal("2026-02-01..2026-02-28", Dates(202602));
            // A bias of 5 moves both ends by five days: 202602 then starts on day 6 of February
            // and ends on day 5 of March.
            Assert.Equal("2026-02-06..2026-03-05", Dates(202602, 5));
            // The last day of the year maps to period 12. Stepping forward or back across the year
            // end changes the year part, from 202612 to 202701 and back.
            Assert.Equal(202612, ecmContext.CommissionPeriodForDate(new DateTime(2026, 12, 31)));
            Assert.Equal(202701, ecmContext.NextCommissionPeriod(202612));
            Assert.Equal(202612, ecmContext.PreviousCommissionPeriod(202701));

            // Weekly from the first full week starting on Sunday: 2026 starts on Sunday 4 January,
            // and its 52nd week runs into 2027, whose first Sunday is 3 January.
            Configure(ecmContext.PeriodType.Weekly, ecmContext.WeekStartMode.FirstFullWeek, DayOfWeek.Sunday);
            Assert.Equal("2026-01-04..2026-01-10", Dates(202601));
            Assert.Equal("2026-12-27..2027-01-02", Dates(202652));
            // The last weekly period of 2026 ends in 2027, so a date in 2027 can still map to
            // 202652.
            Assert.Equal(202652, ecmContext.CommissionPeriodForDate(new DateTime(2027, 1, 2)));
            // Days before the first full week belong to the previous year's last week, so the
            // Saturday before the first Sunday maps to 202552.
            Assert.Equal(202552, ecmContext.CommissionPeriodForDate(new DateTime(2026, 1, 3)));
            // Week 52 is the last weekly period in this year, so Next moves to period 1 of the
            // following year.
            Assert.Equal(202701, ecmContext.NextCommissionPeriod(202652));
            Assert.Equal(202652, ecmContext.PreviousCommissionPeriod(202701));

            // Weekly from the week that holds 1 January, starting on Monday.
            Configure(ecmContext.PeriodType.Weekly, ecmContext.WeekStartMode.FirstPartialWeek, DayOfWeek.Monday);
            // With FirstPartialWeek, period 1 starts on the Monday of the week that holds 1
            // January. Here that Monday is three days earlier, so a date from the previous
            // December maps to 202601.
            Assert.Equal("2025-12-29..2026-01-04", Dates(202601));
            Assert.Equal(202601, ecmContext.CommissionPeriodForDate(new DateTime(2025, 12, 30)));

            // Two-weekly from 1 January: 26 periods, the last one runs to the year end.
            Configure(ecmContext.PeriodType.TwoWeekly, ecmContext.WeekStartMode.FirstDayOfYear, DayOfWeek.Sunday);
            // Periods are 14-day blocks counted from 1 January, so period 2 covers days 15 to 28.
            Assert.Equal("2026-01-15..2026-01-28", Dates(202602));
            // Trace: 26 blocks of 14 cover 364 days, so the last period also takes the year's one
            // remaining day and runs for 15 days.
            Assert.Equal("2026-12-17..2026-12-31", Dates(202626));
            Assert.Equal(202701, ecmContext.NextCommissionPeriod(202626));
            Assert.Equal(202626, ecmContext.PreviousCommissionPeriod(202701));
            ComboBox combo = new ComboBox();
            ecmContext.PopulatePeriodDropDown(combo, 2026);
            // The drop-down holds one item per period of the year, in period order. Each item's ID
            // is the period within the year (2), not the full 202602.
            Assert.Equal(26, combo.Items.Count);
            Assert.Equal(2, ((ecmReference)combo.Items[1]).ID);
        }

        /// <summary>
        /// Reads the ID of the selected ecmReference in a named combo on the form. The combo must
        /// have a selection, because a null SelectedItem makes the ID access throw
        /// NullReferenceException.
        /// </summary>
        private static int SelectedID(object form, string combo)
        {
            return ((ecmReference)Ui.Get<ComboBox>(form, combo).SelectedItem).ID;
        }

        [Fact]
        public void ConfigPeriodSavesTheSettingsMovesThePeriodReferencesAndLocksTheFrequencyOnceProcessed()
        {
            TestDb.Reset();
            // This membership at monthly period 202603 is the reference that the frequency change
            // has to convert.
            TestDb.Exec("INSERT INTO CTSalesGroupMembers (GroupID, SalesRepID, EffectiveFrom, UpdaterID, LastUpdate) VALUES (1, 1, 202603, 'ADMIN', CURRENT_TIMESTAMP)");
            using (frmConfigPeriod form = Ui.New<frmConfigPeriod>((System.Drawing.Icon)null))
            {
                form.Show();
                // A fresh install opens on monthly, and the week start mode combo stays disabled
                // while the frequency is monthly.
                Assert.Equal((int)ecmContext.PeriodType.Monthly, SelectedID(form, "comboFrequency"));
                Assert.False(Ui.Get<ComboBox>(form, "comboWeekStartMode").Enabled);

                // Monthly: the bias is kept within 0..15.
                DG.Controls.DGCalc bias = Ui.Get<DG.Controls.DGCalc>(form, "dgCalcPayPeriodBias");
                bias.NumericValue = 16;
                // Ui.Messages collects the message boxes an action raises. A bias of 16 gets
                // exactly one refusal, while 3 saves silently and is read back from CTConfig.
                Assert.Equal("Pay period bias cannot be more than 15 days!", Ui.Messages(() => Ui.Click(form, "btnSave")).Single());
                bias.NumericValue = 3;
                Assert.Empty(Ui.Messages(() => Ui.Click(form, "btnSave")));
                Assert.Equal(3, TestDb.Scalar("SELECT PayPeriodBias FROM CTConfig"));

                // Weekly from the first full week, Mondays: March 2026 (from Sunday 1 March) becomes
                // the week that holds 1 March; period 1 of 2005 stays period 1 of 2005.
                Program.SelectDropDownItem((int)ecmContext.PeriodType.Weekly, Ui.Get<ComboBox>(form, "comboFrequency"));
                // The combo's item IDs are DayOfWeek values (Monday = 1), while the saved column
                // holds 2, the same plus-one encoding that Configure writes.
                Program.SelectDropDownItem((int)DayOfWeek.Monday, Ui.Get<ComboBox>(form, "comboFirstWeekDay"));
                Assert.Empty(Ui.Messages(() => Ui.Click(form, "btnSave")));
                // The form reports that the frequency was changed by this save.
                Assert.True(form.FrequencyChanged);
                Assert.Equal(2, TestDb.Scalar("SELECT FirstDayOfWeek FROM CTConfig"));
                // Trace: the first Monday of 2026 is 5 January, so week 8 runs from 23 February to
                // 1 March and holds 1 March. The membership therefore moves from 202603 to 202608.
                Assert.Equal(202608, TestDb.Scalar("SELECT EffectiveFrom FROM CTSalesGroupMembers"));
                Assert.Equal(4, TestDb.Scalar("SELECT COUNT(*) FROM CTInvoiceEligibilities WHERE EffectiveFrom = 200501"));

                // Back to monthly is refused while a rep has two memberships.
                TestDb.Exec("INSERT INTO CTSalesGroupMembers (GroupID, SalesRepID, EffectiveFrom, UpdaterID, LastUpdate) VALUES (1, 1, 202610, 'ADMIN', CURRENT_TIMESTAMP)");
                // The extra row at 202610 gives rep 1 two memberships. Choosing monthly is checked
                // at selection time, before any save, and the one message names the table that
                // blocks it.
                string shown = Ui.Messages(() => Program.SelectDropDownItem((int)ecmContext.PeriodType.Monthly, Ui.Get<ComboBox>(form, "comboFrequency"))).Single();
                Assert.Contains("Tables affected: CTSalesGroupMembers.", shown);
                // After the refusal the combo is set back to weekly.
                Assert.Equal((int)ecmContext.PeriodType.Weekly, SelectedID(form, "comboFrequency"));
            }

            // Once a period is processed, the next open shows the saved settings with the frequency locked.
            TestDb.Exec("INSERT INTO CTCommissionPeriods (CommissionPeriod, StateID, UpdaterID, LastUpdate) VALUES (202608, 1, 'ADMIN', CURRENT_TIMESTAMP)");
            // The CTCommissionPeriods row was written directly, without running processing, and
            // the reopened form reads the previously saved weekly settings.
            using (frmConfigPeriod form = Ui.New<frmConfigPeriod>((System.Drawing.Icon)null))
            {
                form.Show();
                // The frequency combo is disabled, while the Monday and FirstFullWeek choices
                // saved earlier are shown as selected.
                Assert.False(Ui.Get<ComboBox>(form, "comboFrequency").Enabled);
                Assert.Equal((int)DayOfWeek.Monday, SelectedID(form, "comboFirstWeekDay"));
                Assert.Equal((int)ecmContext.WeekStartMode.FirstFullWeek, SelectedID(form, "comboWeekStartMode"));
            }
        }

        [Fact]
        public void SelectPeriodGivesYearAndPeriodOfTheChoice()
        {
            TestDb.Reset();
            int period = 0;
            bool chosen = false;
            // Ui.Driving runs the first action on the frmSelectPeriod that the second action opens
            // through Init, so the dialog is filled in and closed while Init is still running.
            Ui.Driving<frmSelectPeriod>(form =>
            {
                Ui.Get<NumericUpDown>(form, "nudYear").Value = 2025;
                // Index 2 is the third item, so together with year 2025 the chosen period is
                // 202503.
                Ui.Get<ComboBox>(form, "comboPeriod").SelectedIndex = 2;
                Ui.Click(form, "btnOK");
            }, () => chosen = frmSelectPeriod.Init("Effective from...", ref period, null));

            // Init returns true after OK and writes the year-qualified period back through the ref
            // argument.
            Assert.True(chosen);
            Assert.Equal(202503, period);
        }
    }
}
