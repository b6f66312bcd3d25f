/*
 * Checks the schema install form and the commission status transition on the installed database.
 * The first test starts without the schema and shows that a bad default rate creates nothing. It
 * then installs with a valid rate and checks the configuration and schema validation. The second
 * test adds Unknown payables, then changes eligibility modes in the database between calls to
 * TransitionCommissionStatuses and reads each payable's state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ecmAPP;
using Xunit;

namespace ecmTests
{
    public class SchemaTests
    {
        [Fact]
        public void SchemaLoadRefusesARateOutsideZeroToOneThenInstallsTheConfiguration()
        {
            TestDb.Reset(false);
            using (frmSchemaLoad form = Ui.New<frmSchemaLoad>(null, TestDb.SchemaScript(), 10))
            {
                form.Show();
                Ui.Get<TextBox>(form, "textDefaultCat1").Text = "1.5";
                List<string> shown = Ui.Messages(() => Ui.Click(form, "btnOK"));
                // The rate must lie between 0.0 and 1.0 inclusive, so 1.5 is refused with one
                // message.
                Assert.Contains("default rate must be between 0.0 and 1.0 inclusive", shown.Single());
                // The refused attempt created no CTConfig table, so querying it throws
                // MySqlException.
                Assert.Throws<MySqlConnector.MySqlException>(() => TestDb.Scalar("SELECT COUNT(*) FROM CTConfig"));

                Ui.Get<TextBox>(form, "textDefaultCat1").Text = "0.25";
                Assert.Empty(Ui.Messages(() => Ui.Click(form, "btnOK")));
                // A valid rate closes the form with OK.
                Assert.Equal(DialogResult.OK, form.DialogResult);
            }

            // No Refresh is called here, yet ecmConfiguration.Instance already reports the
            // installed monthly default.
            Assert.Equal(ecmContext.PeriodType.Monthly, ecmConfiguration.Instance.CommissionPeriodType);
            Assert.Equal(1, TestDb.Scalar("SELECT COUNT(*) FROM CTCommissionCategories WHERE CategoryID = 1 AND DefaultRate = 0.25"));
            Assert.Equal(ecmContext.SchemaStatus.OK, ecmContext.SchemaValidated(null));
            Assert.True(ecmContext.CoreSchemaValidated());
        }

        private static ecmContext.CommissionStatus State(int payableID)
        {
            // Casts the stored StateID straight to the enum. Payable IDs follow the order in which
            // TestDb.Payable inserted the rows.
            return (ecmContext.CommissionStatus)TestDb.Scalar("SELECT StateID FROM CTCommissionPayables WHERE PayableID = " + payableID);
        }

        [Fact]
        public void StatusTransitionsRunOnTheStandInInBothBranches()
        {
            TestDb.Reset();
            TestDb.Payable(1, 1, 10, ecmContext.CommissionStatus.Unknown);   // paid in full
            TestDb.Payable(5, 1, 10, ecmContext.CommissionStatus.Unknown);   // open

            // Issued only: every Unknown payable becomes Eligible.
            Ui.Call(typeof(ecmContext), "TransitionCommissionStatuses", 202612);
            Assert.Equal(ecmContext.CommissionStatus.Eligible, State(1));
            // Payables 1 and 2 are the first two inserted, for invoices 1 and 5.
            Assert.Equal(ecmContext.CommissionStatus.Eligible, State(2));

            // Paid on sales invoices: only the paid invoice's payable becomes Eligible.
            TestDb.Exec("UPDATE CTInvoiceEligibilities SET EligibilityModeID = 3 WHERE InvoiceTypeID = 1");
            // Both tables are set back to state 1, so the next call judges every payable again.
            TestDb.Exec("UPDATE CTCommissionPayables SET StateID = 1");
            TestDb.Exec("UPDATE CTBaseData SET StateID = 1");
            Ui.Call(typeof(ecmContext), "TransitionCommissionStatuses", 202612);
            Assert.Equal(ecmContext.CommissionStatus.Eligible, State(1));
            Assert.Equal(ecmContext.CommissionStatus.Pending, State(2));

            // Timely: the voided INV-1003 (nothing due, 42 days old at the cutoff) is concluded.
            TestDb.Payable(3, 3, 10, ecmContext.CommissionStatus.Unknown);
            TestDb.Exec("UPDATE CTInvoiceEligibilities SET EligibilityModeID = 4, TimelyDays = 60 WHERE InvoiceTypeID = 1");
            Ui.Call(typeof(ecmContext), "TransitionCommissionStatuses", 202612);
            // Trace: 42 days is within the 60-day limit, and with nothing due the payable ends as
            // Concluded.
            Assert.Equal(ecmContext.CommissionStatus.Concluded, State(3));
        }
    }
}
