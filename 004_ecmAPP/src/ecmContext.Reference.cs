using System;
using System.Windows.Forms;
using DG.DB;

namespace ecmAPP
{
    public partial class ecmContext
    {
        /// <summary>Fills the list with the sales reps (Text = name, Tag = rep ID), by name.</summary>
        public static void PopulateSalesReps(ListView list)
        {
            Results rs;
            SQLString sql = new SQLString();
            sql.Append("SELECT AgentID, FirstName, LastName FROM SHAgents ORDER BY LastName, FirstName");
            list.Items.Clear();
            if (Connection.ExecuteSQLStringWithRs(sql, out rs))
            {
                for (; rs.HasMoreRecords(); rs.MoveNext())
                {
                    ListViewItem item = list.Items.Add(rs.FieldValueString("FirstName").Trim() + " " + rs.FieldValueString("LastName").Trim());
                    item.Tag = rs.FieldValueInt("AgentID");
                }
            }
            Connection.CloseResults(rs);
        }

        /// <summary>Fills the combo with the commission categories (ID = category) and selects one.</summary>
        public static void PopulateCommissionCategoriesDropDown(ComboBox combo, int selectedID)
        {
            PopulateCommissionCategoriesDropDown(combo, selectedID, false);
        }

        /// <summary>As above; with includeAll, first an entry with ID 0 for all categories.</summary>
        public static void PopulateCommissionCategoriesDropDown(ComboBox combo, int selectedID, bool includeAll)
        {
            Results rs;
            SQLString sql = new SQLString();
            sql.Append("SELECT CategoryID, Name FROM CTCommissionCategories ORDER BY CategoryID");
            combo.Items.Clear();
            if (includeAll)
            {
                combo.Items.Add(new ecmReference(0, "All categories"));
            }
            if (Connection.ExecuteSQLStringWithRs(sql, out rs))
            {
                for (; rs.HasMoreRecords(); rs.MoveNext())
                {
                    combo.Items.Add(new ecmReference(rs.FieldValueInt("CategoryID"), rs.FieldValueString("Name").Trim()));
                }
            }
            Connection.CloseResults(rs);
            Program.SelectDropDownItem(selectedID, combo);
        }
    }
}
