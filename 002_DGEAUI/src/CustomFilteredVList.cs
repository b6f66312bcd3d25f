using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DG.Controls.CustomLists;
using DG.Controls.Filter;
using DG.DB;
using DG.DB.Utils.ControlBL;

namespace DG.EA.UI
{
    /// <summary>
    /// A list of the rows of a list dialog definition, narrowed by AdditionalWhere. Go() loads the
    /// rows afresh, with none selected. Raises lvSelectedIndexChanged when the selection changes
    /// and, unless ReadOnly, lvRtButtonClick when the list is right-clicked (at the list's
    /// coordinates), for the owner's menu of changes.
    /// </summary>
    public class CustomFilteredVList : UserControl
    {
        public event EventHandler lvSelectedIndexChanged;
        public event MouseEventHandler lvRtButtonClick;

        private readonly CustomVList _list = new CustomVList();
        private string _listDialogType;

        public CustomFilteredVList()
        {
            _list.Dock = DockStyle.Fill;
            _list.SelectedIndexChanged += (s, e) =>
            {
                if (lvSelectedIndexChanged != null)
                    lvSelectedIndexChanged(this, e);
            };
            _list.MouseUp += (s, e) =>
            {
                if (e.Button == MouseButtons.Right && !ReadOnly && lvRtButtonClick != null)
                    lvRtButtonClick(this, e);
            };
            _list.KeyUp += (s, e) => OnKeyUp(e);
            Controls.Add(_list);
        }

        public CustomVList List
        {
            get { return _list; }
        }

        /// <summary>"WHERE ..." added to the definition's select.</summary>
        public string AdditionalWhere { get; set; } = "";

        /// <summary>The rows may not be changed: no lvRtButtonClick.</summary>
        public bool ReadOnly { get; set; }

        /// <summary>Go() when the list is first shown.</summary>
        public bool RefreshListOnLoad { get; set; }

        /// <summary>Keep the search controls' filter as the default when the list goes; with no search controls there is none.</summary>
        public bool SaveDefaultFilterOnUnload { get; set; }

        public enmSearchControlsMode SearchControlsMode { get; set; }

        /// <summary>Names the list dialog definition whose rows the list shows.</summary>
        public void Init(string listDialogType, bool multiSelect)
        {
            _listDialogType = listDialogType;
            _list.MultiSelect = multiSelect;
        }

        /// <summary>Loads the rows of the definition's select with AdditionalWhere; SQL errors throw.</summary>
        public void Go()
        {
            CoListDialog dialog = CoListModalDialogTypes.GetFromCacheOrLoad(_listDialogType);
            Results rs;
            Connection.GetResults(dialog.SelectSQL + " " + AdditionalWhere, out rs);
            try
            {
                DataTable table = rs._InternalRs.Tables[0];
                _list.BeginUpdate();
                _list.Items.Clear();
                if (_list.Columns.Count == 0)
                {
                    foreach (CoListDialogColumn column in dialog.Columns)
                    {
                        Type type = table.Columns[column.FieldName].DataType;
                        bool number = type != typeof(string) && type != typeof(DateTime) && type != typeof(bool);
                        _list.Columns.Add(column.Title, column.Width, number ? HorizontalAlignment.Right : HorizontalAlignment.Left);
                    }
                }
                foreach (DataRow row in table.Rows)
                {
                    object[] values = new[] { row[dialog.IDColumn] }.Concat(dialog.Columns.Select(c => row[c.FieldName])).ToArray();
                    string[] texts = dialog.Columns.Select(c => CellText(row[c.FieldName], c.Format)).ToArray();
                    _list.Items.Add(new ListRow(values, texts));
                }
            }
            finally
            {
                _list.EndUpdate();
                Connection.CloseResults(rs);
            }
        }

        private static string CellText(object value, string format)
        {
            IFormattable formattable = value as IFormattable;
            return formattable != null && format != "" ? formattable.ToString(format, null) : Convert.ToString(value);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (RefreshListOnLoad)
                Go();
        }
    }
}
