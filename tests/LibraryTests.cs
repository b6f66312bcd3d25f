/*
 * Tests the list-dialog, lookup-filter, export, add-in and event code of the shared library
 * against a test database that most tests reset first. `Common.AppUserName` is process-wide, so
 * each helper sets it before loading anything whose result depends on the user's rights. Export
 * tests block on a modal save dialog. A `Ui.Ticking` callback fills in the file name, clicks Save
 * and answers any message box, and the export call returns once that is done. Cache tests need a
 * fixed order: load from the database, remove the source rows, then expect the same cached object
 * back.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml.Linq;
using ClosedXML.Excel;
using DG.DB.Utils;
using DG.DB.Utils.ControlBL;
using DG.EA.UI;
using DG.Environment;
using privilix.mivonex.schema;
using Xunit;

namespace ecmTests
{
    public class LibraryTests
    {
        /// <summary>
        /// Sets the static user before `load`, because the `AR` group is filtered by that user's
        /// rights; the user stays set after return and affects later calls in the same process.
        /// </summary>
        private static CoListModalDialogTypes Group(string user)
        {
            Common.AppUserName = user;
            CoListModalDialogTypes dialogs = new CoListModalDialogTypes();
            dialogs.load("AR");
            return dialogs;
        }

        [Fact]
        public void GroupListsOnlyTheDialogsTheUserHasRightsTo()
        {
            TestDb.Reset(false);
            CoListModalDialogTypes admin = Group("ADMIN");
            // The administrator sees all three dialogs in this order; index 1 is the open-invoices
            // dialog, and its extra `WHERE` clause keeps rows whose due amount is non-zero.
            Assert.Equal(new[] { "Invoices", "Open invoices", "Receipts" }, Enumerable.Range(0, admin.Count).Select(i => admin[i].DialogTitle));
            Assert.Equal("WHERE i.Due <> 0", admin[1].AdditionalWhere);
            // A user without rights to the receipts dialog gets only the first two, in the same
            // order.
            CoListModalDialogTypes viewer = Group("JSMITH");
            Assert.Equal(new[] { "Invoices", "Open invoices" }, Enumerable.Range(0, viewer.Count).Select(i => viewer[i].DialogTitle));
        }

        [Fact]
        public void ListDialogIsReadOnceThenComesFromTheCache()
        {
            TestDb.Reset(false);
            // The first call reads the definition from the database and caches it under its key.
            CoListDialog receipts = CoListModalDialogTypes.GetFromCacheOrLoad("AR_RECEIPTS");
            Assert.Equal("ReceiptID", receipts.IDColumn);
            Assert.Equal(new[] { "Receipt", "Customer", "Date", "Amount" }, receipts.Columns.Select(c => c.Title));
            // Deleting every definition row makes a second database read impossible, so
            // `Assert.Same` can only pass if the cached instance is returned.
            TestDb.Exec("DELETE FROM ListDialogTypes");
            Assert.Same(receipts, CoListModalDialogTypes.GetFromCacheOrLoad("AR_RECEIPTS"));
            // A key that is neither cached nor in the now-empty table throws
            // `InvalidOperationException` rather than returning null.
            Assert.Throws<InvalidOperationException>(() => CoListModalDialogTypes.GetFromCacheOrLoad("NO_SUCH_LIST"));
        }

        [Fact]
        public void LookupFiltersComeFromTheProceduresThenFromTheCache()
        {
            TestDb.Reset(false);
            CoLookupFilters filters = new CoLookupFilters();
            // Arguments are the form ID, the lookup key and the lookup control name; a first load
            // comes from the procedures, so `LoadedFromCache` is false.
            filters.Load(1, "AR_INVOICE_NUMBER", "lkupInvoice");
            Assert.False(filters.LoadedFromCache);
            Assert.Equal(2, filters.Count);
            // The two filters are found as `open`/`OPEN` and `SalesRep`/`SALESREP`, so the test
            // relies on the name indexer ignoring case.
            Assert.True(filters["open"].StaticFilter);
            Assert.Empty(filters["OPEN"].DependentReplaceValues);
            CoSQLReplaceValue match = filters["SalesRep"].DependentReplaceValues.Single();
            // The single replace value ties the bracketed token to the dependent lookup on form 1,
            // its `AgentID` field, and marks it required.
            Assert.Equal(new object[] { "[@SalesRepID]", "lkupSalesRep", 1, "AgentID", true }, new object[] { match.ReplaceMatch, match.DependentLookup, match.DependentFormID, match.DependentLookupFieldName, match.Required });

            CoLookupFilters again = new CoLookupFilters();
            // The same three arguments are now served from the cache.
            again.Load(1, "AR_INVOICE_NUMBER", "lkupInvoice");
            Assert.True(again.LoadedFromCache);
            // The integer indexer yields the very same filter object, so filters are shared
            // between instances and a change made through one is seen through the other.
            Assert.Same(filters[1], again[1]);

            CoLookupFilters otherForm = new CoLookupFilters();
            // Form 2 gets no dependent replace values for the same lookup, so the cached result
            // differs by form ID.
            otherForm.Load(2, "AR_INVOICE_NUMBER", "lkupInvoice");
            Assert.Empty(otherForm["SALESREP"].DependentReplaceValues);
        }

        /// <summary>Runs the action, saving as the next path each time a save dialog is seen; returns the messages shown.</summary>
        private static List<string> SaveAs(Action action, params string[] paths)
        {
            // Paths are used in order, and the last one is kept rather than removed. With `a.txt,
            // b.xlsx`, the first dialog dequeues `a.txt` (Count 2 > 1), and every later dialog
            // gets `b.xlsx` from `Peek`.
            Queue<string> next = new Queue<string>(paths);
            List<string> messages = new List<string>();
            Ui.Ticking(() =>
            {
                // The list is built on every tick because dialogs and message boxes come and go
                // between ticks.
                List<Form> open = Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList();
                // When a message box is answered (OK, its text recorded), nothing else is done
                // this tick; the save dialog under it is filled on a later tick.
                if (open.Any(f => Ui.AnswerBox(f, DialogResult.OK, messages)))
                    return;
                foreach (Form f in open)
                {
                    List<Control> all = new List<Control>();
                    // Walks the control tree depth-first with an explicit stack, because the file
                    // name box and the Save button sit inside nested containers.
                    for (Stack<Control> todo = new Stack<Control>(new[] { f }); todo.Count > 0;)
                        foreach (Control c in todo.Pop().Controls) { all.Add(c); todo.Push(c); }
                    // The first editable drop-down combo is taken as the file name box; `First`
                    // throws if the dialog has none.
                    all.OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = next.Count > 1 ? next.Dequeue() : next.Peek();
                    // Ampersands are removed so a mnemonic such as `&Save` still matches.
                    Button save = all.OfType<Button>().First(b => b.Text.Replace("&", "") == "Save");
                    f.BeginInvoke((Action)save.PerformClick); // after this tick: a timer does not tick inside its own handler
                }
            }, action);
            return messages;
        }

        /// <summary>
        /// Sets the user, enables one export feature flag for the call, and returns the message
        /// texts that `SaveAs` collected.
        /// </summary>
        private static List<string> Export(string user, string flag, params string[] files)
        {
            Common.AppUserName = user;
            CoListDialog invoices = CoListModalDialogTypes.GetFromCacheOrLoad("AR_INVOICES");
            // `ID` comes first because the export writes the ID column ahead of the dialog's own
            // column titles, as the CSV header shows.
            List<string> columns = new List<string> { "ID" };
            columns.AddRange(invoices.Columns.Select(c => c.Title));
            // The flag is cleared in `finally`, so an export that throws (such as the rights
            // check) does not leave it set for later tests.
            System.Environment.SetEnvironmentVariable(flag, "true");
            try
            {
                // The full query, with its filter and `ORDER BY InvoiceID`, fixes the row order
                // that the tests check by index; the bare select and the filter are passed
                // separately as well.
                return SaveAs(() => CoListModalDialogTypes.Excel.ExportSQLCommandToExcel("LibraryTests", invoices.SelectSQL + " WHERE i.Due <> 0 ORDER BY i.InvoiceID", invoices.SelectSQL, "AR_INVOICES", "", "WHERE i.Due <> 0", "Open invoices", columns, "OPEN"), files);
            }
            finally
            {
                System.Environment.SetEnvironmentVariable(flag, null);
            }
        }

        private static string Folder()
        {
            // A GUID makes the folder name unique per call, so files left by earlier runs cannot
            // satisfy or disturb an assertion; the folder is not removed afterwards.
            string folder = Path.Combine(Path.GetTempPath(), "ecm-export-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        [Fact]
        public void ExportWritesTheQueryAsCsvForUsersWithExportRightsAndLogsIt()
        {
            TestDb.Reset(false);
            string file = Path.Combine(Folder(), "open.csv");
            // An empty message list means the first path was accepted with no message box.
            Assert.Empty(Export("ADMIN", "Mivonex:feature:export-csv", file));
            string[] lines = File.ReadAllLines(file);
            Assert.Equal("ID,Invoice,Customer,Date,Amount,Due", lines[0]);
            Assert.Equal("4,INV-1004,Acme Dental,2026-12-03,820.0000,320.0000", lines[1]);
            // Six lines are the header plus five rows, matching the `itemsCount` of 5 in the log
            // event.
            Assert.Equal(6, lines.Length);

            // The last log line is taken as this export's event.
            string logged = File.ReadAllLines(DG.Utils.UI.ExportMeasurementEvent.LogFile).Last();
            Assert.Contains("\"code\":\"coListModalDialogTypesExport\"", logged);
            Assert.Contains("{\"code\":\"fileName\",\"value\":\"" + file + "\"}", logged);
            Assert.Contains("\"itemsCount\":5", logged);

            File.Delete(file);
            // The second user lacks export rights; since the file was deleted just before, its
            // absence afterwards shows that nothing was written before the exception.
            Assert.Throws<UnauthorizedAccessException>(() => Export("JSMITH", "Mivonex:feature:export-csv", file));
            Assert.False(File.Exists(file));
        }

        [Fact]
        public void ExportedSpreadsheetsOpenInEachFormat()
        {
            TestDb.Reset(false);
            string folder = Folder();
            // The `.txt` path is rejected with this message, the dialog comes back, and `SaveAs`
            // then supplies the `.xlsx` path, so one call yields both the message and the
            // workbook.
            Assert.Equal(new[] { "The file name extension .txt is not a supported extension. The following extensions are supported: xlsx, csv, ods, html" },
                         Export("ADMIN", "Mivonex:feature:export-multiple-formats", Path.Combine(folder, "open.txt"), Path.Combine(folder, "open.xlsx")));
            foreach (string ext in new[] { "csv", "ods", "html" })
                Assert.Empty(Export("ADMIN", "Mivonex:feature:export-multiple-formats", Path.Combine(folder, "open." + ext)));

            using (XLWorkbook book = new XLWorkbook(Path.Combine(folder, "open.xlsx")))
            {
                IXLWorksheet sheet = book.Worksheet(1);
                // Column 3 is Customer because the ID column takes column 1.
                Assert.Equal("Customer", sheet.Cell(1, 3).GetString());
                Assert.Equal(new DateTime(2026, 12, 3), sheet.Cell(2, 4).GetDateTime());
                // Row 3 is the second data row, and column 6 is its due amount, read as a number
                // rather than text.
                Assert.Equal(3100.0, sheet.Cell(3, 6).GetDouble());
            }
            Assert.Equal("5,INV-1005,Birch and Co Accountants,2026-12-15,3100.0000,3100.0000", File.ReadAllLines(Path.Combine(folder, "open.csv"))[2]);
            using (ZipArchive ods = ZipFile.OpenRead(Path.Combine(folder, "open.ods")))
            {
                // An ODS package needs `mimetype` as its first zip entry.
                Assert.Equal("mimetype", ods.Entries[0].FullName);
                XNamespace table = "urn:oasis:names:tc:opendocument:xmlns:table:1.0";
                XElement[] rows = XDocument.Load(ods.GetEntry("content.xml").Open()).Descendants(table + "table-row").ToArray();
                // `rows[0]` is the header, so `rows[3]` is the third data row.
                Assert.Equal(new[] { "8", "INV-1008", "Acme Dental", "2027-01-08", "1070.0000", "1070.0000" }, rows[3].Elements().Select(c => c.Value));
            }
            string html = File.ReadAllText(Path.Combine(folder, "open.html"));
            Assert.Equal(new[] { "ID", "Invoice", "Customer", "Date", "Amount", "Due" }, Regex.Matches(html, "<th>(.*?)</th>").Cast<Match>().Select(m => m.Groups[1].Value));
            // 30 data cells are 5 rows × 6 columns.
            Assert.Equal(30, Regex.Matches(html, "<td[^>]*>").Count);

            // With neither flag set, the rows go to the Excel stand-in's workbook.
            CoListModalDialogTypes.Excel.ExportSQLCommandToExcel("LibraryTests", "SELECT AgentID, Agent FROM SHAgents", "", "SH_AGENTS", "", "", "Sales reps", new List<string> { "ID", "Agent" }, "");
            // The workbook is written to the temp folder under the dialog title; cell (4, 2) is
            // the agent name of the third data row below the header.
            using (XLWorkbook book = new XLWorkbook(Path.Combine(Path.GetTempPath(), "Sales reps.xlsx")))
                Assert.Equal("CWONG", book.Worksheet(1).Cell(4, 2).GetString());
        }

        [Fact]
        public void AddInsStartWithTheirParameters()
        {
            TestDb.Reset(false);
            // The password feeds the encrypted argument that the second program receives.
            Common.AppPassword = "demo";
            string output = Path.Combine(Folder(), "args.txt");
            string message = "";
            foreach (string exe in new[] { "eAddIns.exe", "ServiceCall.exe" })
            {
                // Each program is replaced by a shell script that appends its arguments as one
                // line to a shared file; this needs `sh` and `chmod`, so it runs only on a
                // Unix-like host.
                File.WriteAllText(Path.Combine(Common.ExecutingAppPath, exe), "#!/bin/sh\necho \"$*\" >> '" + output + "'\n");
                Process.Start("chmod", "+x '" + Path.Combine(Common.ExecutingAppPath, exe) + "'").WaitForExit();
                CoAddIn addIn = new CoAddIn { AddInID = 5, AddInName = "Service call", DisplayName = "Service call add-in", AddInFileName = exe };
                // The arguments are the form ID (3), the item ID (7) and three extra IDs; the
                // return value is `Basic.IDNull` here.
                Assert.Equal(Basic.IDNull, CoListModalDialogTypes.RunAddIn(addIn, 3, 7, new CoStrings { "11", "12", "13" }, ref message));
                // The program runs asynchronously, so this polls for up to 50 × 100 ms = 5 s until
                // the file has one line after the first program and two after the second.
                for (int i = 0; i < 50 && (!File.Exists(output) || File.ReadAllLines(output).Length < (exe == "eAddIns.exe" ? 1 : 2)); i++)
                    System.Threading.Thread.Sleep(100);
            }
            string[] lines = File.ReadAllLines(output);
            // The first program receives named options built from the add-in and the IDs.
            Assert.Equal("--name=Service call --addinid=5 --itemid=7 --formid=3 --customerid=11 --equipmentid=12 --modelid=13", lines[0]);
            // The second program receives positional values: database and user names, the
            // encrypted password, add-in ID, item ID, form ID, name and the three extra IDs. Only
            // the end of the line is checked.
            Assert.EndsWith("ECMDEMO ADMIN " + DG.Common.Utils.Encryption.Legacy.SimpleCrypt(Common.CurrentEncType, "demo", "<mangled-key-placeholder>", true) + " 5 7 3 Service call 11 12 13", lines[1]);

            CoAddIn dll = new CoAddIn { AddInFileType = CoAddIn.enmTypeID.DLL, DisplayName = "Filter add-in", AddInFileName = "CoLookupFilter_NET.CoLookupFilter" };
            // A DLL add-in is named by type; it loads without a message and is then cached under
            // that name.
            Assert.Equal(Basic.IDNull, CoListModalDialogTypes.RunAddIn(dll, 3, 7, ref message));
            Assert.Equal("", message);
            Assert.IsType<CoLookupFilter>(Core.Cache.AddInDLLs.ReadValue("CoLookupFilter_NET.CoLookupFilter"));
            dll.AddInFileName = "NoSuch.AddIn";
            // An unknown type is not thrown out of `RunAddIn`; the failure comes back through the
            // `ref` message, which starts with the display name and the file name.
            CoListModalDialogTypes.RunAddIn(dll, 3, 7, ref message);
            Assert.StartsWith("The Filter add-in failed to load. File: NoSuch.AddIn", message);
        }

        [Fact]
        public void EventKeepsAtMostAThousandItems()
        {
            Event e = new Event();
            // `itemsCount` stays null until the first item is added.
            Assert.Null(e.itemsCount);
            for (int i = 0; i < 1001; i++)
                e.AddItem(new Event { code = i.ToString() });
            // After 1001 additions the count stops at 1000, and the last item is `999`. The 1001st
            // item is dropped rather than any older one.
            Assert.Equal(1000, e.itemsCount);
            Assert.Equal("999", e.items.Last().code);
        }
    }
}
