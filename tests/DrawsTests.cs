/*
 * Exercises the commission forms through their own controls: external activity entry, the draws
 * grid that carries each rep's balance from period to period, and the dialog that edits draw
 * entries. Each test resets the database and seeds periods, draws and commission rows with the
 * helpers here and the ecmContext calls. It then opens the form with Ui.New and a null icon, and
 * selects rows, sets fields and clicks buttons by control name. Messages the form shows are
 * collected with Ui.Messages and matched by text. Stored results are read back through ecmContext
 * or SQL after the form is used or closed.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ecmAPP;
using Xunit;

namespace ecmTests
{
    public class DrawsTests
    {
        private static ListViewItem Select(ListView list, string text)
        {
            // First throws if no item has that text; setting Selected raises the list's selection
            // change, which the forms react to.
            ListViewItem item = list.Items.Cast<ListViewItem>().First(i => i.Text == text);
            item.Selected = true;
            return item;
        }

        [Fact]
        public void ActivityDataEntryAddsAndUpdatesUnitsAndRefusesZero()
        {
            TestDb.Reset();
            // The activity covers periods 202602 through 202603, which the date picker turns into
            // a range from the first day of the first period to the last day of the second.
            ecmContext.AddExternalActivity("Demos", "Visits", 202602, 202603);
            using (Form form = Ui.New<frmActivityDataEntry>((Icon)null))
            {
                form.Show();
                Select(Ui.Get<ListView>(form, "listExternalActivities"), "Demos");
                // Bob Lee is the rep stored with SalesRepID 2, as the count query at the end
                // shows.
                Select(Ui.Get<ListView>(form, "listSalesReps"), "Bob Lee");
                DateTimePicker date = Ui.Get<DateTimePicker>(form, "dtpEffectiveDate");
                Assert.Equal(new DateTime(2026, 2, 1), date.MinDate);
                Assert.Equal(new DateTime(2026, 3, 31), date.MaxDate);
                TextBox units = Ui.Get<TextBox>(form, "textUnitCount");
                Label selection = Ui.Get<Label>(form, "labelSelection");

                // A zero count is refused with one message and nothing is added; a positive count
                // on a date inside the range is added and the total shows 5.
                units.Text = "0";
                Assert.Contains("must be a positive integer", Ui.Messages(() => Ui.Click(form, "btnAdd")).Single());
                date.Value = new DateTime(2026, 3, 5);
                units.Text = "5";
                Assert.Empty(Ui.Messages(() => Ui.Click(form, "btnAdd")));
                Assert.EndsWith("Total volume to date: 5", selection.Text);

                ListView entries = Ui.Get<ListView>(form, "listDataEntry");
                // Updating the selected entry replaces its count, so the total goes from 5 to 7
                // rather than 12, and moving the date back into February stores the entry under
                // period 202602.
                entries.Items[0].Selected = true;
                date.Value = new DateTime(2026, 2, 27);
                units.Text = "7";
                Assert.Empty(Ui.Messages(() => Ui.Click(form, "btnUpdate")));
                Assert.EndsWith("Total volume to date: 7", selection.Text);
                Assert.Equal(1, TestDb.Scalar("SELECT COUNT(*) FROM CTExternalActivityData WHERE SalesRepID = 2 AND UnitCount = 7 AND CommissionPeriod = 202602"));
            }
        }
    
        private static string Cell(ListView grid, int row, int column)
        {
            return grid.Items[row].SubItems[column].Text;
        }

        private static string Money(double amount)
        {
            // Expected values are formatted through the currency type so they can be compared with
            // the grid's cell text.
            return ((DG.DB.currency)amount).ToString();
        }

        private static void Commission(int period, int salesRepID, double amount)
        {
            // Only period, rep and amount matter here; the row has no invoice, zero commissionable
            // and zero rate.
            TestDb.Exec("INSERT INTO CTCommissionPayables (ActualPeriod, DetailOrdinal, SalesRepID, CommissionTypeID, PayableTypeID, CategoryID, Description, Commissionable, Rate, Amount, UserEntered, StateID, UpdaterID, LastUpdate) "
                      + "VALUES (" + period + ", 1, " + salesRepID + ", 1, 20, 1, '', 0, 0, " + amount + ", 0, 3, 'ADMIN', CURRENT_TIMESTAMP)");
        }

        private static void Processed(int first, int last)
        {
            // Each period from first to last inclusive, counted as plain integers, is stored with
            // StateID 1; the tests use these rows as the processed periods.
            for (int period = first; period <= last; period++)
                TestDb.Exec("INSERT INTO CTCommissionPeriods (CommissionPeriod, StateID) VALUES (" + period + ", 1)");
        }

        private static void Click(Form form, ListView grid, int row, int column)
        {
            // The click point is two pixels inside the top left of the cell's bounds, so the
            // form's private mouse handler, called directly with the grid as sender, resolves that
            // row and column.
            Rectangle cell = grid.Items[row].SubItems[column].Bounds;
            Ui.Call(form, "listDraws_MouseDown", grid, new MouseEventArgs(MouseButtons.Left, 1, cell.X + 2, cell.Y + 2, 0));
        }

        [Fact]
        public void DrawsGridReconcilesARepsPeriodsOpensTheEntriesAndSavesNotes()
        {
            TestDb.Reset();
            Processed(202601, 202605);
            // Bob Lee, rep 2, draws 1000 in 202604 and earns 600 there and 300 in 202605; the 999
            // for rep 1 has to stay out of his grid.
            ecmContext.AddDrawEntry(202604, (int)ecmContext.DrawEntryType.Draw, 2, "Advance", 1000);
            Commission(202604, 2, 600);
            Commission(202605, 2, 300);
            Commission(202605, 1, 999);
            using (Form form = Ui.New<frmDraws>((Icon)null))
            {
                form.Show();
                ListView grid = Ui.Get<ListView>(form, "listDraws");
                // Columns 1 to 6 hold the periods 202601 to 202606, one past the last processed
                // period.
                Assert.Equal("202601", grid.Columns[1].Text);
                Assert.Equal("202606", grid.Columns[6].Text);
                Select(Ui.Get<ListView>(form, "listSalesReps"), "Bob Lee");

                // 202604: draw 1000 against 600 commission carries -400; 202605: -400 + 300 carries -100.
                Assert.Equal(new[] { Money(0), Money(-1000), Money(600), Money(-400), Money(0), Money(-400), Money(-400), Money(0), Money(-400) },
                             Enumerable.Range(0, 9).Select(r => Cell(grid, r, 4)));
                // Column 5, period 202605, opens with the -400 brought forward, adds 300 and ends
                // at -100, which column 6 opens with and which is stored as the forwarded amount.
                Assert.Equal(new[] { Money(-400), Money(300), Money(-100), Money(-100) }, new[] { 0, 2, 3, 6 }.Select(r => Cell(grid, r, 5)));
                Assert.Equal(Money(-100), Cell(grid, 0, 6));
                Assert.Equal(Money(-100), ecmContext.DrawForwardedAmount(202605, 2).ToString());

                // A reconciliation entered through the dialog the cell opens shows in the grid.
                ecmContext.AddDrawEntry(202605, (int)ecmContext.DrawEntryType.Reconciliation, 2, "Bonus", 250);
                // Clicking row 4 of the 202605 column shows the reconciliation dialog for that rep
                // and period. Afterwards the 250 reconciliation lifts -100 to 150 in row 5,
                // nothing is carried in row 6, and the stored forwarded amount falls to 0.
                Assert.Contains("Reconciliation entries for sales person Bob Lee in period 202605", Ui.Messages(() => Click(form, grid, 4, 5)).Single());
                Assert.Equal(new[] { Money(150), Money(0) }, new[] { 5, 6 }.Select(r => Cell(grid, r, 5)));
                // Row 7 of the same column only answers with a message that there is no draw
                // balance.
                Assert.Contains("no draw balance", Ui.Messages(() => Click(form, grid, 7, 5)).Single());
                Assert.Equal(Money(0), ecmContext.DrawForwardedAmount(202605, 2).ToString());

                Ui.Get<TextBox>(form, "textDrawNotes").Text = "Paid back by June";
                // Saving writes the notes for the selected rep; they are read back into a fresh
                // TextBox after the form is closed.
                Ui.Click(form, "btnSave");
            }
            TextBox notes = new TextBox();
            ecmContext.PopulateDrawNotes(2, notes);
            Assert.Equal("Paid back by June", notes.Text);
        }

        [Fact]
        public void BalanceForwardOfTheLastProcessedPeriodBeginsTheNextOnesInALaterSession()
        {
            TestDb.Reset();
            Processed(202601, 202605);
            // Jane Doe is rep 1: 800 drawn, 300 of it non-recoverable, against 200 commission in
            // the last processed period. The forwarded amount is read after this form, where she
            // was only selected, has closed.
            ecmContext.AddDrawEntry(202605, (int)ecmContext.DrawEntryType.Draw, 1, "Advance", 800);
            ecmContext.AddDrawEntry(202605, (int)ecmContext.DrawEntryType.NonRecoverable, 1, "Written off", 300);
            Commission(202605, 1, 200);
            using (Form form = Ui.New<frmDraws>((Icon)null))
            {
                form.Show();
                Select(Ui.Get<ListView>(form, "listSalesReps"), "Jane Doe");
            }
            // -800 + 200 = -600 owed, 300 written off: -300 goes forward.
            Assert.Equal(Money(-300), ecmContext.DrawForwardedAmount(202605, 1).ToString());

            // Commissions that cannot be read are not taken as none: the balance stays as stored.
            TestDb.Exec("RENAME TABLE CTCommissionPayables TO CTCommissionPayablesOff");
            // With the table renamed, the second session cannot read commissions and reports it;
            // only the first message is checked, since more than one may be shown.
            using (Form form = Ui.New<frmDraws>((Icon)null))
            {
                form.Show();
                Assert.Contains("Failed to retrieve Commission", Ui.Messages(() => Select(Ui.Get<ListView>(form, "listSalesReps"), "Jane Doe")).First());
            }
            // The table is renamed back before the forwarded amount is read and before later
            // commissions are inserted into it.
            TestDb.Exec("RENAME TABLE CTCommissionPayablesOff TO CTCommissionPayables");
            Assert.Equal(Money(-300), ecmContext.DrawForwardedAmount(202605, 1).ToString());

            // Processing five more periods moves the grid's first column to 202606.
            Processed(202606, 202610);
            Commission(202606, 1, 500);
            using (Form form = Ui.New<frmDraws>((Icon)null))
            {
                form.Show();
                ListView grid = Ui.Get<ListView>(form, "listDraws");
                Select(Ui.Get<ListView>(form, "listSalesReps"), "Jane Doe");
                Assert.Equal("202606", grid.Columns[1].Text);
                // 202606 begins with the -300; 500 commission pays out 200 and carries nothing.
                Assert.Equal(new[] { Money(-300), Money(200), Money(200), Money(0), Money(0) }, new[] { 0, 3, 5, 6, 8 }.Select(r => Cell(grid, r, 1)));
                Assert.Equal(Money(0), Cell(grid, 0, 2));
            }
        }

        [Fact]
        public void DrawEntriesAddUpdateDeleteAndRefuseABlankDescriptionOrAnAmountOutOfRange()
        {
            TestDb.Reset();
            // The dialog is opened for period 202605, rep 2 and the Draw type; each refused Add
            // shows exactly one message and adds nothing, so the list's first row only appears
            // after the valid 500.
            using (Form form = Ui.New<frmDrawEntries>(202605, 2, "Bob Lee", ecmContext.DrawEntryType.Draw, (Icon)null))
            {
                form.Show();
                TextBox description = Ui.Get<TextBox>(form, "textDescription");
                DG.Controls.DGCalc amount = Ui.Get<DG.Controls.DGCalc>(form, "dgCalcAmount");
                ListView list = Ui.Get<ListView>(form, "listDrawEntries");

                amount.NumericValue = 500;
                Assert.Contains("You must supply a description", Ui.Messages(() => Ui.Click(form, "btnAdd")).Single());
                description.Text = "Advance";
                amount.NumericValue = 1000000;
                Assert.Equal(new[] { "Entry value is too large!" }, Ui.Messages(() => Ui.Click(form, "btnAdd")));
                amount.NumericValue = -5;
                Assert.Contains("positive dollar value", Ui.Messages(() => Ui.Click(form, "btnAdd")).Single());
                amount.NumericValue = 500;
                Assert.Empty(Ui.Messages(() => Ui.Click(form, "btnAdd")));
                Assert.Equal(new[] { "Advance", "ADMIN" }, new[] { list.Items[0].Text, list.Items[0].SubItems[1].Text });
                // Draws are totalled as negative amounts, so one 500 draw gives -500.
                Assert.Equal(Money(-500), ecmContext.DrawEntryTypeTotal(202605, 2, ecmContext.DrawEntryType.Draw).ToString());

                list.Items[0].Selected = true;
                // Selecting the row loads its amount back into the calculator; an amount over the
                // limit is refused on update as it is on add.
                Assert.Equal(500, amount.NumericValue);
                amount.NumericValue = 2000000;
                Assert.Equal(new[] { "Entry value is too large!" }, Ui.Messages(() => Ui.Click(form, "btnUpdate")));
                description.Text = "Advance for May";
                amount.NumericValue = 750;
                Assert.Empty(Ui.Messages(() => Ui.Click(form, "btnUpdate")));
                Assert.Equal(Money(750), list.Items[0].SubItems[3].Text);
                // The update rewrites the same row with description, amount 750 and the Draw type,
                // which this query expects stored as EntryTypeID 2.
                Assert.Equal(1, TestDb.Scalar("SELECT COUNT(*) FROM CTDrawEntries WHERE Description = 'Advance for May' AND Amount = 750 AND EntryTypeID = 2 AND SalesRepID = 2"));

                // The row is selected again before Delete; afterwards both the list and the table
                // are empty.
                list.Items[0].Selected = true;
                Ui.Click(form, "btnDelete");
                Assert.Empty(list.Items);
                Assert.Equal(0, TestDb.Scalar("SELECT COUNT(*) FROM CTDrawEntries"));
            }
        }
}
}
