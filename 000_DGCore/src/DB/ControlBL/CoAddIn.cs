using System.Collections.Generic;

namespace DG.DB.Utils.ControlBL
{
    /// <summary>An add-in that a list or lookup dialog can start: an executable or a DLL with a ProgID.</summary>
    public class CoAddIn
    {
        public enum enmTypeID
        {
            ExecAddIn = 1,
            DLL = 2
        }

        /// <summary>the add-in's ID</summary>
        public int AddInID;

        /// <summary>the add-in's name, passed on to it</summary>
        public string AddInName = string.Empty;

        /// <summary>the name the user sees</summary>
        public string DisplayName = string.Empty;

        /// <summary>an executable or a DLL</summary>
        public enmTypeID AddInFileType = enmTypeID.ExecAddIn;

        /// <summary>the executable's file name (in the application's folder), or the DLL's ProgID</summary>
        public string AddInFileName = string.Empty;
    }

    /// <summary>A list of strings, such as the extra parameters passed to an add-in.</summary>
    public class CoStrings : List<string>
    {
    }
}
