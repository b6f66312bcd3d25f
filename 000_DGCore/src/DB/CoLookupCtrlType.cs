using System;
using System.Data;

namespace DG.DB.Utils.ControlBL
{
    /// <summary>
    /// What a lookup box finds, read from the host's lookup definitions (CtlLookUpCtrlTypes): the
    /// row of a table whose code field equals what the user types, and the ID field it reports.
    /// </summary>
    public class CoLookupCtrlType
    {
        private string _tableName;
        private string _idField;

        /// <summary>The name of the field the user types.</summary>
        internal string CodeField { get; private set; }

        /// <summary>Loads the definition with this name; throws when the host has none.</summary>
        public void LoadLegacy(string lookupCtrlType)
        {
            SQLString sql = new SQLString();
            sql.Append("SELECT TableName, CodeField, IDField FROM CtlLookUpCtrlTypes WHERE LookupCtrlType = [@Type]");
            sql.addString("@Type", lookupCtrlType);
            Results rs;
            if (!Connection.ExecuteSQLStringWithRs(sql, out rs))
                throw new InvalidOperationException("There is no lookup definition " + lookupCtrlType + "!");
            _tableName = rs.FieldValueString("TableName");
            CodeField = rs.FieldValueString("CodeField");
            _idField = rs.FieldValueString("IDField");
            Connection.CloseResults(rs);
        }

        /// <summary>The row with this code, or null.</summary>
        internal DataRow FindByCode(string code)
        {
            return Find(CodeField, "@Code", code);
        }

        /// <summary>The row with this ID, or null.</summary>
        internal DataRow FindByID(int id)
        {
            return Find(_idField, "@ID", id);
        }

        internal int IDOf(DataRow row)
        {
            return Convert.ToInt32(row[_idField]);
        }

        private DataRow Find(string field, string name, object value)
        {
            SQLString sql = new SQLString();
            sql.Append("SELECT * FROM " + _tableName + " WHERE " + field + " = [" + name + "]");
            if (value is int)
                sql.addInt(name, (int)value);
            else
                sql.addString(name, (string)value);
            Results rs;
            return Connection.ExecuteSQLStringWithRs(sql, out rs) ? rs._InternalRs.Tables[0].Rows[0] : null;
        }
    }
}
