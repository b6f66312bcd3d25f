using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using DG.DB.Utils.ControlBL;

namespace DG.Controls
{
    /// <summary>
    /// A box where the user types a code (e.g. an invoice number) that its control type finds in
    /// the company database. When the box is left or Enter is pressed, a code that is found becomes
    /// the current row and raises LookupID with its ID; an emptied box clears the row and raises
    /// LookupID with 0; a code that is not found is refused (the previous code is shown again).
    /// </summary>
    public class DGLookup : UserControl, ISupportInitialize
    {
        public class DGLookupIDEventArgs : EventArgs
        {
            public DGLookupIDEventArgs(int id)
            {
                ID = id;
            }

            /// <summary>The ID of the row found; 0 when none.</summary>
            public int ID { get; private set; }
        }

        public delegate void DGLookupIDEventHandler(object sender, DGLookupIDEventArgs e);

        public event DGLookupIDEventHandler LookupID;

        private readonly TextBox _text = new TextBox();
        private CoLookupCtrlType _controlType;
        private DataRow _row;

        public DGLookup()
        {
            _text.Dock = DockStyle.Fill;
            _text.KeyUp += (s, e) => OnKeyUp(e);
            _text.KeyDown += (s, e) =>
            {
                if (e.KeyCode == Keys.Enter)
                    Commit();
            };
            _text.Validating += (s, e) => Commit();
            Controls.Add(_text);
        }

        /// <summary>The rights the user needs to change / see the value; 0: none.</summary>
        public long RightToModify { get; set; }
        public long RightToView { get; set; }

        /// <summary>The code of the current row; "" when none.</summary>
        public string CodeField
        {
            get { return GetFieldValueString(_controlType == null ? null : _controlType.CodeField); }
        }

        /// <summary>The text in the box; set, it stands as typed until the box is left.</summary>
        public override string Text
        {
            get { return _text.Text; }
            set { _text.Text = value; }
        }

        public void SetControlType(CoLookupCtrlType controlType)
        {
            _controlType = controlType;
        }

        /// <summary>A field of the current row; "" when there is none.</summary>
        public string GetFieldValueString(string field)
        {
            return _row == null ? "" : Convert.ToString(_row[field]);
        }

        /// <summary>A field of the current row; 0 when there is none.</summary>
        public int GetFieldValueInt(string field)
        {
            return _row == null ? 0 : Convert.ToInt32(_row[field]);
        }

        /// <summary>Makes the row with this ID current (none for 0 or an ID not found) and raises LookupID.</summary>
        public void SetIDFireLookupID(int id)
        {
            SetRow(id > 0 ? _controlType.FindByID(id) : null);
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        private void Commit()
        {
            string code = _text.Text.Trim();
            if (code == CodeField)
                return;
            DataRow row = code.Length == 0 ? null : _controlType.FindByCode(code);
            if (row == null && code.Length > 0)
                _text.Text = CodeField;
            else
                SetRow(row);
        }

        private void SetRow(DataRow row)
        {
            _row = row;
            _text.Text = CodeField;
            if (LookupID != null)
                LookupID(this, new DGLookupIDEventArgs(row == null ? 0 : _controlType.IDOf(row)));
        }
    }
}
