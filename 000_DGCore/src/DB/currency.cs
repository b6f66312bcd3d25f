using System;
using System.Globalization;

namespace DG.DB
{
    /// <summary>
    /// A money value held to 4 decimal places (as SQL money), written with the currency sign and
    /// 2 decimals, e.g. "$1,234.50"; Parse reads that text back, and plain numbers too.
    /// </summary>
    [Serializable]
    public struct currency
    {
        private readonly decimal _value;

        private currency(decimal value)
        {
            _value = Math.Round(value, 4, MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// The money format: the culture's currency format, with "$" when the culture has no
        /// currency of its own (the invariant culture's sign is "¤").
        /// </summary>
        internal static NumberFormatInfo Format
        {
            get
            {
                NumberFormatInfo format = CultureInfo.CurrentCulture.NumberFormat;
                if (format.CurrencySymbol != "\u00A4")
                    return format;
                format = (NumberFormatInfo)format.Clone();
                format.CurrencySymbol = "$";
                return format;
            }
        }

        public static currency Parse(string text)
        {
            return new currency(decimal.Parse(text, NumberStyles.Currency, Format));
        }

        public override string ToString()
        {
            return _value.ToString("C2", Format);
        }

        public override bool Equals(object obj)
        {
            return obj is currency && ((currency)obj)._value == _value;
        }

        public override int GetHashCode()
        {
            return _value.GetHashCode();
        }

        public static implicit operator currency(decimal value) { return new currency(value); }
        public static explicit operator decimal(currency value) { return value._value; }
        /// <summary>Throws OverflowException for a double that is no money value (NaN, infinite, too large).</summary>
        public static explicit operator currency(double value) { return new currency((decimal)value); }
        public static explicit operator double(currency value) { return (double)value._value; }

        public static currency operator +(currency a, currency b) { return new currency(a._value + b._value); }
        public static bool operator ==(currency a, currency b) { return a._value == b._value; }
        public static bool operator !=(currency a, currency b) { return a._value != b._value; }
        public static bool operator >(currency a, currency b) { return a._value > b._value; }
        public static bool operator <(currency a, currency b) { return a._value < b._value; }
        public static bool operator >=(currency a, currency b) { return a._value >= b._value; }
        public static bool operator <=(currency a, currency b) { return a._value <= b._value; }
    }
}
