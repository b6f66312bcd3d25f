/*
 * Runs commission processing end to end on the reset test database, then checks the base data
 * lines, payable amounts and state changes it produces. Each test first writes configuration
 * through ecmContext helpers, such as category mappings, rate tables, rep rates, modes and splits.
 * It then processes a period and reads the results back with SQL. Processing order matters: a
 * period is finalized only after processing, only the last finalized period can be unfinalized,
 * and a finalized period cannot be processed. Amounts are compared in whole cents.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ecmAPP;
using Xunit;

namespace ecmTests
{
    public class ProcessingTests
    {
        /// <summary>
        /// Runs ProcessCommissionPeriod with a callback that collects progress texts, and NotEmpty
        /// proves the callback was used. Any exception from processing passes through to the
        /// caller, which is how the finalize test sees a finalized period refused.
        /// </summary>
        private static void Process(int period)
        {
            List<string> progress = new List<string>();
            ecmContext.ProcessCommissionPeriod(period, text => progress.Add(text));
            Assert.NotEmpty(progress);
        }

        private static int Amount(string where)
        {
            // Multiplying by 100 and casting to SIGNED turns the decimal sum into whole cents, so
            // 21.00 compares as 2100. The where text is appended as is, so callers pass plain SQL.
            return TestDb.Scalar("SELECT CAST(SUM(Amount) * 100 AS SIGNED) FROM CTCommissionPayables WHERE " + where);
        }

        [Fact]
        public void ProcessingMakesBaseDataAndPayablesFromTheConfigurationInForce()
        {
            TestDb.Reset();
            // Sales invoices: hardware, supplies and service lines map to their categories.
            ecmContext.AddCommissionTypeMappingRecord((int)ecmContext.CommissionType.SalesInvoice, 1, 200501, (int)ecmContext.CommissionCategory.HW);
            ecmContext.AddCommissionTypeMappingRecord((int)ecmContext.CommissionType.SalesInvoice, 2, 200501, (int)ecmContext.CommissionCategory.SUP);
            ecmContext.AddCommissionTypeMappingRecord((int)ecmContext.CommissionType.SalesInvoice, 3, 200501, (int)ecmContext.CommissionCategory.SVC);
            // Category 3's rate table factor of 0.5 is the one that enters the installation
            // example below.
            ecmContext.AddRateTableRecord((int)ecmContext.CommissionType.SalesInvoice, 3, 200501, 0.5, null);
            ecmContext.AddSalesRepRateRecord(2, (int)ecmContext.CommissionCategory.HW, 200501, 0.05);
            ecmContext.AddSalesRepRateRecord(2, (int)ecmContext.CommissionCategory.SVC, 200501, 0.10);
            ecmContext.AddSalesRepRateRecord(2, (int)ecmContext.CommissionCategory.SUP, 202701, 0.10);   // not yet in force
            // Gross profit on sales invoices; Bob Lee (2) shares hardware with Jane Doe (1) at 40%.
            ecmContext.AddInvoiceMode((int)ecmContext.CommissionType.SalesInvoice, 1, 200501, (int)ecmContext.CommissionMode.GP);
            ecmContext.AddSplitForMember(2, 1, 200501);
            // Together with the GP mode set above, the commissionable amount is price minus cost.
            // The split gives rep 1 40% of rep 2's hardware commission only.
            ecmContext.AddTeamSplitRecord(2, 1, (int)ecmContext.CommissionCategory.HW, 200501, 0.4);

            Process(202612);

            // December holds INV-1004 .. INV-1006 and the credit memo CM-1007: seven lines.
            Assert.Equal(7, TestDb.Scalar("SELECT COUNT(*) FROM CTBaseData WHERE ActualPeriod = 202612"));
            // INV-1005 (Bob Lee): printers 2500 - 1800 = 700 GP at 5%: 35.00, 40% of it to Jane Doe;
            // installation 600 - 250 = 350 at 50% of 10%: 17.50.
            Assert.Equal(2100, Amount("InvoiceID = 5 AND SalesRepID = 2 AND CategoryID = 1"));
            // Trace: 35.00 times 40% is 14.00 for rep 1, which leaves 21.00 (2100) for rep 2. The
            // installation line gives 350 times 0.5 times 0.10, which is 17.50.
            Assert.Equal(1400, Amount("InvoiceID = 5 AND SalesRepID = 1"));
            Assert.Equal(1750, Amount("InvoiceID = 5 AND CategoryID = 3"));
            // Invoice 7, the credit memo, yields a zero sum.
            Assert.Equal(0, Amount("InvoiceID = 7"));
            // Issued invoices only: the paid INV-1006's payables become Eligible.
            Assert.Equal(0, TestDb.Scalar("SELECT COUNT(*) FROM CTCommissionPayables WHERE InvoiceID = 6 AND StateID <> " + (int)ecmContext.CommissionStatus.Eligible));
            // The status check on invoice 6 above must find no payable outside Eligible, and the
            // period itself is now Processed.
            Assert.Equal(ecmContext.CommissionPeriodState.Processed, ecmContext.CommissionPeriodStatus(202612));

            // Processing again rebuilds the period and keeps ad hoc payments entered by users and
            // the reassignment of INV-1005 to Carla Wong (3).
            ecmContext.ReassignInvoice(5, 2, 3, 202612);
            // The reassignment moves invoice 5 from rep 2 to rep 3 for 202612. This bonus row is
            // marked UserEntered = 1 and has no invoice. Both must survive the rebuild below.
            TestDb.Exec("INSERT INTO CTCommissionPayables (ActualPeriod, DetailOrdinal, SalesRepID, CommissionTypeID, PayableTypeID, CategoryID, Description, Commissionable, Rate, Amount, UserEntered, StateID, UpdaterID, LastUpdate) "
                      + "VALUES (202612, 0, 3, 20, 20, 7, 'Bonus', 0, 0, 50, 1, 3, 'ADMIN', CURRENT_TIMESTAMP)");
            Process(202612);
            // There are still seven lines after the second run, so the period is rebuilt, not
            // appended to.
            Assert.Equal(7, TestDb.Scalar("SELECT COUNT(*) FROM CTBaseData WHERE ActualPeriod = 202612"));
            Assert.Equal(1, TestDb.Scalar("SELECT COUNT(*) FROM CTCommissionPayables WHERE Description = 'Bonus'"));
            Assert.Equal(0, TestDb.Scalar("SELECT COUNT(*) FROM CTBaseData WHERE InvoiceID = 5 AND SalesRepID <> 3"));
            // Every base line of invoice 5 now names rep 3, who receives two of its payables.
            Assert.Equal(2, TestDb.Scalar("SELECT COUNT(*) FROM CTCommissionPayables WHERE InvoiceID = 5 AND SalesRepID = 3"));
        }

        [Fact]
        public void AContractInvoiceIsQualifiedByItsContractCode()
        {
            TestDb.Reset();
            // INV-1011 bills Bob Lee's (2) contract CT-2002, coded All-inclusive (2); INV-1010 bills
            // Jane Doe's CT-2001, coded Service only (1), which has no mapping.
            int contract = (int)ecmContext.CommissionType.ContractInvoice;
            // For contract invoices the second argument is the contract code (2), not an item
            // category.
            ecmContext.AddCommissionTypeMappingRecord(contract, 2, 200501, (int)ecmContext.CommissionCategory.CTR);
            ecmContext.AddRateTableRecord(contract, 2, 200501, 0.5, null);
            ecmContext.AddSalesRepRateRecord(2, (int)ecmContext.CommissionCategory.CTR, 200501, 0.10);
            ecmContext.AddSalesRepRateRecord(1, (int)ecmContext.CommissionCategory.CTR, 200501, 0.10);

            Process(202701);

            // 450.00 at 50% of 10%: 22.50.
            Assert.Equal(2250, Amount("InvoiceID = 11 AND SalesRepID = 2"));
            // Trace: 450.00 times the rate table's 0.5 times rep 2's 0.10 gives 22.50 (2250).
            // Invoice 10 carries contract code 1, which has no mapping, so it yields nothing even
            // though rep 1 has a CTR rate.
            Assert.Equal(0, Amount("InvoiceID = 10"));
            ListView missing = new ListView();
            // Fills the list with one "type: category" text for each unmapped combination found
            // for 202701, in exactly the order asserted.
            ecmContext.PopulateMissingCategoryMappings(202701, missing);
            Assert.Equal(new[] { "Contract invoice: Service only", "Sales invoice: Supplies", "Service invoice: Service", "Service invoice: Supplies" },
                         missing.Items.Cast<ListViewItem>().Select(i => i.Text));
        }

        [Fact]
        public void OnlyAProcessedPeriodFinalizesAndOnlyTheLastFinalizedUnfinalizes()
        {
            TestDb.Reset();
            ecmContext.AddCommissionTypeMappingRecord((int)ecmContext.CommissionType.SalesInvoice, 2, 200501, (int)ecmContext.CommissionCategory.SUP);
            ecmContext.AddSalesRepRateRecord(2, (int)ecmContext.CommissionCategory.SUP, 200501, 0.10);
            int baseCount, otherCount;

            // xUnit's Assert.Throws<Exception> requires the exact type System.Exception, so
            // refusing an unprocessed period must throw that type and not a subclass.
            Assert.Throws<Exception>(() => ecmContext.FinalizeCommissionPeriod(202611, out baseCount, out otherCount));
            Process(202611);
            ecmContext.FinalizeCommissionPeriod(202611, out baseCount, out otherCount);
            // The first out count gives the number of base lines finalized; the other count is not
            // checked here.
            Assert.Equal(5, baseCount);
            Assert.Equal(ecmContext.CommissionPeriodState.Finalized, ecmContext.CommissionPeriodStatus(202611));
            // Finalizing moved two payables to Paid.
            Assert.Equal(2, TestDb.Scalar("SELECT COUNT(*) FROM CTCommissionPayables WHERE StateID = " + (int)ecmContext.CommissionStatus.Paid));
            // Processing a finalized period is refused with the same exact exception type.
            Assert.Throws<Exception>(() => Process(202611));

            // The credit memo on the paid INV-1002 is marked for the status transitions.
            Process(202612);
            Assert.Equal(1, TestDb.Scalar("SELECT COUNT(*) FROM CTBaseData WHERE InvoiceID = 7 AND TransactionType = '**21** CM'"));
            ecmContext.FinalizeCommissionPeriod(202612, out baseCount, out otherCount);
            // Once 202612 is finalized, 202611 is no longer the last finalized period, so it
            // cannot be unfinalized.
            Assert.Throws<Exception>(() => ecmContext.UnfinalizeCommissionPeriod(202611, out baseCount, out otherCount));
            ecmContext.UnfinalizeCommissionPeriod(202612, out baseCount, out otherCount);
            Assert.Equal(ecmContext.CommissionPeriodState.Processed, ecmContext.CommissionPeriodStatus(202612));
            // Unfinalizing returns 202612 to Processed and leaves none of its payables Paid.
            Assert.Equal(0, TestDb.Scalar("SELECT COUNT(*) FROM CTCommissionPayables WHERE ActualPeriod = 202612 AND StateID = " + (int)ecmContext.CommissionStatus.Paid));
        }
    }
}
