/*
 * Drives the library's input controls (the numeric box, the currency type, the database lookup,
 * the popup menu and the filtered list) by hosting each on a shown form. Each control is fed the
 * same text, focus changes, window messages and mouse events a user would produce. Host and Type
 * give the validation path: text is set while the control's box has focus and is checked when
 * focus moves to a second box. ShowAnd and Send let a modal menu be inspected and poked while it
 * is open. Tests that read the database reset it first with TestDb.Reset, and Payable seeds the
 * rows the list shows.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using DG.Controls;
using DG.Controls.CustomLists;
using DG.DB;
using DG.DB.Utils.ControlBL;
using DG.EA.UI;
using DG.Utils;
using Xunit;

namespace ecmTests
{
    public class ControlsTests
    {
        /// <summary>Shows the control on a form beside another box; typing goes to the control's own box.</summary>
        private static Form Host(Control control, out TextBox box, out TextBox other)
        {
            Form form = new Form();
            other = new TextBox();
            form.Controls.Add(control);
            form.Controls.Add(other);
            // The form is shown before anything else so the controls can take focus; Focus on a
            // control that is not visible does not move focus.
            form.Show();
            // Single requires the hosted control to hold exactly one TextBox as a direct child,
            // and throws otherwise.
            box = control.Controls.OfType<TextBox>().Single();
            return form;
        }

        private static void Type(TextBox box, string text, TextBox other)
        {
            // Focus goes into the box before the text is set and out to the other box afterwards,
            // so the control sees the edit followed by a leave, which is when these tests expect
            // it to check and format the entry.
            box.Focus();
            box.Text = text;
            other.Focus();
        }

        [Fact]
        public void CalcTakesANumberInRangeWhenLeftAndRefusesOthers()
        {
            // The properties are set inside a BeginInit/EndInit pair, the way designer code sets
            // them.
            DGCalc calc = new DGCalc();
            ((ISupportInitialize)calc).BeginInit();
            calc.DecimalPlaces = 2;
            calc.IntegerRoundingMethod = DGCalc.DGCalcIntegerRoundingMethod.RoundHalfAwayFromZero;
            calc.NumericMaxValue = 5000;
            calc.NumericMinValue = 0;
            calc.TextFormat = DGCalc.DGCalcNumericFormat.Currency;
            ((ISupportInitialize)calc).EndInit();
            int changes = 0;
            calc.ValueChange += (s, e) => changes++;
            TextBox box, other;
            using (Host(calc, out box, out other))
            {
                // 1234.505 has three decimals; with DecimalPlaces 2 it becomes 1234.51 and is
                // shown in the currency format, and this one accepted change raises ValueChange
                // once.
                Type(box, "1234.505", other);
                Assert.Equal(1234.51, calc.NumericValue);
                Assert.Equal("$1,234.51", box.Text);
                Assert.Equal(1, changes);

                // Each refused entry puts the last accepted text back: "abc" is not a number,
                // 5000.01 is above NumericMaxValue 5000, -1 is below NumericMinValue 0, and the
                // empty string is refused too; none of them raises ValueChange.
                foreach (string refused in new[] { "abc", "5000.01", "-1", "" })
                {
                    Type(box, refused, other);
                    Assert.Equal("$1,234.51", box.Text);
                }
                Assert.Equal(1, changes);

                // Read before the box is left, a refused entry throws.
                box.Text = "12x";
                Assert.Throws<FormatException>(() => calc.NumericValue);

                // Switching to the integer format reformats the held 1234.51 as 1,235, rounded
                // half away from zero, with no new typing.
                calc.TextFormat = DGCalc.DGCalcNumericFormat.DGCalcNumericFormat_Integer;
                Assert.Equal("1,235", box.Text);
            }
        }

        [Fact]
        public void CurrencyReadsWhatItWritesAndAdds()
        {
            // 1234.50 - 234.25 + 0.10 = 1000.35; the result is formatted, parsed back and compared
            // equal, and the parenthesised form is read as negative.
            currency total = currency.Parse("$1,234.50") + currency.Parse("-234.25") + (currency)0.1;
            Assert.Equal("$1,000.35", total.ToString());
            Assert.Equal(total, currency.Parse(total.ToString()));
            Assert.True(total > 0 && currency.Parse("($5.00)") < 0);
            Assert.Equal(1000.35, (double)total);
        }

        [Fact]
        public void LookupFindsTheInvoiceNumberTypedAndRefusesAnUnknownOne()
        {
            // The invoice numbers used below, INV-1005 with ID 5 and INV-1002 with ID 2, are
            // expected in the data this reset leaves.
            TestDb.Reset(false);
            DGLookup lookup = new DGLookup();
            CoLookupCtrlType invoices = new CoLookupCtrlType();
            // The lookup is given its control type here, before it is hosted and typed into.
            invoices.LoadLegacy("AR_INVOICE_NUMBER");
            lookup.SetControlType(invoices);
            List<int> raised = new List<int>();
            // Every ID the lookup reports is recorded in order, so the later asserts check both
            // which IDs fired and how many times.
            lookup.LookupID += (s, e) => raised.Add(e.ID);
            TextBox box, other;
            using (Host(lookup, out box, out other))
            {
                Type(box, "INV-1005", other);
                Assert.Equal(new[] { 5 }, raised);
                Assert.Equal(5, lookup.GetFieldValueInt("InvoiceID"));
                Assert.Equal("INV-1005", lookup.CodeField);

                // An unknown number is refused: the box goes back to the last found invoice and no
                // event fires, leaving one raised ID.
                Type(box, "INV-9999", other);
                Assert.Equal("INV-1005", box.Text);
                Assert.Single(raised);

                // Setting the ID from code fills the box from the record and also fires LookupID;
                // an ID of 0 clears the fields and fires with 0.
                lookup.SetIDFireLookupID(2);
                Assert.Equal("INV-1002", box.Text);
                lookup.SetIDFireLookupID(0);
                Assert.Equal("", lookup.GetFieldValueString("InvoiceNumber"));
                Assert.Equal(new[] { 5, 2, 0 }, raised);
            }
        }

        /// <summary>Shows the menu and, once it is open, runs the action on it, then closes it if it is still open.</summary>
        private static string ShowAnd(PopupMenu menu, Action<ContextMenuStrip> whileOpen)
        {
            string key = null;
            bool opened = false;
            // Ui.Ticking runs the first callback while the second is still running, so it can
            // reach the menu before ShowPopupMenuAndReturnKey returns; the opened flag limits the
            // inspection to the first call.
            Ui.Ticking(() =>
            {
                if (opened)
                    return;
                opened = true;
                // The strip is fetched by the menu's member name _menu and closed after the
                // action, so the show call can return even if the action left it open.
                ContextMenuStrip strip = Ui.Get<ContextMenuStrip>(menu, "_menu");
                whileOpen(strip);
                strip.Close();
            }, () => key = menu.ShowPopupMenuAndReturnKey(5, 5));
            return key;
        }

        /// <summary>Hands a window message to the application's filters, as the message loop does.</summary>
        private static bool Send(IntPtr window, int message, Keys key)
        {
            // The key is passed as wParam; for WM_LBUTTONDOWN, Keys.LButton has the value 1, the
            // left-button flag that message carries. FilterMessage returns true when one of the
            // registered filters handles the message.
            Message m = Message.Create(window, message, (IntPtr)key, IntPtr.Zero);
            return Application.FilterMessage(ref m);
        }

        [Fact]
        public void PopupMenuClosesWithoutAChoiceOnEscapeOrAClickOutsideIt()
        {
            const int WM_KEYDOWN = 0x100, WM_LBUTTONDOWN = 0x201;
            // Each flag starts at the value its assertion rejects, so a run that never reached the
            // open menu fails instead of passing on the defaults.
            bool escapeKept = false, escapeClosed = false, insideClosed = true, outsideClosed = false;
            using (Form form = new Form())
            {
                form.Show();
                PopupMenu menu = new PopupMenu();
                menu.Init(form);
                menu.AddPopUpItem("New", "new");

                Assert.Equal("", ShowAnd(menu, strip =>
                {
                    // Escape sent to the form has to be handled by a filter and has to close the
                    // open strip.
                    escapeKept = Send(form.Handle, WM_KEYDOWN, Keys.Escape);
                    escapeClosed = !strip.Visible;
                }));
                Assert.Equal("", ShowAnd(menu, strip =>
                {
                    // A click on the strip itself leaves it open, and a click on the form then
                    // closes it; in both cases no item is chosen, so the key is empty.
                    Send(strip.Handle, WM_LBUTTONDOWN, Keys.LButton);
                    insideClosed = !strip.Visible;
                    Send(form.Handle, WM_LBUTTONDOWN, Keys.LButton);
                    outsideClosed = !strip.Visible;
                }));
            }
            Assert.True(escapeKept);
            Assert.True(escapeClosed);
            Assert.False(insideClosed);
            Assert.True(outsideClosed);
        }

        private static void Payable(int salesRepID, int period, string description, decimal amount)
        {
            TestDb.Exec("INSERT INTO CTCommissionPayables (ActualPeriod, InvoiceID, DetailOrdinal, SalesRepID, CommissionTypeID, PayableTypeID, CategoryID, Description, Commissionable, Rate, Amount, UserEntered, StateID, UpdaterID, LastUpdate) "
                      + "VALUES (" + period + ", 5, 1, " + salesRepID + ", 1, 20, 1, '" + description + "', 1000, 0.05, " + amount + ", 0, 3, 'ADMIN', CURRENT_TIMESTAMP)");
        }

        [Fact]
        public void FilteredListShowsThePayablesOfOneSalesRep()
        {
            // The ID checks below expect rows numbered in insert order: December 1, the other rep
            // 2, November 3.
            TestDb.Reset();
            Payable(1, 202612, "December", 1234.5m);
            Payable(2, 202611, "Other rep", 10m);
            Payable(1, 202611, "November", 20m);

            CustomFilteredVList list = new CustomFilteredVList();
            int selections = 0, menus = 0;
            list.lvSelectedIndexChanged += (s, e) => selections++;
            list.lvRtButtonClick += (s, e) => menus++;
            using (Form form = new Form())
            {
                form.Controls.Add(list);
                form.Show();
                list.Init("CT_PAYABLES", false);
                // The extra WHERE keeps only SalesRepID 1, so the other rep's row never shows; it
                // is set after Init and before Go, which loads the rows.
                list.AdditionalWhere = "WHERE cp.SalesRepID=1";
                list.Go();
                list.List.Sort(1);

                Assert.Equal(new[] { "202611 INV-1005 Sales invoice HW November 1,000.00 0.0500 20.00 Eligible",
                                     "202612 INV-1005 Sales invoice HW December 1,000.00 0.0500 1,234.50 Eligible" },
                             list.List.Items.Cast<ListViewItem>().Select(i => string.Join(" ", i.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text))));
                // With nothing selected, GetSelectedID gives 0.
                Assert.Equal(0, list.List.GetSelectedID());

                list.List.Items[1].Selected = true;
                Assert.Equal(1, list.List.GetSelectedID());
                Assert.Single(list.List.SelectedRows);
                Assert.True(selections > 0);

                // The same right-button release is sent twice; only the first, before ReadOnly is
                // set, raises lvRtButtonClick, so menus ends at 1.
                MouseEventArgs right = new MouseEventArgs(MouseButtons.Right, 1, 5, 5, 0);
                Ui.Call(list.List, "OnMouseUp", right);
                list.ReadOnly = true;
                Ui.Call(list.List, "OnMouseUp", right);
                Assert.Equal(1, menus);

                list.List.SelectedRows.Clear();
                Assert.Empty(list.List.SelectedRows);

                // Loaded again, the rows keep the sort order.
                list.Go();
                Assert.Equal(3, ((ListRow)list.List.Items[0]).ID);
            }
        }
    }
}
