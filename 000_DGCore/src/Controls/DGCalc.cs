using System;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DG.DB;

namespace DG.Controls
{
    /// <summary>
    /// A numeric entry box. What the user types is taken when the box is left or Enter is pressed:
    /// a number (with CalculatorVisible also a sum such as "120*0.05") between NumericMinValue and
    /// NumericMaxValue becomes NumericValue, rounded to the places shown by IntegerRoundingMethod,
    /// shown in TextFormat, and raises ValueChange. Anything else is refused: the box shows the
    /// previous value again. Setting NumericValue from code raises ValueChange when it changes.
    /// </summary>
    public class DGCalc : UserControl, ISupportInitialize
    {
        public enum DGCalcNumericFormat
        {
            /// <summary>Money, e.g. "$1,234.50".</summary>
            Currency,
            /// <summary>Money in the local culture's currency.</summary>
            LocalCurrency,
            /// <summary>DecimalPlaces decimals, e.g. "1,234.5000".</summary>
            Number,
            /// <summary>Up to DecimalPlaces decimals, e.g. "1,234.5".</summary>
            Numeric,
            /// <summary>Up to DecimalPlaces decimals, never grouped, e.g. "1234.5".</summary>
            TextGeneral,
            /// <summary>Two decimals whatever DecimalPlaces says.</summary>
            ForceTwoDecimalPlaces,
            /// <summary>A whole number.</summary>
            DGCalcNumericFormat_Integer
        }

        /// <summary>How a value is brought to the places shown.</summary>
        public enum DGCalcIntegerRoundingMethod
        {
            /// <summary>To nearest, halves to even.</summary>
            Round,
            /// <summary>To nearest, halves to even.</summary>
            ddNearest,
            /// <summary>To nearest, halves to even.</summary>
            RoundTowardsClosestInteger,
            /// <summary>To nearest, halves away from zero.</summary>
            RoundHalfAwayFromZero,
            /// <summary>To nearest, halves away from zero.</summary>
            dgcircRoundMath,
            /// <summary>To nearest, halves away from zero.</summary>
            RoundToSignificant,
            /// <summary>Drops the further places.</summary>
            Truncate
        }

        public event EventHandler ValueChange;

        private readonly TextBox _text = new TextBox();
        private string _shown = "";
        private double _value;
        private bool _empty;
        private bool _initializing;
        private short _decimalPlaces = 2;
        private DGCalcNumericFormat _textFormat = DGCalcNumericFormat.Number;
        private bool _useThousandsSeparator = true;

        public DGCalc()
        {
            _text.Dock = DockStyle.Fill;
            _text.TextAlign = HorizontalAlignment.Right;
            _text.KeyUp += (s, e) => OnKeyUp(e);
            _text.KeyDown += (s, e) =>
            {
                if (e.KeyCode == Keys.Enter)
                    Commit();
            };
            _text.Validating += (s, e) => Commit();
            Controls.Add(_text);
            ShowValue();
        }

        public double NumericMinValue { get; set; } = -999999999999D;
        public double NumericMaxValue { get; set; } = 999999999999D;
        public bool CanBeEmpty { get; set; }
        /// <summary>The box also takes a sum of numbers (+ - * / and brackets) and shows its result.</summary>
        public bool CalculatorVisible { get; set; }
        public DGCalcIntegerRoundingMethod IntegerRoundingMethod { get; set; } = DGCalcIntegerRoundingMethod.Round;
        /// <summary>The rights the user needs to change / see the value; 0: none.</summary>
        public long RightToModify { get; set; }
        public long RightToView { get; set; }

        /// <summary>Enabled as a number: -1 (true) or 0.</summary>
        public int CtlEnabled
        {
            get { return Enabled ? -1 : 0; }
            set { Enabled = value != 0; }
        }

        public short DecimalPlaces
        {
            get { return _decimalPlaces; }
            set { _decimalPlaces = value; ShowValue(); }
        }

        public DGCalcNumericFormat TextFormat
        {
            get { return _textFormat; }
            set { _textFormat = value; ShowValue(); }
        }

        public bool UseThousandsSeparator
        {
            get { return _useThousandsSeparator; }
            set { _useThousandsSeparator = value; ShowValue(); }
        }

        /// <summary>The text in the box; set, it stands as typed until the box is left.</summary>
        public override string Text
        {
            get { return _text.Text; }
            set { _text.Text = value; }
        }

