/*
 * Moves commission payables and their base-data rows between status codes for one commission
 * period, using set-based SQL UPDATE statements run on the shared Connection. A count over
 * CTInvoiceEligibilities picks one of two rule sets. The short CASE is used when no setting has a
 * mode other than None or Issued. The full rule works per invoice type and sales group and also
 * weighs voids, amounts due, receipt dates and timely-day limits. Both paths update payables
 * first, copy payable status onto base data touched today, run a rule pass on base data, and force
 * standard credit memos to Eligible. Each path runs inside one named transaction that is rolled
 * back and rethrown on failure.
 */
using System;
using ecmAPP;
using DG.DB;
using Utils = DG.DB.Utils;

namespace ecmAPP
{
    public partial class ecmContext
    {
        /// <summary>
        /// Static, so it works only through the static Connection, ExecuteNonQuery and the period
        /// helpers of ecmContext. commissionPeriod is spliced as an integer straight into every
        /// ActualPeriod= and EffectiveFrom &lt;= filter, so it must use the same numbering as those
        /// columns. Nothing is returned; the outcome is the set of rows whose StateID changed.
        /// </summary>
        private static void TransitionCommissionStatuses(int commissionPeriod)
        // Update the Base Data/Payable status values...
        {
            // One SQLString is reused for every statement, and each new statement starts with
            // Reset so that text from the previous query never leaks into the next one.
            SQLString sql = new SQLString();
            Results rs;
            // Format "D" renders an enum as its plain decimal number, so these strings can be
            // spliced straight into comparisons against StateID. An enum member whose value is 3
            // becomes the text 3, not its name.
            string statusUnknownValue = CommissionStatus.Unknown.ToString("D");
            string statusPendingValue = CommissionStatus.Pending.ToString("D");
            string statusEligibleValue = CommissionStatus.Eligible.ToString("D");
            string statusExpiredValue = CommissionStatus.Expired.ToString("D");
            string statusOnHoldValue = CommissionStatus.OnHold.ToString("D");
            string statusPaidValue = CommissionStatus.Paid.ToString("D");
            string statusConcludedValue = CommissionStatus.Concluded.ToString("D");
            // These three SQL fragments start null and are filled only in the branch that uses
            // them: unwindStatus in the simple path, appliedDate and eligibilityStatus in the full
            // path.
            string appliedDate = null;
            string eligibilityStatus = null;
            string unwindStatus = null;

            // Assigned only in the full-rule branch, where it is the cutoff that every applied
            // date is compared with.
            DateTime startDate;

            // Called before the eligibility count is taken; nothing it returns is kept by this
            // method.
            FirstCommissionPeriodProcessed();

            // Counts eligibility settings whose mode is neither None nor Issued across all invoice
            // types, groups and effective dates, not only those in force for this period.
            sql.Append("SELECT COUNT(*) FROM CTInvoiceEligibilities WHERE EligibilityModeID NOT IN (" + EligibilityMode.None.ToString("D") + ", " + EligibilityMode.Issued.ToString("D") + ")");
            // The count comes back in rs as the first column of its single row.
            Connection.ExecuteSQLStringWithRs(sql, out rs);

            // Zero means no setting asks for payment or timing checks, so the shorter rule, which
            // ignores receipts and eligibility modes, is used. An empty CTInvoiceEligibilities
            // table also lands here.
            if (rs.FieldValueInt(0) == 0)
            {
                // Yields NewStatus from the row's current StateID, its commission type's
                // InvoiceTypeID and whether the invoice has a VoidID. For InvoiceType.Other, only
                // an OnHold row on a voided invoice moves, and it becomes Eligible. For any other
                // invoice type, Unknown becomes Eligible and OnHold on a voided invoice becomes
                // Concluded. Every other case keeps tgt.StateID, which the outer WHERE then
                // filters out. The fragment refers to the aliases tgt, ct and ari, so any query
                // that embeds it must define them.
                unwindStatus =
                "         CASE ct.InvoiceTypeID WHEN " + InvoiceType.Other.ToString("D") + " THEN CASE WHEN tgt.StateID=" + statusOnHoldValue + " AND ari.VoidID IS NOT NULL THEN " + statusEligibleValue + " ELSE tgt.StateID END" + Environment.NewLine +
                "                                      ELSE CASE WHEN tgt.StateID=" + statusUnknownValue + " THEN " + statusEligibleValue + Environment.NewLine +
                "                                                WHEN tgt.StateID=" + statusOnHoldValue + " AND ari.VoidID IS NOT NULL THEN " + statusConcludedValue + Environment.NewLine +
                "                                                ELSE tgt.StateID" + Environment.NewLine +
                "                                           END" + Environment.NewLine +
                "                END AS NewStatus";

                // The same name is given to CommitTrans and RollbackTrans below, so all three
                // calls must keep matching.
                Connection.BeginTrans("StatusTransitions");

                try
                {
                    // ------------------ CTCommissionPayables ------------------
                    sql.Reset();
                    // Only payables of type FirstNonSource in this ActualPeriod that are now
                    // Unknown or OnHold are rated. The derived table ns holds the computed status
                    // per PayableID, and the outer UPDATE joins it back. The last WHERE skips rows
                    // whose status would not change, so UpdaterID and LastUpdate are stamped only
                    // on rows that really moved. The next step depends on that timestamp.
                    sql.Append("UPDATE cp" + Environment.NewLine +
                               "SET    cp.StateID = ns.NewStatus," + Environment.NewLine +
                               "       cp.UpdaterID='admin'," + Environment.NewLine +
                               "       cp.LastUpdate=CURRENT_TIMESTAMP" + Environment.NewLine +
                               "FROM   CTCommissionPayables cp" + Environment.NewLine +
                               "JOIN   ( SELECT tgt.PayableID," + Environment.NewLine +
                               "       " + unwindStatus + Environment.NewLine +
                               "         FROM   CTCommissionPayables tgt" + Environment.NewLine +
                               "         JOIN   CTCommissionTypes    ct  ON tgt.CommissionTypeID=ct.CommissionTypeID" + Environment.NewLine +
                               "         JOIN   ARInvoices           ari ON tgt.InvoiceID=ari.InvoiceID" + Environment.NewLine +
                               "         WHERE  tgt.PayableTypeID = " + CommissionType.FirstNonSource.ToString("D") + Environment.NewLine +
                               "         AND    tgt.ActualPeriod=" + commissionPeriod.ToString() + Environment.NewLine +
                               "         AND    tgt.StateID IN (" + statusUnknownValue + ", " + statusOnHoldValue + ")" + Environment.NewLine +
                               "       )                    ns ON cp.PayableID=ns.PayableID" + Environment.NewLine +
                               "WHERE  cp.StateID != ns.NewStatus");
                    // If this or any later statement throws, the catch below rolls back and
                    // nothing from this path is kept.
                    ExecuteNonQuery("Payable status transitions (std)", sql);
                    // ----------------------------------------------------------

                    // -------------------- CTBaseData --------------------------
                    sql.Reset();
                    // Copies each payable's status onto its base-data row, but only for payables
                    // whose LastUpdate falls on today's date. That is why the payable update must
                    // run first and stamp LastUpdate. The test is by calendar day, not by this
                    // run, so payables updated earlier the same day are picked up too.
                    sql.Append("UPDATE bd" + Environment.NewLine +
                    "SET    bd.StateID=cp.StateID" + Environment.NewLine +
                    "FROM   CTBaseData           bd" + Environment.NewLine +
                    "JOIN   CTCommissionPayables cp ON bd.BaseDataID=cp.BaseDataID" + Environment.NewLine +
                    "WHERE  bd.StateID != cp.StateID" + Environment.NewLine +
                    "AND    DATEDIFF(day, cp.LastUpdate, CURRENT_TIMESTAMP)=0");

                    ExecuteNonQuery("Match record status values...", sql);

                    // Force financial bases to Pending...
                    sql.Reset();
                    // Applies the same unwindStatus rule to base data of this period that is still
                    // Unknown or OnHold. There is no payable-type filter here, so rows without a
                    // FirstNonSource payable are rated too. A row the copy step just moved out of
                    // Unknown or OnHold is no longer selected.
                    sql.Append("UPDATE bd" + Environment.NewLine +
                               "SET    bd.StateID = ns.NewStatus," + Environment.NewLine +
                               "       bd.UpdaterID='admin'," + Environment.NewLine +
                               "       bd.LastUpdate=CURRENT_TIMESTAMP" + Environment.NewLine +
                               "FROM   CTBaseData bd" + Environment.NewLine +
                               "JOIN   ( SELECT tgt.BaseDataID," + Environment.NewLine +
                               "                " + unwindStatus + Environment.NewLine +
                               "         FROM   CTBaseData        tgt" + Environment.NewLine +
                               "         JOIN   CTCommissionTypes ct  ON tgt.CommissionTypeID=ct.CommissionTypeID" + Environment.NewLine +
                               "         JOIN   ARInvoices        ari ON tgt.InvoiceID=ari.InvoiceID" + Environment.NewLine +
                               "         WHERE  tgt.StateID IN (" + statusUnknownValue + ", " + statusOnHoldValue + ")" + Environment.NewLine +
                               "         AND    tgt.ActualPeriod=" + commissionPeriod.ToString() + Environment.NewLine +
                               "       ) ns ON bd.BaseDataID=ns.BaseDataID" + Environment.NewLine +
                               "WHERE  bd.StateID != ns.NewStatus");
                    // Runs after the copy step inside the same transaction, so this pass already
                    // sees the status values copied from payables.
                    ExecuteNonQuery("Base data status transitions (std)", sql);

                    // Standard Credit Memos should all be elligble
                    sql.Reset();
                    // Not limited to commissionPeriod: every base-data row of the
                    // StandardCreditMemo commission type that is still Unknown becomes Eligible,
                    // whatever its period. Neither UpdaterID nor LastUpdate is stamped.
                    sql.Append("UPDATE CTBaseData" + Environment.NewLine +
                               "SET    StateID=" + CommissionStatus.Eligible.ToString("D") + Environment.NewLine +
                               "WHERE  CommissionTypeID=" + CommissionType.StandardCreditMemo.ToString("D") + Environment.NewLine +
                               "AND    StateID=" + CommissionStatus.Unknown.ToString("D"));
                    ExecuteNonQuery("Standard credit Memos all become Eligible", sql);
                    // ----------------------------------------------------------
                    Connection.CommitTrans("StatusTransitions");
                }
                catch (Exception ex)
                {
                    // Undoes every update of this path so that payables and base data are not left
                    // half transitioned.
                    Connection.RollbackTrans("StatusTransitions");
                    // The exception goes on to the caller only after the rollback has run.
                    throw (ex);
                }
            }
            else
            {
                // If detail has an CM  then Change it to eligible
                // SPECIAL LOGIC for updating the payable and basedata status of commission paid invoices that are updated to  
                // be payable. These are a special case where we look for commission payable with a special transaction type 

                DateTime commissionPeriodStart, commissionPeriodEnd;
                // Works from the period after commissionPeriod, so commissionPeriodStart is the
                // first date of the following period under the configured PayPeriodBias.
                DatesForCommissionPeriod(NextCommissionPeriod(commissionPeriod),
                                          ecmConfiguration.Instance.PayPeriodBias,
                                          out commissionPeriodStart,
                                          out commissionPeriodEnd);


                // This start date becomes the cutoff. The Timely rules below treat an applied date
                // on or before it differently from one after it.
                startDate = commissionPeriodStart;
                // SQL expression for an invoice's latest receipt date, taken from der. An invoice
                // with no receipts gets the cutoff itself, so it always falls on the on-or-before
                // side of each cutoff test, and its age is counted from the invoice date to the
                // cutoff.
                appliedDate = "ISNULL(der.LastAppliedDate, " + Utils.Basic.SQLQuotedDateOnlyString(commissionPeriodStart) + ")";
                

                // Sets 30 * 60 = 1800 for the long joins below. The value SetCommandTimeout
                // returns is kept and put back in the finally block, whether the transaction
                // commits or rolls back.
                int commandTimeout = Connection.SetCommandTimeout(30 * 60);

                // Opened after the timeout change. The finally block restores the timeout once the
                // commit or rollback is done.
                Connection.BeginTrans("StatusTransitions");

                try
                {
                    // Needs the aliases tgt, ari, ct and ie, plus der through appliedDate. For
                    // InvoiceType.Other, only OnHold on a voided invoice moves, and it becomes
                    // Concluded. Otherwise the eligibility mode for the row's invoice type and
                    // sales group decides. Issued: Unknown becomes Eligible, and OnHold on a void
                    // becomes Concluded. Paid: Unknown or Pending becomes Concluded if voided,
                    // Eligible once Due is 0.00, and Pending otherwise. Timely: days from invoice
                    // date to appliedDate are weighed against TimelyDays, and appliedDate is
                    // compared with the cutoff. Any other mode keeps the current status.
                    eligibilityStatus =
                        "         CASE ct.InvoiceTypeID" + Environment.NewLine +
                        "                    WHEN " + InvoiceType.Other.ToString("D") + " THEN CASE WHEN tgt.StateID=" + statusOnHoldValue + " AND ari.VoidID IS NOT NULL THEN " + statusConcludedValue + " ELSE tgt.StateID END" + Environment.NewLine +
                        "                    ELSE CASE ie.EligibilityModeID" + Environment.NewLine +
                        "                              WHEN " + EligibilityMode.Issued.ToString("D") + " THEN --Issued" + Environment.NewLine +
                        "                                   CASE WHEN tgt.StateID=" + statusUnknownValue + " THEN " + statusEligibleValue + Environment.NewLine +
                        "                                        WHEN tgt.StateID=" + statusOnHoldValue + " AND ari.VoidID IS NOT NULL THEN " + statusConcludedValue + Environment.NewLine +
                        "                                        ELSE tgt.StateID" + Environment.NewLine +
                        "                                   END" + Environment.NewLine +
                        "                              WHEN " + EligibilityMode.Paid.ToString("D") + " THEN -- Paid" + Environment.NewLine +
                        "                                   CASE WHEN tgt.StateID IN (" + statusUnknownValue + ", " + statusPendingValue + ") THEN" + Environment.NewLine +
                        "                                             CASE WHEN ari.VoidID IS NOT NULL THEN " + statusConcludedValue + Environment.NewLine +
                        "                                                  WHEN ari.Due = 0.00 THEN " + statusEligibleValue + Environment.NewLine +
                        "                                                  ELSE " + statusPendingValue + Environment.NewLine +
                        "                                             END" + Environment.NewLine +
                        "                                        ELSE tgt.StateID" + Environment.NewLine +
                        "                                   END" + Environment.NewLine +
                        "                             WHEN " + EligibilityMode.Timely.ToString("D") + " THEN -- Timely" + Environment.NewLine +
                        "                                  CASE WHEN ari.VoidID IS NOT NULL THEN" + Environment.NewLine +
                        "                                            CASE WHEN ari.Due = 0.00 AND DateDiff(day,ari.Date, " + appliedDate + ") <= ie.TimelyDays THEN" + Environment.NewLine +
                        "                                                      CASE WHEN tgt.StateID IN (" + statusUnknownValue + ", " + statusPendingValue + ", " + statusExpiredValue + ", " + statusOnHoldValue + ") AND " + appliedDate + " <= " + Utils.Basic.SQLQuotedDateOnlyString(startDate) + " THEN " + statusConcludedValue + Environment.NewLine +
                        "                                                           WHEN tgt.StateID = " + statusUnknownValue + " AND " + appliedDate + " > " + Utils.Basic.SQLQuotedDateOnlyString(startDate) + " THEN " + statusPendingValue + Environment.NewLine +
                        "                                                           ELSE tgt.StateID" + Environment.NewLine +
                        "                                                      END" + Environment.NewLine +
                        "                                                 WHEN ari.Due = 0.00 AND DateDiff(day,ari.Date, " + appliedDate + ") <= ie.TimelyDays THEN" + Environment.NewLine +
                        "                                                      CASE WHEN tgt.StateID IN (" + statusUnknownValue + ", " + statusPendingValue + ", " + statusExpiredValue + ", " + statusOnHoldValue + ") AND " + appliedDate + " <= " + Utils.Basic.SQLQuotedDateOnlyString(startDate) + " THEN " + statusConcludedValue + Environment.NewLine +
                        "                                                           WHEN tgt.StateID = " + statusUnknownValue + " AND " + appliedDate + " > " + Utils.Basic.SQLQuotedDateOnlyString(startDate) + " THEN " + statusPendingValue + Environment.NewLine +
                        "                                                           else tgt.StateID" + Environment.NewLine +
                        "                                                      END" + Environment.NewLine +
                        "                                                 ELSE tgt.StateID" + Environment.NewLine +
                        "                                            END" + Environment.NewLine +
                        "                                       WHEN ari.VoidID IS NULL AND ari.Due=0.00 AND DateDiff(day,ari.Date, " + appliedDate + ") <= ie.TimelyDays  THEN" + Environment.NewLine +
                        "                                            CASE WHEN tgt.StateID IN (" + statusUnknownValue + ", " + statusPendingValue + ", " + statusExpiredValue + ", " + statusOnHoldValue + ") AND " + appliedDate + " <= " + Utils.Basic.SQLQuotedDateOnlyString(startDate) + " THEN " + statusEligibleValue + Environment.NewLine +
                        "                                                 WHEN tgt.StateID = " + statusUnknownValue + " AND " + appliedDate + " > " + Utils.Basic.SQLQuotedDateOnlyString(startDate) + " THEN " + statusPendingValue + Environment.NewLine +
                        "                                                 ELSE tgt.StateID" + Environment.NewLine +
                        "                                            END" + Environment.NewLine +
                        "                                       WHEN ari.VoidID IS NULL AND ari.Due=0.00 AND DateDiff(day,ari.Date, " + appliedDate + ") > ie.TimelyDays THEN" + Environment.NewLine +
                        "                                            CASE WHEN tgt.StateID IN (" + statusUnknownValue + ", " + statusPendingValue + ", " + statusExpiredValue + ", " + statusOnHoldValue + ") AND " + appliedDate + " <= " + Utils.Basic.SQLQuotedDateOnlyString(startDate) + " THEN " + statusConcludedValue + Environment.NewLine +
                        "                                                 WHEN tgt.StateID = " + statusUnknownValue + " AND " + appliedDate + " > " + Utils.Basic.SQLQuotedDateOnlyString(startDate) + " THEN " + statusPendingValue + Environment.NewLine +
                        "                                                 ELSE tgt.StateID" + Environment.NewLine +
                        "                                            END" + Environment.NewLine +
                        "                                       WHEN ari.VoidID IS NULL AND ari.Due != 0.00 AND DateDiff(day,ari.Date, " + appliedDate + ") <= ie.TimelyDays THEN" + Environment.NewLine +
                        "                                            CASE WHEN tgt.StateID IN (" + statusUnknownValue + ", " + statusPendingValue + ") AND " + appliedDate + " <= " + Utils.Basic.SQLQuotedDateOnlyString(startDate) + " THEN " + statusPendingValue + Environment.NewLine +
                        "                                                 WHEN tgt.StateID = " + statusUnknownValue + " AND " + appliedDate + " > " + Utils.Basic.SQLQuotedDateOnlyString(startDate) + " THEN " + statusPendingValue + Environment.NewLine +
                        "                                                 ELSE tgt.StateID" + Environment.NewLine +
                        "                                            END" + Environment.NewLine +
                        "                                       WHEN ari.VoidID IS NULL AND ari.Due != 0.00 AND DateDiff(day,ari.Date, " + appliedDate + ") > ie.TimelyDays AND  " + appliedDate + " <= " + Utils.Basic.SQLQuotedDateOnlyString(startDate) + " THEN" + Environment.NewLine +
                        "                                            CASE WHEN tgt.StateID IN (" + statusUnknownValue + ", " + statusPendingValue + ", " + statusExpiredValue + ") THEN " + statusExpiredValue + Environment.NewLine +
                        "                                                 WHEN tgt.StateID = " + statusUnknownValue + " AND " + appliedDate + " > " + Utils.Basic.SQLQuotedDateOnlyString(startDate) + " THEN " + statusPendingValue + Environment.NewLine +
                        "                                                 ELSE tgt.StateID" + Environment.NewLine +
                        "                                            END" + Environment.NewLine +
                        "                                       WHEN ari.VoidID IS NULL AND ari.Due != 0.00 AND DateDiff(day,ari.Date, " + appliedDate + ") > ie.TimelyDays AND  " + appliedDate + " > " + Utils.Basic.SQLQuotedDateOnlyString(startDate) + " THEN" + Environment.NewLine +
                        "                                            CASE WHEN tgt.StateID IN (" + statusUnknownValue + ", " + statusPendingValue + ", " + statusExpiredValue + ") THEN " + statusExpiredValue + Environment.NewLine +
                        "                                                 ELSE tgt.StateID" + Environment.NewLine +
                        "                                            END" + Environment.NewLine +
                        "                                       ELSE tgt.StateID" + Environment.NewLine +
                        "                                  END" + Environment.NewLine +
                        "                             ELSE tgt.StateID" + Environment.NewLine +
                        "                         END" + Environment.NewLine +
                        "                END AS NewStatus";

                    // The Timely cases apply when appliedDate is on or before the cutoff and the
                    // status is Unknown, Pending, Expired or OnHold. A non-voided invoice with Due
                    // 0.00 becomes Eligible if paid within TimelyDays and Concluded if paid later.
                    // A voided invoice paid within the limit becomes Concluded. An invoice with
                    // Due still open becomes Pending within the limit and Expired past it.
                    // Example: invoice dated 40 days before its last receipt, TimelyDays 30, Due
                    // 0.00, status Unknown gives DateDiff 40 > 30, so Concluded. An invoice with
                    // no receipts, Due 500 and dated 10 days before the cutoff gives 10 <= 30, so
                    // Pending.
                    sql.Reset();
                    // Per payable, this computes the new state with the eligibilityStatus rule. Payables
                    // whose base data TransactionType starts with '**21**' are set straight to
                    // Eligible, whatever the rule gives. Sales group (sg): each agent gets the
                    // group from their latest membership row with EffectiveFrom <= period, or
                    // group 1 when there is none. A pseudo rep 0 is always in group 1. Eligibility
                    // (ie): every invoice type is paired with every sales group, and the latest
                    // setting with EffectiveFrom <= period applies. Where no setting exists,
                    // EligibilityModeID defaults to 1 and TimelyDays to 0. Because these are inner
                    // joins, a payable whose rep is not in SHAgents (and is not rep 0), or whose
                    // group is not in CTSalesGroups, gets no row and is not updated. der gives the
                    // latest receipt date per invoice over all its receipt details. Invoices with
                    // no receipts get NULL, which appliedDate replaces with the cutoff.
                    sql.Append("UPDATE cp" + Environment.NewLine +
                            "SET    cp.StateID = CASE WHEN ns.TransactionType LIKE '**21**%' THEN " + CommissionStatus.Eligible.ToString("D") + " ELSE ns.NewStatus END," + Environment.NewLine +
                            "       cp.UpdaterID='admin'," + Environment.NewLine +
                            "       cp.LastUpdate=CURRENT_TIMESTAMP" + Environment.NewLine +
                            "FROM   CTCommissionPayables cp" + Environment.NewLine +
                            "JOIN   ( SELECT tgt.PayableID," + Environment.NewLine +
                            "                bd.TransactionType," + Environment.NewLine +
                            "       " + eligibilityStatus + Environment.NewLine +
                            "         FROM             CTCommissionPayables  tgt" + Environment.NewLine +
                            "         JOIN             CTBaseData            bd  ON tgt.BaseDataID=bd.BaseDataID" + Environment.NewLine +
                            "         JOIN             ARInvoices            ari ON tgt.InvoiceID = ari.InvoiceID" + Environment.NewLine +
                            "         JOIN             CTCommissionTypes     ct  ON bd.CommissionTypeID=ct.CommissionTypeID" + Environment.NewLine +
                            "         JOIN            ( SELECT 0 AS SalesRepID," + Environment.NewLine +
                            "                                  1 AS GroupID" + Environment.NewLine +
                            "                          UNION ALL" + Environment.NewLine +
                            "                           SELECT A1.SalesRepID," + Environment.NewLine +
                            "                                  ISNULL(A2.GroupID, 1) AS GroupID" + Environment.NewLine +
                            "                           FROM            ( SELECT AgentID AS SalesRepID FROM SHAgents ) A1" + Environment.NewLine +
                            "                           LEFT OUTER JOIN ( SELECT B1.GroupID," + Environment.NewLine +
                            "                                                    B1.SalesRepID," + Environment.NewLine +
                            "                                                    B2.EffectiveFrom" + Environment.NewLine +
                            "                                             FROM   CTSalesGroupMembers B1" + Environment.NewLine +
                            "                                             JOIN ( SELECT SalesRepID," + Environment.NewLine +
                            "                                                           MAX(EffectiveFrom) AS EffectiveFrom" + Environment.NewLine +
                            "                                                    FROM   CTSalesGroupMembers" + Environment.NewLine +
                            "                                                    WHERE  EffectiveFrom <= " + commissionPeriod.ToString() + Environment.NewLine +
                            "                                                    GROUP BY SalesRepID" + Environment.NewLine +
                            "                                                  )                     B2 ON B1.SalesRepID=B2.SalesRepID" + Environment.NewLine +
                            "                                                                          AND B1.EffectiveFrom=B2.EffectiveFrom" + Environment.NewLine +
                            "                                           )                                                   A2 ON A1.SalesRepID=A2.SalesRepID" + Environment.NewLine +
                            "                         )                      sg  ON bd.SalesRepID=sg.SalesRepID" + Environment.NewLine +
                            "         JOIN            ( SELECT A1.InvoiceTypeID," + Environment.NewLine +
                            "                                  A2.GroupID," + Environment.NewLine +
                            "                                  ISNULL(A3.EligibilityModeID, 1) AS EligibilityModeID," + Environment.NewLine +
                            "                                  ISNULL(A3.TimelyDays, 0) AS TimelyDays" + Environment.NewLine +
                            "                           FROM            CTInvoiceTypes A1" + Environment.NewLine +
                            "                           CROSS JOIN      ( SELECT GRoupID" + Environment.NewLine +
                            "                                             FROM   CTSalesGroups" + Environment.NewLine +
                            "                                           )              A2" + Environment.NewLine +
                            "                           LEFT OUTER JOIN ( SELECT B1.InvoiceTypeID," + Environment.NewLine +
                            "                                                    B1.GroupID," + Environment.NewLine +
                            "                                                    B1.EligibilityModeID," + Environment.NewLine +
                            "                                                    B1.TimelyDays" + Environment.NewLine +
                            "                                             FROM   CTInvoiceEligibilities B1" + Environment.NewLine +
                            "                                             JOIN   ( SELECT InvoiceTypeID," + Environment.NewLine +
                            "                                                             GroupID," + Environment.NewLine +
                            "                                                             MAX(EffectiveFrom) AS EffectiveFrom" + Environment.NewLine +
                            "                                                      FROM   CTInvoiceEligibilities" + Environment.NewLine +
                            "                                                      WHERE  EffectiveFrom <= " + commissionPeriod.ToString() + Environment.NewLine +
                            "                                                      GROUP BY InvoiceTypeID, GroupID" + Environment.NewLine +
                            "                                                    )                      B2 ON B1.InvoiceTypeID=B2.InvoiceTypeID" + Environment.NewLine +
                            "                                                                             AND B1.GroupID=B2.GroupID" + Environment.NewLine +
                            "                                                                             AND B1.EffectiveFrom=B2.EffectiveFrom" + Environment.NewLine +
                            "                                           )              A3 ON A1.InvoiceTypeID=A3.InvoiceTypeID" + Environment.NewLine +
                            "                                                            AND A2.GroupID=A3.GroupID " + Environment.NewLine +
                            "                         )                      ie  ON ct.InvoiceTypeID=ie.InvoiceTypeID" + Environment.NewLine +
                            "                                                   AND sg.GroupID=ie.GroupID" + Environment.NewLine +
                            "         LEFT OUTER JOIN ( SELECT ari.InvoiceID," + Environment.NewLine +
                            "                                  MAX(CASE WHEN r.AppliedID IS NOT NULL THEN rapp.ReceiptID ELSE rd.ReceiptID END) AS ReceiptID," + Environment.NewLine +
                            "                                  MAX(r.Date) AS LastAppliedDate," + Environment.NewLine +
                            "                                  MAX(r.DatePeriod) AS LastAppliedPeriod" + Environment.NewLine +
                            "                           FROM            ARReceiptDetails   rd" + Environment.NewLine +
                            "                           JOIN            ARReceipts         r   ON rd.ReceiptID = r.ReceiptID" + Environment.NewLine +
                            "                           JOIN            ARInvoices         ari ON ari.InvoiceID = rd.InvoiceID" + Environment.NewLine +
                            "                           LEFT OUTER JOIN ARReceipts         rapp ON rapp.ReceiptID = r.AppliedID" + Environment.NewLine +
                            "                                                                  AND rd.InvoiceID IN ( SELECT DISTINCT InvoiceID" + Environment.NewLine +
                            "                                                                                        FROM   CTBaseData" + Environment.NewLine +
                            "                                                                                        WHERE StateID IN ( 1,2,4 )" + Environment.NewLine +
                            "                                                                                      )" + Environment.NewLine +
                            "                           GROUP BY ari.InvoiceID" + Environment.NewLine +
                            "                         )                      der ON der.InvoiceID = bd.InvoiceID" + Environment.NewLine +
                            "         WHERE  tgt.StateID IN ( 1,2,4 )" + Environment.NewLine +
                            "         AND    tgt.ActualPeriod=" + commissionPeriod.ToString() + Environment.NewLine +
                            "       )                    ns ON cp.PayableID=ns.PayableID" + Environment.NewLine +
                            "WHERE  cp.StateID != ns.NewStatus");
                    // This pass rates only payables of this ActualPeriod whose StateID is one of
                    // the literal codes 1, 2 or 4. Sales group and eligibility are found through
                    // the base-data row's SalesRepID and CommissionTypeID, not through the
                    // payable's own columns. Rows whose new status equals the old one are skipped,
                    // so only moved payables get UpdaterID 'admin' and today's LastUpdate.
                    ExecuteNonQuery("Payable status transitions", sql);
                    // ----------------------------------------------------------

                    // -------------------- CTBaseData --------------------------
                    sql.Reset();
                    // Same day-based copy as in the simple path. Base data takes the status of any
                    // payable updated today, including '**21**' payables set to Eligible by the
                    // pass above. It must follow that pass so that LastUpdate already marks the
                    // changed payables.
                    sql.Append("UPDATE bd" + Environment.NewLine +
                    "SET    bd.StateID=cp.StateID" + Environment.NewLine +
                    "FROM   CTBaseData           bd" + Environment.NewLine +
                    "JOIN   CTCommissionPayables cp ON bd.BaseDataID=cp.BaseDataID" + Environment.NewLine +
                    "WHERE  bd.StateID != cp.StateID" + Environment.NewLine +
                    "AND    DATEDIFF(day, cp.LastUpdate, CURRENT_TIMESTAMP)=0");

                    // Runs before the base-data rule pass, which selects only rows still Unknown,
                    // so a row given a status here is not rated again.
                    ExecuteNonQuery("0. Match record status values...", sql);


                    // Force financial bases to Pending...
                    sql.Reset();
                    // Base data gets its own pass with the same eligibilityStatus rule, but only
                    // rows of this period that are still Unknown. Sales group comes from
                    // tgt.SalesRepID and eligibility from tgt.CommissionTypeID, so a row with no
                    // matching agent or group row is not rated. UpdaterID is the quoted
                    // application user name rather than the fixed 'admin' used for payables. The
                    // last WHERE keeps rows whose TransactionType matches '**21** %' out of this
                    // pass.
                    sql.Append("UPDATE bd" + Environment.NewLine +
                    "SET    bd.StateID=ns.NewStatus," + Environment.NewLine +
                    "       bd.UpdaterID=" + Utils.Basic.SQLQuotedString(DG.Environment.Common.AppUserName) + "," + Environment.NewLine +
                    "       bd.LastUpdate=CURRENT_TIMESTAMP" + Environment.NewLine +
                    "FROM   CTBaseData bd" + Environment.NewLine +
                    "JOIN   ( SELECT tgt.BaseDataID," + Environment.NewLine +
                    "                --Debug ari.InvoiceID, ct.InvoiceTypeID, ie.EligibilityModeID, ari.VoidID, ari.Due, ISNULL(der.LastAppliedDate,GetDate()) AS LastApplied, DateDiff(day,ari.Date,ISNULL(der.LastAppliedDate,GetDate())) AS Duration, ie.TimelyDays," + Environment.NewLine +
                    "       " + eligibilityStatus + Environment.NewLine +
                    "         FROM             CTBaseData        tgt" + Environment.NewLine +
                    "         JOIN             ARInvoices        ari ON tgt.InvoiceID = ari.InvoiceID" + Environment.NewLine +
                    "         JOIN             CTCommissionTypes ct  ON tgt.CommissionTypeID=ct.CommissionTypeID" + Environment.NewLine +
                    "         JOIN            ( SELECT 0 AS SalesRepID," + Environment.NewLine +
                    "                                  1 AS GroupID" + Environment.NewLine +
                    "                          UNION ALL" + Environment.NewLine +
                    "                           SELECT A1.SalesRepID," + Environment.NewLine +
                    "                                  ISNULL(A2.GroupID, 1) AS GroupID" + Environment.NewLine +
                    "                           FROM            ( SELECT AgentID AS SalesRepID FROM SHAgents ) A1" + Environment.NewLine +
                    "                           LEFT OUTER JOIN ( SELECT B1.GroupID," + Environment.NewLine +
                    "                                                    B1.SalesRepID," + Environment.NewLine +
                    "                                                    B2.EffectiveFrom" + Environment.NewLine +
                    "                                             FROM   CTSalesGroupMembers B1" + Environment.NewLine +
                    "                                             JOIN ( SELECT SalesRepID," + Environment.NewLine +
                    "                                                           MAX(EffectiveFrom) AS EffectiveFrom" + Environment.NewLine +
                    "                                                    FROM   CTSalesGroupMembers" + Environment.NewLine +
                    "                                                    WHERE  EffectiveFrom <= " + commissionPeriod.ToString() + Environment.NewLine +
                    "                                                    GROUP BY SalesRepID" + Environment.NewLine +
                    "                                                  )                     B2 ON B1.SalesRepID=B2.SalesRepID" + Environment.NewLine +
                    "                                                                          AND B1.EffectiveFrom=B2.EffectiveFrom" + Environment.NewLine +
                    "                                           )                                                   A2 ON A1.SalesRepID=A2.SalesRepID" + Environment.NewLine +
                    "                         )                  sg  ON tgt.SalesRepID=sg.SalesRepID" + Environment.NewLine +
                    "         JOIN            ( SELECT A1.InvoiceTypeID," + Environment.NewLine +
                    "                                  A2.GroupID," + Environment.NewLine +
                    "                                  ISNULL(A3.EligibilityModeID, 1) AS EligibilityModeID," + Environment.NewLine +
                    "                                  ISNULL(A3.TimelyDays, 0) AS TimelyDays" + Environment.NewLine +
                    "                           FROM            CTInvoiceTypes A1" + Environment.NewLine +
                    "                           CROSS JOIN      ( SELECT GRoupID" + Environment.NewLine +
                    "                                             FROM   CTSalesGroups" + Environment.NewLine +
                    "                                           )              A2" + Environment.NewLine +
                    "                           LEFT OUTER JOIN ( SELECT B1.InvoiceTypeID," + Environment.NewLine +
                    "                                                    B1.GroupID," + Environment.NewLine +
                    "                                                    B1.EligibilityModeID," + Environment.NewLine +
                    "                                                    B1.TimelyDays" + Environment.NewLine +
                    "                                             FROM   CTInvoiceEligibilities B1" + Environment.NewLine +
                    "                                             JOIN   ( SELECT InvoiceTypeID," + Environment.NewLine +
                    "                                                             GroupID," + Environment.NewLine +
                    "                                                             MAX(EffectiveFrom) AS EffectiveFrom" + Environment.NewLine +
                    "                                                             FROM   CTInvoiceEligibilities" + Environment.NewLine +
                    "                                                             WHERE  EffectiveFrom <= " + commissionPeriod.ToString() + Environment.NewLine +
                    "                                                             GROUP BY InvoiceTypeID, GroupID" + Environment.NewLine +
                    "                                                    )                      B2 ON B1.InvoiceTypeID=B2.InvoiceTypeID" + Environment.NewLine +
                    "                                                                             AND B1.GroupID=B2.GroupID" + Environment.NewLine +
                    "                                                                             AND B1.EffectiveFrom=B2.EffectiveFrom" + Environment.NewLine +
                    "                                           )              A3 ON A1.InvoiceTypeID=A3.InvoiceTypeID" + Environment.NewLine +
                    "                                                            AND A2.GroupID=A3.GroupID " + Environment.NewLine +
                    "                         )                  ie  ON ct.InvoiceTypeID=ie.InvoiceTypeID" + Environment.NewLine +
                    "                                               AND sg.GroupID=ie.GroupID" + Environment.NewLine +
                    "         LEFT OUTER JOIN ( SELECT ari.InvoiceID," + Environment.NewLine +
                    "                                  MAX(CASE WHEN r.AppliedID IS NOT NULL THEN rapp.ReceiptID ELSE rd.ReceiptID END) AS ReceiptID," + Environment.NewLine +
                    "                                  MAX(r.Date) AS LastAppliedDate," + Environment.NewLine +
                    "                                  MAX(r.DatePeriod) AS LastAppliedPeriod" + Environment.NewLine +
                    "                           FROM            ARReceiptDetails   rd" + Environment.NewLine +
                    "                           JOIN            ARReceipts         r   ON rd.ReceiptID = r.ReceiptID" + Environment.NewLine +
                    "                           JOIN            ARInvoices         ari ON ari.InvoiceID = rd.InvoiceID" + Environment.NewLine +
                    "                           LEFT OUTER JOIN ARReceipts         rapp ON rapp.ReceiptID = r.AppliedID" + Environment.NewLine +
                    "                           AND   rd.InvoiceID IN ( SELECT DISTINCT InvoiceID" + Environment.NewLine +
                    "                                                   FROM   CTBaseData" + Environment.NewLine +
                    "                                                   WHERE StateID=" + statusUnknownValue + Environment.NewLine +
                    "                                                 )" + Environment.NewLine +
                    "                           GROUP BY ari.InvoiceID" + Environment.NewLine +
                    "                         )                  der ON tgt.InvoiceID=der.InvoiceID" + Environment.NewLine +
                    "         WHERE  tgt.StateID=" + statusUnknownValue + Environment.NewLine +
                    "         AND    tgt.ActualPeriod=" + commissionPeriod.ToString() + Environment.NewLine +
                    "       )          ns ON bd.BaseDataID=ns.BaseDataID" + Environment.NewLine +
                    "WHERE  bd.StateID != ns.NewStatus" + Environment.NewLine +
                    "AND    bd.TransactionType NOT LIKE '**21** %'");

                    // Any base-data row this pass rates ends with a status from the rule; rows the
                    // rule leaves unchanged stay Unknown for the credit-memo sweep below.
                    ExecuteNonQuery("Base data status transitions", sql);

                    // Standard Credit Memos should all be eligible
                    sql.Reset();
                    // Same sweep as in the simple path, across all periods. StandardCreditMemo
                    // base data still Unknown after the rule pass becomes Eligible, without a
                    // stamp on UpdaterID or LastUpdate.
                    sql.Append("UPDATE CTBaseData SET StateID=" + CommissionStatus.Eligible.ToString("D") + " WHERE CommissionTypeID=" + CommissionType.StandardCreditMemo.ToString("D") + " AND StateID=" + CommissionStatus.Unknown.ToString("D"));
                    ExecuteNonQuery("Standard credit Memos all become Eligible", sql);
                    // ----------------------------------------------------------

                    // Force the Credit Memos with a CM payable type (Special Logic) to Eligible && Match with eligible base CM...
                    sql.Reset();
                    // For each payable of this period whose base data TransactionType matches
                    // '**21**%', cm carries its InvoiceID, its DetailOrdinal and the base data's
                    // ApplyToID. Every payable on that invoice line then takes the status of the
                    // payable with the same DetailOrdinal on the ApplyToID invoice, with Paid
                    // turned into Eligible. For example, an original line that is Paid gives
                    // Eligible, and one that is OnHold gives OnHold. This runs after the payable
                    // pass, so it can replace the Eligible set there for these rows.
                    sql.Append("UPDATE cp" + Environment.NewLine +
                               "SET    cp.StateID = CASE WHEN co.StateID = " + CommissionStatus.Paid.ToString("D") + " THEN " + CommissionStatus.Eligible.ToString("D") + " ELSE co.StateID END" + Environment.NewLine +
                               "FROM   CTCommissionPayables cp" + Environment.NewLine +
                               "JOIN   ( SELECT cp.PayableID," + Environment.NewLine +
                               "                cp.InvoiceID," + Environment.NewLine +
                               "                cp.DetailOrdinal," + Environment.NewLine +
                               "                bd.ApplyToID" + Environment.NewLine +
                               "         FROM   CTCommissionPayables cp" + Environment.NewLine +
                               "         JOIN   CTBaseData           bd ON cp.BaseDataID=bd.BaseDataID" + Environment.NewLine +
                               "         WHERE  cp.ActualPeriod=" + commissionPeriod.ToString() + Environment.NewLine +
                               "         AND    bd.TransactionType LIKE '**21**%'" + Environment.NewLine +
                               "       )                    cm ON cp.InvoiceID=cm.InvoiceID" + Environment.NewLine +
                               "                              AND cp.DetailOrdinal=cm.DetailOrdinal" + Environment.NewLine +
                               "JOIN   CTCommissionPayables co ON cm.ApplyToID=co.InvoiceID" + Environment.NewLine +
                               "                              AND cp.DetailOrdinal=co.DetailOrdinal " + Environment.NewLine +
                               "WHERE  cp.StateID != co.StateID");
                    // Runs after the day-based copy and stamps no LastUpdate, so base data for
                    // these lines is not re-synced from payables. The next statement sets that
                    // base data from the original invoice's base data instead.
                    ExecuteNonQuery("Update voiding Invoice status based on original Invoice status", sql);


                    // Force any false voiding based lines to eligible...
                    sql.Reset();
                    // Base-data rows of this period whose TransactionType matches '**21** %' take
                    // the status of the base data with the same DetailOrdinal on their ApplyToID
                    // invoice. The CASE maps Eligible and Concluded to themselves and Paid to
                    // Eligible, and keeps any other status. The only change of value is therefore
                    // Paid to Eligible. For example, an original line that is Paid makes the
                    // matching line Eligible, and one that is Expired makes it Expired.
                    sql.Append("UPDATE bd" + Environment.NewLine +
                    "SET    bd.StateID=ns.NewStatus" + Environment.NewLine +
                    "FROM   CTBaseData bd" + Environment.NewLine +
                    "JOIN   ( SELECT bd.BaseDataID," + Environment.NewLine +
                    "                CASE od.StateID WHEN " + statusEligibleValue + " THEN " + statusEligibleValue + Environment.NewLine +
                    "                                WHEN " + statusPaidValue + " THEN " + statusEligibleValue + Environment.NewLine +
                    "                                WHEN " + statusConcludedValue + " THEN " + statusConcludedValue + Environment.NewLine +
                    "                                ELSE od.StateID" + Environment.NewLine +
                    "                END AS NewStatus" + Environment.NewLine +
                    "         FROM   CTBaseData bd" + Environment.NewLine +
                    "         JOIN   ( SELECT BaseDataID, InvoiceID, DetailOrdinal, ApplyToID" + Environment.NewLine +
                    "                  FROM   CTBaseData" + Environment.NewLine +
                    "                  WHERE  ActualPeriod=" + commissionPeriod.ToString() + Environment.NewLine +
                    "                  AND    TransactionType LIKE '**21** %'" + Environment.NewLine +
                    "                )          cm ON bd.BaseDataID=cm.BaseDataID" + Environment.NewLine +
                    "         JOIN   ( SELECT BaseDataID, InvoiceID, DetailOrdinal, StateID" + Environment.NewLine +
                    "                  FROM   CTBaseData" + Environment.NewLine +
                    "                )          od ON cm.ApplyToID=od.InvoiceID" + Environment.NewLine +
                    "                             AND cm.DetailOrdinal=od.detailOrdinal" + Environment.NewLine +
                    "       )          ns ON bd.BaseDataID=ns.BaseDataID" + Environment.NewLine +
                    "WHERE  bd.StateID != ns.NewStatus");
                    // This is the last write of the path, so the base data of the credit-memo
                    // lines reflects the original invoice's status at commit time.
                    ExecuteNonQuery("Update new voiding based data Invoices", sql);

                    // Reached only after all statements above succeed. The finally block still
                    // runs afterwards to restore the timeout.
                    Connection.CommitTrans("StatusTransitions");
                }
                catch (Exception ex)
                {
                    // Rolls back every update of this path before rethrowing, so a failure in the
                    // late credit-memo steps also undoes the payable and base-data passes.
                    Connection.RollbackTrans("StatusTransitions");
                    throw (ex);
                }
                finally
                {
                    // Runs after the commit or the rollback and puts back the timeout the
                    // connection had before the 1800 setting, so later callers do not inherit the
                    // longer limit.
                    Connection.SetCommandTimeout(commandTimeout);
                }
            }
        }
    }
}
