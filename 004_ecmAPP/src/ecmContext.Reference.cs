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
            SQLString sql = new SQLString();
            sql.Append("SELECT AgentID AS RepID, FirstName, LastName FROM SHAgents ORDER BY LastName, FirstName");
            PopulateRepList(list, sql);
        }

        /// <summary>"First Last" of the FirstName and LastName columns, as PopulateSalesReps names a rep.</summary>
        private static string SalesRepName(Results rs)
        {
            return rs.FieldValueString("FirstName").Trim() + " " + rs.FieldValueString("LastName").Trim();
        }

        /// <summary>Fills the combo with the commission categories (ID = category) and selects one.</summary>
        public static void PopulateCommissionCategoriesDropDown(ComboBox combo, int selectedID)
        {
            PopulateCommissionCategoriesDropDown(combo, selectedID, false);
        }

        /// <summary>As above; with includeAll, first an entry with ID 0 for all categories.</summary>
        public static void PopulateCommissionCategoriesDropDown(ComboBox combo, int selectedID, bool includeAll)
        {
            PopulateDropDown(combo, "SELECT CategoryID AS ID, Name FROM CTCommissionCategories ORDER BY CategoryID", selectedID);
            if (includeAll)
            {
                combo.Items.Insert(0, new ecmReference(0, "All categories"));
                Program.SelectDropDownItem(selectedID, combo);
            }
        }
    }
}
