/*
 * Wraps a query's DataSet as a forward cursor over its first table. The current row starts at
 * index 0, HasMoreRecords tells whether it exists, MoveNext advances it, and the FieldValue
 * readers convert columns of that row. Callers either loop with for (; rs.HasMoreRecords();
 * rs.MoveNext()) or read one row right away. Close disposes the data set and drops it, after which
 * HasMoreRecords is false.
 */
using System;
using System.Data;

namespace DG.DB
{
    /// <summary>
    /// The rows a query returned, with a current row that MoveNext advances.
    /// </summary>
    public class Results
    {
        public DataSet _InternalRs;
        private int _row;

        public Results(DataSet ds)
        {
            _InternalRs = ds;
        }

        /// <summary>
        /// Only the first table counts. It is null when there is no data set or the set has no
        /// tables, so an empty result reads as no rows.
        /// </summary>
        private DataTable Table
        {
            get { return _InternalRs != null && _InternalRs.Tables.Count > 0 ? _InternalRs.Tables[0] : null; }
        }

        /// <summary>True while the current row is a row of the results.</summary>
        public bool HasMoreRecords()
        {
            return Table != null && _row < Table.Rows.Count;
        }

        public void MoveNext()
        {
            _row++;
        }

        internal void Close()
        {
            if (_InternalRs != null)
                _InternalRs.Dispose();
            _InternalRs = null;
        }

        /// <summary>
        /// Reads the current row, so call it only while HasMoreRecords is true; past the end or
        /// after Close it throws.
        /// </summary>
        public object FieldValue(string name)
        {
            return Table.Rows[_row][name];
        }

        public object FieldValue(int index)
        {
            return Table.Rows[_row][index];
        }

        /// <summary>
        /// DBNull gives "" here, while the Int, Bool, Decimal, Double and Date readers throw
        /// InvalidCastException on it; the NZ readers give 0 or false for NULL instead.
        /// </summary>
        public string FieldValueString(string name)
        {
            return Convert.ToString(FieldValue(name));
        }

        public int FieldValueInt(string name)
        {
            return Convert.ToInt32(FieldValue(name));
        }

        public int FieldValueInt(int index)
        {
            return Convert.ToInt32(FieldValue(index));
        }

        public bool FieldValueBool(string name)
        {
            return Convert.ToBoolean(FieldValue(name));
        }

        public decimal FieldValueDecimal(string name)
        {
            return Convert.ToDecimal(FieldValue(name));
        }

        public double FieldValueDouble(string name)
        {
            return Convert.ToDouble(FieldValue(name));
        }

        public DateTime FieldValueDate(string name)
        {
            return Convert.ToDateTime(FieldValue(name));
        }

        public bool IsNull(string name)
        {
            return FieldValue(name) == DBNull.Value;
        }

        public int NZFieldValueInt(string name)
        {
            return IsNull(name) ? 0 : FieldValueInt(name);
        }

        public bool NZFieldValueBool(string name)
        {
            return IsNull(name) ? false : FieldValueBool(name);
        }

        public decimal NZFieldValueDecimal(string name)
        {
            return IsNull(name) ? 0m : FieldValueDecimal(name);
        }
    }
}