        /// <summary>
        /// The value (0 when empty). Read while the box holds an entry not yet taken, it takes the
        /// entry first and throws FormatException when the entry is refused.
        /// </summary>
        public double NumericValue
        {
            get
            {
                if (!Commit())
                    throw new FormatException(Name + ": not a number between " + NumericMinValue + " and " + NumericMaxValue + ".");
                return _value;
            }
            set
            {
                SetValue(value, false);
            }
        }

        public void BeginInit()
        {
            _initializing = true;
        }

        public void EndInit()
        {
            _initializing = false;
            ShowValue();
        }

        /// <summary>Takes the entry in the box; false when it was refused (the previous value is shown again).</summary>
        private bool Commit()
        {
            string entry = _text.Text.Trim();
            if (entry == _shown)
                return true;
            double value;
            if (entry.Length == 0 && CanBeEmpty)
            {
                SetValue(0, true);
                return true;
            }
            if (!TryRead(entry, out value) || value < NumericMinValue || value > NumericMaxValue)
            {
                ShowValue();
                return false;
            }
            SetValue(value, false);
            return true;
        }

        private bool TryRead(string entry, out double value)
        {
            if (double.TryParse(entry, NumberStyles.Currency, NumberFormat, out value))
                return true;
            if (!CalculatorVisible || !Regex.IsMatch(entry, @"^[0-9.+\-*/() ]+$"))
                return false;
            try
            {
                value = Convert.ToDouble(new DataTable().Compute(entry, null), CultureInfo.InvariantCulture);
                return !double.IsNaN(value) && !double.IsInfinity(value);
            }
            catch (Exception)
            {
                return false;
            }
        }

        private void SetValue(double value, bool empty)
        {
            double old = _value;
            bool wasEmpty = _empty;
            _value = empty ? 0 : Rounded(value);
            _empty = empty;
            ShowValue();
            if (!_initializing && (old != _value || wasEmpty != _empty) && ValueChange != null)
                ValueChange(this, EventArgs.Empty);
        }

        private int Places
        {
            get
            {
                if (_textFormat == DGCalcNumericFormat.DGCalcNumericFormat_Integer)
                    return 0;
                return _textFormat == DGCalcNumericFormat.ForceTwoDecimalPlaces ? 2 : Math.Max((int)_decimalPlaces, 0);
            }
        }

        private double Rounded(double value)
        {
            decimal d = (decimal)value;
            switch (IntegerRoundingMethod)
            {
                case DGCalcIntegerRoundingMethod.Truncate:
                    decimal scale = (decimal)Math.Pow(10, Places);
                    return (double)(Math.Truncate(d * scale) / scale);
                case DGCalcIntegerRoundingMethod.Round:
                case DGCalcIntegerRoundingMethod.ddNearest:
                case DGCalcIntegerRoundingMethod.RoundTowardsClosestInteger:
                    return (double)Math.Round(d, Places, MidpointRounding.ToEven);
                default:
                    return (double)Math.Round(d, Places, MidpointRounding.AwayFromZero);
            }
        }

        private NumberFormatInfo NumberFormat
        {
            get
            {
                NumberFormatInfo format = _textFormat == DGCalcNumericFormat.LocalCurrency ? CultureInfo.CurrentCulture.NumberFormat : currency.Format;
                if (_useThousandsSeparator)
                    return format;
                format = (NumberFormatInfo)format.Clone();
                format.NumberGroupSeparator = format.CurrencyGroupSeparator = "";
                return format;
            }
        }

        private void ShowValue()
        {
            if (_initializing)
                return;
            string places = new string('#', Places);
            switch (_textFormat)
            {
                case DGCalcNumericFormat.Currency:
                case DGCalcNumericFormat.LocalCurrency:
                    _shown = _value.ToString("C" + Places, NumberFormat);
                    break;
                case DGCalcNumericFormat.Numeric:
                    _shown = _value.ToString("#,##0." + places, NumberFormat);
                    break;
                case DGCalcNumericFormat.TextGeneral:
                    _shown = _value.ToString("0." + places, NumberFormat);
                    break;
                default:
                    _shown = _value.ToString("N" + Places, NumberFormat);
                    break;
            }
            if (_empty)
                _shown = "";
            _text.Text = _shown;
        }
    }
}
