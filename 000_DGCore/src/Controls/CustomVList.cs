using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Forms;

namespace DG.Controls.CustomLists
{
    /// <summary>
    /// A row of a CustomVList: the values of its list query's columns, the first being the row's
    /// ID, and the texts shown for the others.
    /// </summary>
    public class ListRow : ListViewItem
    {
        public ListRow(object[] values, string[] texts) : base(texts)
        {
            Values = values;
            ID = Convert.ToInt32(values[0]);
        }

        public int ID { get; private set; }
        public object[] Values { get; private set; }
    }

    /// <summary>
    /// A list of ListRows, one selected at a time unless MultiSelect. Column n of Sort is the
    /// list query's column n: 0 is the ID, the shown columns are 1 and up.
    /// </summary>
    public class CustomVList : ListView
    {
        /// <summary>The shown columns.</summary>
        public class ListColumnCollection
        {
            private readonly CustomVList _list;

            internal ListColumnCollection(CustomVList list)
            {
                _list = list;
            }

            public int Count
            {
                get { return _list.Columns.Count; }
            }

            public ColumnHeader this[int i]
            {
                get { return _list.Columns[i]; }
            }
        }

        /// <summary>The rows selected when it was read; Clear unselects them in the list.</summary>
        public class SelectedRowCollection : ReadOnlyCollection<ListRow>
        {
            private readonly CustomVList _list;

            internal SelectedRowCollection(CustomVList list) : base(list.SelectedItems.Cast<ListRow>().ToList())
            {
                _list = list;
            }

            public void Clear()
            {
                _list.SelectedItems.Clear();
            }
        }

        private class RowComparer : IComparer
        {
            private readonly int _column;

            public RowComparer(int column)
            {
                _column = column;
            }

            public int Compare(object x, object y)
            {
                object a = ((ListRow)x).Values[_column], b = ((ListRow)y).Values[_column];
                if (a is DBNull || b is DBNull)
                    return (a is DBNull ? 0 : 1) - (b is DBNull ? 0 : 1);
                return Comparer.Default.Compare(a, b);
            }
        }

        public CustomVList()
        {
            View = View.Details;
            FullRowSelect = true;
            HideSelection = false;
            MultiSelect = false;
            ListColumns = new ListColumnCollection(this);
        }

        public ListColumnCollection ListColumns { get; private set; }

        public SelectedRowCollection SelectedRows
        {
            get { return new SelectedRowCollection(this); }
        }

        /// <summary>The ID of the (first) selected row; 0 when none is selected.</summary>
        public int GetSelectedID()
        {
            return SelectedItems.Count > 0 ? ((ListRow)SelectedItems[0]).ID : 0;
        }

        /// <summary>Sorts the rows, and those loaded later, by that column of the list query, ascending.</summary>
        public void Sort(int column)
        {
            ListViewItemSorter = new RowComparer(column);
            Sort();
        }
    }
}
