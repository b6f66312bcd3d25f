using System;
using DG.DB;

namespace ecmAPP
{
    public partial class ecmContext
    {
        /// <summary>
        /// The query of a commission period's source lines: the lines of the host's invoices and
        /// credit memos dated in the period and, with SO shipments, the lines of the shipments
        /// dated in it (the invoices that bill a shipment then left out). Columns: InvoiceID,
        /// DetailOrdinal, ApplyToID, TransactionType, CommissionTypeID, SalesRepID, ItemID,
        /// QualifierID (the contract's code on a contract invoice, else the item's category), Quantity,
        /// Revenue, Cost, OutCost (the item's out cost, else its cost), Date. A summary level (a list
        /// of those columns) sums Quantity, Revenue, Cost and OutCost by it; "" gives the lines. The text
        /// holds the tokens [@PeriodStart] and [@PeriodEnd] (the day after the period), which the
        /// caller binds.
        /// </summary>
        private static string UnifiedQueryString(int commissionPeriod, bool usesSoShipments, string summaryLevel)
        {
            string query =
                "SELECT ari.InvoiceID, ard.DetailOrdinal, ari.ApplyToID," + Environment.NewLine +
                "       CASE ari.TypeID WHEN 2 THEN 'CM' WHEN 3 THEN 'SVC' WHEN 4 THEN 'CTR' ELSE 'INV' END AS TransactionType," + Environment.NewLine +
                "       CASE WHEN ari.VoidID IS NOT NULL THEN " + CommissionType.VoidedInvoice.ToString("D") +
                          " WHEN ari.TypeID = 2 THEN " + CommissionType.StandardCreditMemo.ToString("D") +
                          " WHEN ari.TypeID = 3 THEN " + CommissionType.ServiceInvoice.ToString("D") +
                          " WHEN ari.TypeID = 4 THEN " + CommissionType.ContractInvoice.ToString("D") +
                          " ELSE " + CommissionType.SalesInvoice.ToString("D") + " END AS CommissionTypeID," + Environment.NewLine +
                "       ari.AgentID AS SalesRepID, ard.ItemID, CASE WHEN ari.VoidID IS NULL AND ari.TypeID = 4 THEN ISNULL(sc.ContractCodeID, 0) ELSE ISNULL(ici.CategoryID, 0) END AS QualifierID," + Environment.NewLine +
                "       ard.Quantity, ard.Amount AS Revenue, ard.Cost * ard.Quantity AS Cost, ISNULL(ici.OutCost, ard.Cost) * ard.Quantity AS OutCost, ari.Date" + Environment.NewLine +
                "FROM ARInvoices ari" + Environment.NewLine +
                "JOIN ARInvoiceDetails ard ON ard.InvoiceID = ari.InvoiceID" + Environment.NewLine +
                "LEFT OUTER JOIN ICItems ici ON ici.ItemID = ard.ItemID" + Environment.NewLine +
                "LEFT OUTER JOIN SCContracts sc ON sc.ContractID = ari.ContractID" + Environment.NewLine +
                "WHERE ari.Date >= [@PeriodStart] AND ari.Date < [@PeriodEnd]";

            if (usesSoShipments)
            {
                query +=
                    " AND ari.InvoiceID NOT IN (SELECT InvoiceID FROM SOShipments WHERE InvoiceID IS NOT NULL)" + Environment.NewLine +
                    "UNION ALL" + Environment.NewLine +
                    "SELECT ISNULL(sos.InvoiceID, 0), sod.DetailOrdinal, NULL, 'SO', " + CommissionType.SOShipment.ToString("D") + "," + Environment.NewLine +
                    "       sos.AgentID, sod.ItemID, ISNULL(ici.CategoryID, 0), sod.Quantity, sod.Amount, sod.Cost * sod.Quantity, ISNULL(ici.OutCost, sod.Cost) * sod.Quantity, sos.Date" + Environment.NewLine +
                    "FROM SOShipments sos" + Environment.NewLine +
                    "JOIN SOShipmentDetails sod ON sod.ShipmentID = sos.ShipmentID" + Environment.NewLine +
                    "LEFT OUTER JOIN ICItems ici ON ici.ItemID = sod.ItemID" + Environment.NewLine +
                    "WHERE sos.Date >= [@PeriodStart] AND sos.Date < [@PeriodEnd]";
            }

            if (summaryLevel.Length == 0)
            {
                return "SELECT * FROM (" + Environment.NewLine + query + Environment.NewLine + ") src";
            }
            return "SELECT " + summaryLevel + ", SUM(Quantity) AS Quantity, SUM(Revenue) AS Revenue, SUM(Cost) AS Cost, SUM(OutCost) AS OutCost FROM (" + Environment.NewLine +
                   query + Environment.NewLine + ") src GROUP BY " + summaryLevel;
        }

        /// <summary>Binds the period and its dates (pay period bias applied) that UnifiedQueryString's text names.</summary>
        private static void AddSourcePeriodParameters(SQLString sql, int commissionPeriod)
        {
            DateTime start, end;
            DatesForCommissionPeriod(commissionPeriod, ecmConfiguration.Instance.PayPeriodBias, out start, out end);
            sql.addInt("@Period", commissionPeriod);
            sql.addDate("@PeriodStart", start);
            sql.addDate("@PeriodEnd", end.AddDays(1.0));
        }
    }
}
