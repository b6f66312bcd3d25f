using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using DG.Controls;
using DG.DB;
using DG.DB.Utils.ControlBL;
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
            form.Show();
            box = control.Controls.OfType<TextBox>().Single();
            return form;
        }

        private static void Type(TextBox box, string text, TextBox other)
        {
            box.Focus();
            box.Text = text;
            other.Focus();
        }

        [Fact]
        public void CalcTakesANumberInRangeWhenLeftAndRefusesOthers()
        {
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
                Type(box, "1234.505", other);
                Assert.Equal(1234.51, calc.NumericValue);
                Assert.Equal("$1,234.51", box.Text);
                Assert.Equal(1, changes);

                foreach (string refused in new[] { "abc", "5000.01", "-1", "" })
                {
                    Type(box, refused, other);
                    Assert.Equal("$1,234.51", box.Text);
                }
                Assert.Equal(1, changes);

                // Read before the box is left, a refused entry throws.
                box.Text = "12x";
                Assert.Throws<FormatException>(() => calc.NumericValue);

                calc.TextFormat = DGCalc.DGCalcNumericFormat.DGCalcNumericFormat_Integer;
                Assert.Equal("1,235", box.Text);
            }
        }

        [Fact]
        public void CurrencyReadsWhatItWritesAndAdds()
        {
            currency total = currency.Parse("$1,234.50") + currency.Parse("-234.25") + (currency)0.1;
            Assert.Equal("$1,000.35", total.ToString());
            Assert.Equal(total, currency.Parse(total.ToString()));
            Assert.True(total > 0 && currency.Parse("($5.00)") < 0);
            Assert.Equal(1000.35, (double)total);
        }

        [Fact]
        public void LookupFindsTheInvoiceNumberTypedAndRefusesAnUnknownOne()
        {
            TestDb.Reset(false);
            DGLookup lookup = new DGLookup();
            CoLookupCtrlType invoices = new CoLookupCtrlType();
            invoices.LoadLegacy("AR_INVOICE_NUMBER");
            lookup.SetControlType(invoices);
            List<int> raised = new List<int>();
            lookup.LookupID += (s, e) => raised.Add(e.ID);
            TextBox box, other;
            using (Host(lookup, out box, out other))
            {
                Type(box, "INV-1005", other);
                Assert.Equal(new[] { 5 }, raised);
                Assert.Equal(5, lookup.GetFieldValueInt("InvoiceID"));
                Assert.Equal("INV-1005", lookup.CodeField);

                Type(box, "INV-9999", other);
                Assert.Equal("INV-1005", box.Text);
                Assert.Single(raised);

                lookup.SetIDFireLookupID(2);
                Assert.Equal("INV-1002", box.Text);
                lookup.SetIDFireLookupID(0);
                Assert.Equal("", lookup.GetFieldValueString("InvoiceNumber"));
                Assert.Equal(new[] { 5, 2, 0 }, raised);
            }
        }
    }
}
