using System.Collections.Generic;

namespace DG.DB.Utils
{
    /// <summary>A replace match of a complex lookup filter and the lookup that fills it.</summary>
    public class CoSQLReplaceValue
    {
        /// <summary>the text in the filter to replace, e.g. [@SalesRepID]</summary>
        public string ReplaceMatch = string.Empty;

        /// <summary>the value put in its place</summary>
        public string ReplaceValue = string.Empty;

        /// <summary>the value as the user sees it</summary>
        public string DisplayValue = string.Empty;

        /// <summary>the lookup whose value fills the match</summary>
        public string DependentLookup = string.Empty;

        /// <summary>the form of that lookup</summary>
        public int DependentFormID;

        /// <summary>the field of that lookup that gives the value</summary>
        public string DependentLookupFieldName = string.Empty;

        /// <summary>the filter cannot run without the value</summary>
        public bool Required;
    }

    /// <summary>The replace matches of a complex lookup filter.</summary>
    public class CoSQLReplaceValues : List<CoSQLReplaceValue>
    {
        public void Add(string replaceMatch, string replaceValue, string displayValue, string dependentLookup, int dependentFormID, string dependentLookupFieldName, bool required)
        {
            Add(new CoSQLReplaceValue { ReplaceMatch = replaceMatch, ReplaceValue = replaceValue, DisplayValue = displayValue, DependentLookup = dependentLookup, DependentFormID = dependentFormID, DependentLookupFieldName = dependentLookupFieldName, Required = required });
        }
    }
}
