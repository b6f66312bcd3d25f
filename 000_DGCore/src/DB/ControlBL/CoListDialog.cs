using System.Collections.Generic;

namespace DG.DB.Utils.ControlBL
{
    /// <summary>
    /// The definition of a list dialog, read from the host's ListDialogTypes and ListDialogColumns:
    /// the select that gives its rows (the ID column first, then the display columns in order, no
    /// WHERE or ORDER BY: the list adds those), the ID column's name and the display columns.
    /// </summary>
    public class CoListDialog
    {
        /// <summary>the dialog type (the list's key)</summary>
        public string DialogType = string.Empty;

        /// <summary>the dialog's title</summary>
        public string DialogTitle = string.Empty;

        /// <summary>SELECT id, columns FROM ... of the list's rows</summary>
        public string SelectSQL = string.Empty;

        /// <summary>the name of the select's ID column</summary>
        public string IDColumn = string.Empty;

        /// <summary>the dialog is a proc and not really a list dialog</summary>
        public bool IsProcType;

        /// <summary>the picker ID that overrides the database's one</summary>
        public int InterfaceObjectID;

        /// <summary>the display columns, in the select's order</summary>
        public List<CoListDialogColumn> Columns = new List<CoListDialogColumn>();

        /// <summary>Reads the definition of the dialog type; throws when the host does not define it.</summary>
        public void Load(string strListDialogType)
        {
            Results rs = null;
            SQLString sql = new SQLString();
            sql.Append("SELECT DialogType, DialogTitle, SelectSQL, IDColumn, IsProcType, InterfaceObjectID FROM ListDialogTypes WHERE DialogType = [@DialogType]");
            sql.addString("@DialogType", strListDialogType);
            try
            {
                if (!Connection.ExecuteSQLStringWithRs(sql, out rs))
                    throw new System.InvalidOperationException("The list dialog " + strListDialogType + " is not defined!");
                DialogType = rs.FieldValueString("DialogType");
                DialogTitle = rs.FieldValueString("DialogTitle");
                SelectSQL = rs.FieldValueString("SelectSQL");
                IDColumn = rs.FieldValueString("IDColumn");
                IsProcType = rs.FieldValueBool("IsProcType");
                InterfaceObjectID = rs.NZFieldValueInt("InterfaceObjectID");
                Connection.CloseResults(rs);

                sql.Reset();
                sql.Append("SELECT FieldName, Title, Width, Format FROM ListDialogColumns WHERE DialogType = [@DialogType] ORDER BY ColumnOrder");
                sql.addString("@DialogType", strListDialogType);
                Columns.Clear();
                Connection.ExecuteSQLStringWithRs(sql, out rs);
                for (; rs.HasMoreRecords(); rs.MoveNext())
                    Columns.Add(new CoListDialogColumn { FieldName = rs.FieldValueString("FieldName"), Title = rs.FieldValueString("Title"), Width = rs.NZFieldValueInt("Width"), Format = rs.FieldValueString("Format") });
            }
            finally
            {
                Connection.CloseResults(rs);
            }
        }
    }

    /// <summary>A display column of a list dialog.</summary>
    public class CoListDialogColumn
    {
        /// <summary>the select's column name</summary>
        public string FieldName = string.Empty;

        /// <summary>the column header</summary>
        public string Title = string.Empty;

        /// <summary>the width in pixels</summary>
        public int Width;

        /// <summary>the .NET format string of the values ("" shows them as they are)</summary>
        public string Format = string.Empty;
    }
}
