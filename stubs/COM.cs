// Stand-in for COM, which Mono does not have:
//  - Excel automation (DG.Utils.COM.Excel): instead of opening the rows in a new Excel workbook,
//    the stand-in writes them to a workbook file (through the 003 formatter's xlsx writer, on the
//    NuGet package ClosedXML) in the temporary folder, named after the sheet.
//  - Activation by ProgID (Type.GetTypeFromProgID, which throws under Mono): the stand-in finds a
//    loaded .NET class whose [ProgId] attribute names the ProgID.
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Runtime.InteropServices;

namespace DG.Utils.COM
{
    public static class Excel
    {
        /// <summary>Puts the rows under their column titles on a sheet of a new workbook.</summary>
        public static void ExportSQLCommandToExcel(string appSource, string dialogType, string selectFrom, string filterState, string additionalWhere, string name, DataTable table, List<string> columns, string filterName)
        {
            string file = name;
            foreach (char c in Path.GetInvalidFileNameChars())
                file = file.Replace(c, '_');
            new privilix.mivonex.IFormatters.Gembox.Gembox(columns).Save(Path.Combine(Path.GetTempPath(), file + ".xlsx"), table);
        }
    }

    public static class Activation
    {
        /// <summary>The class registered under the ProgID: COM's where there is COM, else a loaded class with that [ProgId], else null.</summary>
        public static Type GetTypeFromProgID(string progID)
        {
            try
            {
                Type registered = Type.GetTypeFromProgID(progID);
                if (registered != null)
                    return registered;
            }
            catch (NotImplementedException)
            {
            }
            foreach (System.Reflection.Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] types;
                try
                {
                    types = assembly.GetTypes();
                }
                catch (System.Reflection.ReflectionTypeLoadException ex)
                {
                    types = ex.Types;
                }
                foreach (Type type in types)
                {
                    ProgIdAttribute attribute = type == null ? null : (ProgIdAttribute)Attribute.GetCustomAttribute(type, typeof(ProgIdAttribute));
                    if (attribute != null && attribute.Value == progID)
                        return type;
                }
            }
            return null;
        }
    }
}
