using System.Collections.Generic;

namespace DG.DB.Utils
{
    public partial class Core
    {
        /// <summary>Definitions read once per session and kept for every later reader.</summary>
        public static class Cache
        {
            /// <summary>Lookup filter lists (List&lt;CoLookupFilter&gt;) by "form-lookup name-lookup type".</summary>
            public static readonly CoCache LookupFilters = new CoCache();

            /// <summary>List dialog definitions (CoListDialog) by dialog type.</summary>
            public static readonly CoCache ListDialogs = new CoCache();

            /// <summary>Created DLL add-in objects by ProgID.</summary>
            public static readonly CoCache AddInDLLs = new CoCache();
        }
    }

    /// <summary>A session-wide store of objects by key.</summary>
    public class CoCache
    {
        private readonly Dictionary<string, object> _values = new Dictionary<string, object>();

        /// <summary>The object kept under the key, null when there is none.</summary>
        public object ReadValue(string key)
        {
            lock (_values)
            {
                object value;
                return _values.TryGetValue(key, out value) ? value : null;
            }
        }

        /// <summary>Keeps the object under the key, in place of any earlier one.</summary>
        public void WriteValue(string key, object value)
        {
            WriteValue(key, value, true);
        }

        /// <summary>Keeps the object under the key; without overwrite an object already kept there stays.</summary>
        public void WriteValue(string key, object value, bool overwrite)
        {
            lock (_values)
            {
                if (overwrite || !_values.ContainsKey(key))
                    _values[key] = value;
            }
        }
    }
}
