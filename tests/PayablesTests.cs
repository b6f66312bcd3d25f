/*
 * Tests the payables screens (ad hoc entry, a rep's payables, invoice reassignment, missing
 * mappings) and period processing against a reset test database. Helpers keep modal UI from
 * blocking. `WhileShown` waits on timer ticks for a form of a given type, runs checks on it,
 * closes it, then answers later boxes with OK. `Boxes` answers only message boxes. `Picking`
 * clicks one item of a visible context menu, found through `ToolStripManager`'s private static
 * list. An exception raised inside a tick is kept and rethrown after the modal call returns, so a
 * failed check still fails the test.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DG.Controls;
using DG.Controls.CustomLists;
using DG.EA.UI;
using ecmAPP;
using Xunit;

namespace ecmTests
{
    public class PayablesTests
    {
        private static void SetPeriodState(ecmContext.CommissionPeriodState state)
        {
            // Stores the state's enum value for period 202612 directly, instead of processing the
            // period.
            TestDb.Exec("INSERT INTO CTCommissionPeriods (CommissionPeriod, StateID, UpdaterID, LastUpdate) VALUES (202612, " + (int)state + ", 'ADMIN', CURRENT_TIMESTAMP)");
        }

        private static void Select(ListView list, string text)
        {
            // Selects the first item whose text matches exactly; `First` throws if none does.
            list.Items.Cast<ListViewItem>().First(i => i.Text == text).Selected = true;
        }

        private static string Row(ListViewItem item, int from = 1)
        {
            // Joins the sub-item texts with `|`, skipping the first `from` of them. The default of
            // 1 drops the item's own leading column; 0 keeps it.
            return string.Join("|", item.SubItems.Cast<ListViewItem.ListViewSubItem>().Skip(from).Select(s => s.Text));
        }

        /// <summary>
        /// Runs open, which shows a T modally, and act on the T once it is shown; then closes it and
        /// answers OK to whatever open shows after it. Returns the texts of those.
        /// </summary>
        private static List<string> WhileShown<T>(Action open, Action<T> act) where T : Form
        {
            // An exception from `act` is stored and rethrown after `open` returns, instead of
            // escaping from inside the timer callback.
            Exception failure = null;
            bool acted = false;
            List<string> after = new List<string>();
            Ui.Ticking(() =>
            {
                T form = Application.OpenForms.OfType<T>().FirstOrDefault();
                // After `act` has run once, every later tick only answers modal boxes with OK and
                // records their texts; `act` never runs twice.
                if (acted)
                {
                    CloseBoxes(after, DialogResult.OK);
                    return;
                }
                if (form == null)
                    return;
                acted = true;
                try
                {
                    act(form);
                }
                catch (Exception ex)
                {
                    failure = ex;
                }
                // Closes the form only if `act` has not already closed it, for example by clicking
                // OK.
                if (form.Visible)
                    form.Close();
            }, open);
            if (failure != null)
                throw failure;
            return after;
        }

        private static void CloseBoxes(List<string> texts, DialogResult answer)
        {
            // `ToList` copies the forms first, because answering a box closes it and changes
            // `OpenForms` during the loop.
            foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                Ui.AnswerBox(box, answer, texts);
        }

        /// <summary>As Ui.Answering, for the message boxes only: the dialog they are shown over stays open.</summary>
        private static List<string> Boxes(DialogResult answer, Action action)
        {
            List<string> texts = new List<string>();
            // Unlike `WhileShown`, this closes no form: every tick answers whatever modal boxes
            // are open.
            Ui.Ticking(() => CloseBoxes(texts, answer), action);
            return texts;
        }

        /// <summary>
        /// Runs the action and picks the item of the pop-up menu it shows (found among Mono's
        /// ToolStripManager strips); returns the items offered.
        /// </summary>
        private static List<string> Picking(string caption, Action action)
        {
            List<string> offered = new List<string>();
            // Reads the private static `toolstrips` field, a list of weak references; this depends
            // on that field existing in the runtime's `ToolStripManager`.
            FieldInfo toolStrips = typeof(ToolStripManager).GetField("toolstrips", BindingFlags.NonPublic | BindingFlags.Static);
            Ui.Ticking(() =>
            {
                // The list is copied because clicking an item can change it. A collected reference
                // has a null `Target`, so the `as` cast gives null and it is skipped.
                foreach (WeakReference strip in ((List<WeakReference>)toolStrips.GetValue(null)).ToList())
                {
                    ContextMenuStrip menu = strip.Target as ContextMenuStrip;
                    if (menu != null && menu.Visible)
                    {
                        offered.AddRange(menu.Items.Cast<ToolStripItem>().Select(i => i.Text));
                        // Throws if `caption` is not one of the items offered.
                        menu.Items.Cast<ToolStripItem>().First(i => i.Text == caption).PerformClick();
                        menu.Close();
                    }
                }
            }, action);
            return offered;
        }

        [Fact]
        public void AdHocPaymentsAreAddedEditedAndDeletedInAnOpenPeriodAndOnlyShownInAFinalizedOne()
        {
            TestDb.Reset();
            using (frmAdHocEntry form = Ui.New<frmAdHocEntry>(202612, 0, 0.0, false, (Icon)null))
            {
                form.Show();
                ListView entries = Ui.Get<ListView>(form, "listAdHocCommissions");
                TextBox description = Ui.Get<TextBox>(form, "textDescription");
                DGCalc amount = Ui.Get<DGCalc>(form, "dgCalcCommission");
                // `Create` starts a new entry, which the fields below then fill.
                Ui.Click(form, "btnCreate");
                description.Text = "Bonus";
                Select(Ui.Get<ListView>(form, "listSalesReps"), "Bob Lee");
                // With no amount entered, the Update button is disabled.
                Assert.False(Ui.Get<Button>(form, "btnUpdate").Enabled);
                // Calling the handler directly gets past the disabled button and shows the form's
                // own check that refuses an entry with no amount.
                Assert.Contains("for no amount", Ui.Messages(() => Ui.Call(form, "btnUpdate_Click", null, EventArgs.Empty)).Single());
                amount.NumericValue = 25;
                Assert.Empty(Ui.Messages(() => Ui.Click(form, "btnUpdate")));
                // Columns after the first are: ordinal, rep, description, amount, invoice (blank
                // here) and user-entered.
                Assert.Equal("1|Bob Lee|Bonus|$25.00||Yes", Row(entries.Items.Cast<ListViewItem>().Single()));

                entries.Items[0].Selected = true;
                amount.NumericValue = 30;
                // With an entry selected, Update changes that entry; the count of one row at 30
                // shows that no second row was inserted.
                Assert.Empty(Ui.Messages(() => Ui.Click(form, "btnUpdate")));
                Assert.Equal(1, TestDb.Scalar("SELECT COUNT(*) FROM CTCommissionPayables WHERE Amount = 30 AND SalesRepID = 2 AND UserEntered = 1 AND CommissionTypeID = 20 AND BaseDataID IS NULL AND ActualPeriod = 202612"));

                entries.Items[0].Selected = true;
                // Delete asks for confirmation, which is answered Yes.
                Ui.Answering(DialogResult.Yes, () => Ui.Click(form, "btnDelete"));
                Assert.Empty(entries.Items);
            }

            // Adds one payable directly, so the read-only form has an entry to show.
            ecmContext.CreateAdHocCommissionPayment(202612, 1, "Spiff", 10, ecmContext.CommissionCategory.OTH, -1);
            SetPeriodState(ecmContext.CommissionPeriodState.Finalized);
            WhileShown<frmAdHocEntry>(() => frmAdHocEntry.Init(202612, null), form =>
            {
                Assert.EndsWith("Read-Only", form.Text);
                Assert.False(Ui.Get<Button>(form, "btnCreate").Enabled);
                ListView entries = Ui.Get<ListView>(form, "listAdHocCommissions");
                entries.Items[0].Selected = true;
                Assert.False(Ui.Get<Button>(form, "btnDelete").Enabled);
                Assert.False(Ui.Get<Button>(form, "btnUpdate").Visible);
                // Even when called directly, the delete handler refuses in a finalized period, and
                // its last box says so.
                Assert.Contains("is finalized", Boxes(DialogResult.Yes, () => Ui.Call(form, "btnDelete_Click", null, EventArgs.Empty)).Last());
            });
            // The one row added above is still there, so nothing was deleted.
            Assert.Equal(1, TestDb.Scalar("SELECT COUNT(*) FROM CTCommissionPayables"));
        }

        [Fact]
        public void AdHocPaymentForAnInvoiceShowsItsLinesAndTheOriginalInvoicesPayables()
        {
            TestDb.Reset();
            TestDb.Payable(2, 2, 16.00m, ecmContext.CommissionStatus.Paid);
            // `Init` opens the form for invoice 7 with an amount of -5.5; negative amounts are
            // shown in parentheses.
            WhileShown<frmAdHocEntry>(() => frmAdHocEntry.Init(202612, 7, -5.5, null), form =>
            {
                Assert.Contains("[For Invoice CM-1007 only]", form.Text);
                Assert.Equal("Black toner for MFP-C300|TNR-C300-K||($70.00)|($110.00)", Row(Ui.Get<ListView>(form, "listCreditDebitDetails").Items[0], 0));
                // The second list shows the payables of the invoice that the credit memo refers
                // to, including the paid one seeded above.
                Assert.Equal("Paid|Bob Lee|Sales invoice|$1,000.00|$16.00", Row(Ui.Get<ListView>(form, "listOriginalPayables").Items[0], 0));

                Ui.Click(form, "btnCreate");
                Ui.Get<TextBox>(form, "textDescription").Text = "Credit back";
                Select(Ui.Get<ListView>(form, "listSalesReps"), "Bob Lee");
                // No amount is typed: the -5.5 passed to `Init` is used, and the entry is saved
                // without any message box.
                Assert.Empty(Boxes(DialogResult.OK, () => Ui.Click(form, "btnUpdate")));
                Assert.Equal("1|Bob Lee|Credit back|($5.50)|CM-1007|Yes", Row(Ui.Get<ListView>(form, "listAdHocCommissions").Items[0]));
            });
            // The saved row carries the invoice ID and the amount from `Init`.
            Assert.Equal(1, TestDb.Scalar("SELECT COUNT(*) FROM CTCommissionPayables WHERE InvoiceID = 7 AND Amount = -5.5"));
        }

        [Fact]
        public void RepPayablesShowTotalsGoOnHoldAndBackAndTakeAnAdHocPayableWithAnInvoiceNumber()
        {
            TestDb.Reset();
            SetPeriodState(ecmContext.CommissionPeriodState.Processed);
            TestDb.Payable(1, 1, 20m, ecmContext.CommissionStatus.Paid);
            TestDb.Payable(4, 1, 50m, ecmContext.CommissionStatus.Eligible);
            using (frmSalesRepPayables form = Ui.New<frmSalesRepPayables>(202612, 1, "Jane Doe", (Icon)null))
            {
                form.Show();
                Label context = Ui.Get<Label>(form, "labelContext");
                // Paid is the 20 payable and unpaid is the 50 one; note there is no space after
                // `paid:`.
                Assert.Equal("Commission payables for Jane Doe; Total paid:$20.00; Total unpaid: $50.00", context.Text);
                CustomVList list = Ui.Get<CustomFilteredVList>(form, "flPayables").List;
                MouseEventArgs right = new MouseEventArgs(MouseButtons.Right, 1, 5, 5, 0);

                // The row is selected again before each menu, because the menu item acts on the
                // selected row.
                list.Items.Cast<ListRow>().Single(r => r.ID == 2).Selected = true;
                Assert.False(Ui.Get<TextBox>(form, "textPayableDescription").Enabled);
                // The menu offers `New` plus the one status change that fits the row's current
                // status; choosing it puts the payable on hold, and the next menu offers the way
                // back.
                Assert.Equal(new[] { "New", "Place on hold" }, Picking("Place on hold", () => Ui.Call(list, "OnMouseUp", right)));
                Assert.Equal(ecmContext.CommissionStatus.OnHold, ecmContext.CommissionPayableStatus(2));
                list.Items.Cast<ListRow>().Single(r => r.ID == 2).Selected = true;
                Assert.Equal(new[] { "New", "Make eligible" }, Picking("Make eligible", () => Ui.Call(list, "OnMouseUp", right)));
                Assert.Equal(ecmContext.CommissionStatus.Eligible, ecmContext.CommissionPayableStatus(2));

                Picking("New", () => Ui.Call(list, "OnMouseUp", right));
                TextBox description = Ui.Get<TextBox>(form, "textPayableDescription");
                description.Text = "Spiff";
                Ui.Get<DGCalc>(form, "dgCalcPayable").NumericValue = 15;
                // Types into the lookup's inner text box and then moves focus away, so the lookup
                // handles the typed number as a finished edit.
                TextBox invoice = Ui.Get<DGLookup>(form, "lkupInvoice").Controls.OfType<TextBox>().Single();
                invoice.Focus();
                invoice.Text = "INV-1005";
                description.Focus();
                Assert.Empty(Ui.Messages(() => Ui.Click(form, "btnPayableAdd")));
                // Unpaid grows by the new 15: 50 + 15 = 65.
                Assert.Equal("Commission payables for Jane Doe; Total paid:$20.00; Total unpaid: $65.00", context.Text);
                Assert.Equal(1, TestDb.Scalar("SELECT COUNT(*) FROM CTCommissionPayables WHERE InvoiceID = 5 AND SalesRepID = 1 AND Amount = 15 AND UserEntered = 1 AND ActualPeriod = 202612"));
                // Three rows are the two seeded payables plus the new one.
                Assert.Equal(3, list.Items.Count);
            }
        }

        [Fact]
        public void InvoicePayablesMoveToAnotherRepButNotToTheSameOne()
        {
            TestDb.Reset();
            TestDb.Payable(4, 1, 50m, ecmContext.CommissionStatus.Eligible);
            TestDb.Payable(4, 1, 20m, ecmContext.CommissionStatus.Paid);
            bool reassigned = true;
            // `Init` returns false and shows one message when an invoice has nothing to reassign,
            // so no form opens.
            Assert.Contains("no reassignable payables", Ui.Messages(() => reassigned = frmReassignInvoice.Init(1, "INV-1001", 202612, null)).Single());
            Assert.False(reassigned);

            using (frmReassignInvoice form = Ui.New<frmReassignInvoice>(4, "INV-1004", 202612, (Icon)null))
            {
                form.Show();
                Assert.Equal("Jane Doe", Ui.Get<Label>(form, "labelCurrentSalesPerson").Text);
                ComboBox newRep = Ui.Get<ComboBox>(form, "comboNewSalesPerson");
                Program.SelectDropDownItem("Jane Doe", newRep);
                // Choosing the current rep as the new one is refused with a message, and nothing
                // is moved.
                Assert.Contains("same sales person", Ui.Messages(() => Ui.Click(form, "btnReassignInvoice")).Single());
                Program.SelectDropDownItem("Carla Wong", newRep);
                // After the Yes answer to the confirmation, which names the old and the new rep,
                // the form closes with OK.
                Assert.Contains("from Jane Doe to Carla Wong", Ui.Answering(DialogResult.Yes, () => Ui.Click(form, "btnReassignInvoice")).Single());
                Assert.Equal(DialogResult.OK, form.DialogResult);
            }
            // The paid payable stays with its rep.
            Assert.Equal(new[] { 3, 1 }, new[] { TestDb.Scalar("SELECT SalesRepID FROM CTCommissionPayables WHERE Amount = 50"), TestDb.Scalar("SELECT SalesRepID FROM CTCommissionPayables WHERE Amount = 20") });
            // The invoice's base data rows split between the two reps by state, in the same way as
            // the payables.
            Assert.Equal(new[] { 3, 1 }, new[] { TestDb.Scalar("SELECT SalesRepID FROM CTBaseData WHERE StateID = 3"), TestDb.Scalar("SELECT SalesRepID FROM CTBaseData WHERE StateID = 6") });
        }

        [Fact]
        public void AHoldPlacedThroughTheRepsPayablesStaysWhenThePeriodIsProcessedAgain()
        {
            TestDb.Reset();
            ecmContext.AddCommissionTypeMappingRecord((int)ecmContext.CommissionType.SalesInvoice, 1, 200501, (int)ecmContext.CommissionCategory.HW);
            ecmContext.AddCommissionTypeMappingRecord((int)ecmContext.CommissionType.VoidedInvoice, 1, 200501, (int)ecmContext.CommissionCategory.HW);
            ecmContext.AddSalesRepRateRecord(1, (int)ecmContext.CommissionCategory.HW, 200501, 0.05);
            ecmContext.AddSalesRepRateRecord(3, (int)ecmContext.CommissionCategory.HW, 200501, 0.05);
            // Processing 202611 creates one payable for rep 1 and one for rep 3.
            ecmContext.ProcessCommissionPeriod(202611, text => { });
            // `Scalar` is used for a single value; this expects exactly one payable for rep 1.
            int janes = TestDb.Scalar("SELECT PayableID FROM CTCommissionPayables WHERE SalesRepID = 1");
            using (frmSalesRepPayables form = Ui.New<frmSalesRepPayables>(202611, 1, "Jane Doe", (Icon)null))
            {
                form.Show();
                CustomVList list = Ui.Get<CustomFilteredVList>(form, "flPayables").List;
                list.Items.Cast<ListRow>().Single(r => r.ID == janes).Selected = true;
                // The hold is placed through the form's context menu, not directly.
                Picking("Place on hold", () => Ui.Call(list, "OnMouseUp", new MouseEventArgs(MouseButtons.Right, 1, 5, 5, 0)));
            }
            // Carla Wong's payable is on the voided INV-1003 (type Other): held, it then becomes Eligible.
            ecmContext.SetPayableStatus(TestDb.Scalar("SELECT PayableID FROM CTCommissionPayables WHERE SalesRepID = 3"), ecmContext.CommissionStatus.OnHold);

            ecmContext.ProcessCommissionPeriod(202611, text => { });
            // Reprocessing keeps the hold placed through the form.
            Assert.Equal((int)ecmContext.CommissionStatus.OnHold, TestDb.Scalar("SELECT StateID FROM CTCommissionPayables WHERE SalesRepID = 1"));
            // The hold set directly on rep 3's payable does not survive reprocessing.
            Assert.Equal((int)ecmContext.CommissionStatus.Eligible, TestDb.Scalar("SELECT StateID FROM CTCommissionPayables WHERE SalesRepID = 3"));
        }

        [Fact]
        public void ASplitMembersShareReassignedStaysWithTheNewRepAndTheLeaderKeepsHisLine()
        {
            TestDb.Reset();
            ecmContext.AddCommissionTypeMappingRecord((int)ecmContext.CommissionType.SalesInvoice, 1, 200501, (int)ecmContext.CommissionCategory.HW);
            ecmContext.AddSalesRepRateRecord(2, (int)ecmContext.CommissionCategory.HW, 200501, 0.05);
            // Rep 3 joins rep 2's split from 200501 and gets 40% of rep 2's hardware commission.
            ecmContext.AddSplitForMember(2, 3, 200501);
            ecmContext.AddTeamSplitRecord(2, 3, (int)ecmContext.CommissionCategory.HW, 200501, 0.4);
            ecmContext.ProcessCommissionPeriod(202612, text => { });
            using (frmReassignInvoice form = Ui.New<frmReassignInvoice>(5, "INV-1005", 202612, (Icon)null))
            {
                form.Show();
                // The current rep is set to the split member, so only that member's share of the
                // invoice moves.
                Program.SelectDropDownItem("Carla Wong", Ui.Get<ComboBox>(form, "comboCurrentSalesPerson"));
                Program.SelectDropDownItem("Jane Doe", Ui.Get<ComboBox>(form, "comboNewSalesPerson"));
                Ui.Answering(DialogResult.Yes, () => Ui.Click(form, "btnReassignInvoice"));
            }
            // Processing again recomputes the payables after the reassignment.
            ecmContext.ProcessCommissionPeriod(202612, text => { });
            // INV-1005's printers: 2,500.00 at 5%, 40% of it Carla Wong's share, now Jane Doe's.
            Assert.Equal(2, TestDb.Scalar("SELECT SalesRepID FROM CTBaseData WHERE InvoiceID = 5 AND DetailOrdinal = 1"));
            // Amounts are in cents, and `IFNULL` turns a rep with no rows into 0. 2,500.00 × 0.05
            // = 125.00, of which 40% (50.00, 5000) goes to rep 1 and 75.00 (7500) stays with rep
            // 2, leaving rep 3 with 0.
            Assert.Equal(new[] { 7500, 5000, 0 }, new[] { 2, 1, 3 }.Select(rep => TestDb.Scalar("SELECT CAST(IFNULL(SUM(Amount), 0) * 100 AS SIGNED) FROM CTCommissionPayables WHERE InvoiceID = 5 AND SalesRepID = " + rep)));
        }

        [Fact]
        public void MissingMappingsArePopulatedWithACategoryAndRatesInZeroToOne()
        {
            TestDb.Reset();
            Assert.Empty(WhileShown<frmMissingMappings>(() => frmMissingMappings.Init(202612, null), form =>
            {
                // One line per missing pair of commission type and category.
                Assert.Equal(new[] { "Sales invoice: Hardware", "Sales invoice: Service", "Sales invoice: Supplies", "Standard credit memo: Supplies" },
                             Ui.Get<ListView>(form, "listMissingCategories").Items.Cast<ListViewItem>().Select(i => i.Text));
                // Reps with no rates are listed in this order.
                Assert.Equal(new[] { "Jane Doe", "Bob Lee", "Carla Wong" },
                             Ui.Get<ListView>(form, "listMissingSalesReps").Items.Cast<ListViewItem>().Select(i => i.Text));
                DGCalc categoryRate = Ui.Get<DGCalc>(form, "dgCalcCategoryRate");
                categoryRate.NumericValue = 1.5;
                // A rate of 1.5 is outside 0–1, so the form shows a box and stays open.
                Assert.Contains("between 0.0 and 1.0", Boxes(DialogResult.OK, () => Ui.Click(form, "btnOK")).Single());
                categoryRate.NumericValue = 0.5;
                Ui.Get<DGCalc>(form, "dgCalcSalesRepRate").NumericValue = 0.05;
                // With valid rates, OK saves without messages and closes the form with OK.
                Assert.Empty(Boxes(DialogResult.OK, () => Ui.Click(form, "btnOK")));
                Assert.Equal(DialogResult.OK, form.DialogResult);
            }));
            // Each of the four missing mappings is saved with the chosen category, effective from
            // the period.
            Assert.Equal(4, TestDb.Scalar("SELECT COUNT(*) FROM CTCategoryMappings WHERE CategoryID = 10 AND EffectiveFrom = 202612"));
            Assert.Equal(4, TestDb.Scalar("SELECT COUNT(*) FROM CTRateTables WHERE Rate = 0.5"));
            Assert.Equal(30, TestDb.Scalar("SELECT COUNT(*) FROM CTSalesRepRates WHERE Rate = 0.05 AND RateTypeID = 1"));
            // Nothing is missing now: no dialog, and processing gives every line of the period a payable.
            frmMissingMappings.Init(202612, null);
            ecmContext.ProcessCommissionPeriod(202612, text => { });
            // Every one of the 7 base data lines now has a payable.
            Assert.Equal(new[] { 7, 7 }, new[] { TestDb.Scalar("SELECT COUNT(*) FROM CTBaseData"), TestDb.Scalar("SELECT COUNT(*) FROM CTCommissionPayables WHERE BaseDataID IS NOT NULL") });
        }
    }
}
