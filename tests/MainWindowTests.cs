/*
 * Drives the main commission window from start to finish: schema check, seeded category mappings
 * and one rate, then processing a period, opening every screen from the menu, and finalizing. The
 * window's message boxes and dialogs are captured through `Ui.Messages` and `Ui.Answering`, so no
 * modal call is left waiting. The steps must run in this order: processing needs the period
 * selected, the screens need the processed rep and invoice lists, and finalizing is last because
 * it disables processing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ecmAPP;
using Xunit;

namespace ecmTests
{
    public class MainWindowTests
    {
        /// <summary>
        /// Finds a menu item of the form by its control name.
        /// </summary>
        private static ToolStripMenuItem Menu(frmECM form, string name)
        {
            return Ui.Get<ToolStripMenuItem>(form, name);
        }

        [Fact]
        public void MainWindowProcessesAndFinalizesThePeriodAndOpensEveryScreen()
        {
            TestDb.Reset();
            // Invokes `ValidateSchema` by name with a single null argument; it must return true
            // before the window is used.
            Assert.True((bool)Ui.Call(typeof(Program), "ValidateSchema", new object[] { null }));
            // The mappings take effect from period 200501, but only rep 2 gets a rate, so the
            // other reps still lack rates when processing starts.
            ecmContext.AddCommissionTypeMappingRecord((int)ecmContext.CommissionType.SalesInvoice, 1, 200501, (int)ecmContext.CommissionCategory.HW);
            ecmContext.AddCommissionTypeMappingRecord((int)ecmContext.CommissionType.SalesInvoice, 2, 200501, (int)ecmContext.CommissionCategory.SUP);
            ecmContext.AddCommissionTypeMappingRecord((int)ecmContext.CommissionType.SalesInvoice, 3, 200501, (int)ecmContext.CommissionCategory.SVC);
            ecmContext.AddCommissionTypeMappingRecord((int)ecmContext.CommissionType.StandardCreditMemo, 2, 200501, (int)ecmContext.CommissionCategory.SUP);
            ecmContext.AddSalesRepRateRecord(2, (int)ecmContext.CommissionCategory.HW, 200501, 0.05);

            using (frmECM form = new frmECM(null))
            {
                form.Show();
                ComboBox period = Ui.Get<ComboBox>(form, "comboPeriod");
                ListView reps = Ui.Get<ListView>(form, "listSalesReps");
                ListView invoices = Ui.Get<ListView>(form, "listInvoices");
                // Before any change, the combo selects the period computed for today's date.
                Assert.Equal(ecmContext.CommissionPeriodForDate(DateTime.Today), ((ecmReference)period.SelectedItem).ID);
                // Selecting 202612 puts the period into the state the rest of the test checks.
                Program.SelectDropDownItem(202612, period);

                // Reps without rates are offered first (missing mappings), then the period is processed.
                List<string> shown = Ui.Messages(() => Menu(form, "menuProcess").PerformClick());
                Assert.Contains(shown, s => s.Contains("Missing"));
                // After processing, the combo text carries the period's new state.
                Assert.Equal("202612 (Processed)", period.Text);
                Assert.Equal("$125.00", reps.Items.Cast<ListViewItem>().Single(i => (int)i.Tag == 2).SubItems[1].Text);
                // The invoice list shows the period's credit memo and invoices in this order;
                // index 2 below is `INV-1005`.
                Assert.Equal(new[] { "CM-1007", "INV-1004", "INV-1005", "INV-1006" }, invoices.Items.Cast<ListViewItem>().Select(i => i.Text));

                // Every screen opens from it (the selected rep's and invoice's too).
                string[] screens = { "menuConfiguration", "menuDraws", "menuActivityData", "menuAdHoc", "menuInvoiceAdHoc", "menuPayables", "menuReassign", "menuAbout" };
                shown = Ui.Messages(() => Array.ForEach(screens, name =>
                {
                    // Rep 2 and the third invoice are selected again before each click, so every
                    // screen opens for the same rep and invoice.
                    reps.Items.Cast<ListViewItem>().Single(i => (int)i.Tag == 2).Selected = true;
                    invoices.Items[2].Selected = true;
                    Menu(form, name).PerformClick();
                }));
                string[] expected = { "Configure", "Draws", "External Activity Data Entry", "[For period 202612]", "[For Invoice INV-1005 only]", "Commission payables for Bob Lee", "Reassign Invoice", "About" };
                // Each expected title must appear in some captured text; together they show that
                // each of the eight screens opened for the selected period, rep or invoice.
                Assert.All(expected, title => Assert.Contains(shown, s => s.Contains(title)));
                // F1 is sent straight to the key handler, which shows a single help message naming
                // the form.
                Assert.Equal(new[] { "Help topic: frmECM" }, Ui.Messages(() => Ui.Call(form, "frmECM_KeyUp", form, new KeyEventArgs(Keys.F1))));

                // Finalizing locks the period.
                Ui.Answering(DialogResult.Yes, () => Menu(form, "menuFinalize").PerformClick());
                Assert.Equal(ecmContext.CommissionPeriodState.Finalized, ecmContext.CommissionPeriodStatus(202612));
                Assert.False(Menu(form, "menuProcess").Enabled);
                // A finalized period can no longer be processed, only unfinalized.
                Assert.True(Menu(form, "menuUnfinalize").Enabled);
            }
        }
    }
}
