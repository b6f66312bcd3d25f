/*
 * Writes a DataTable to a file whose format is picked from the path's extension, matched
 * case-insensitively: an xlsx workbook through ClosedXML, CSV through DataTableCsv with a comma, a
 * hand-built OpenDocument spreadsheet, or an HTML table. Save computes the column titles once with
 * DataTableCsv.Titles. Each writer then emits a title row and that many leading columns of every
 * row, reading cells by position. Dates, numbers (as judged by IsNumber) and nulls get typed or
 * empty cells where the format allows, and other values go through DataTableCsv.Text, so the text
 * matches the CSV output.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Text;
using System.Xml;
using ClosedXML.Excel;
using privilix.mivonex.IFormatters.Csv;

namespace privilix.mivonex.IFormatters.Gembox
{
    /// <summary>
    /// Saves a table as a spreadsheet in the format its file name's extension names: .xlsx (through
    /// ClosedXML), .csv, .ods or .html; the first row holds the column titles (see DataTableCsv for
    /// which columns they name).
    /// </summary>
    public class Gembox
    {
        /// <summary>
        /// Titles for the leading columns, or null to use the table's own column names; passed on
        /// unchanged to DataTableCsv.
        /// </summary>
        private readonly List<string> _columns;

        public Gembox(List<string> columns)
        {
            _columns = columns;
        }

        public void Save(string path, DataTable table)
        {
            List<string> titles = DataTableCsv.Titles(_columns, table);
            // The extension is compared in lower case, so "Report.XLSX" saves as xlsx; a path with
            // no extension gives "" and falls to the default case.
            switch (Path.GetExtension(path).ToLowerInvariant())
            {
                case ".xlsx":
                    SaveXlsx(path, table, titles);
                    break;
                case ".csv":
                    // The CSV writer leaves its stream open, so this using block is what closes
                    // the file.
                    using (FileStream stream = File.Create(path))
                        new DataTableCsv(_columns, ',').Serialize(stream, table);
                    break;
                case ".ods":
                    SaveOds(path, table, titles);
                    break;
                case ".html":
                    SaveHtml(path, table, titles);
                    break;
                default:
                    // Any other extension throws before a file is created.
                    throw new NotSupportedException("Cannot save " + Path.GetFileName(path) + ": the supported formats are xlsx, csv, ods and html.");
            }
        }

        private static void SaveXlsx(string path, DataTable table, List<string> titles)
        {
            using (XLWorkbook book = new XLWorkbook())
            {
                IXLWorksheet sheet = book.Worksheets.Add("Sheet1");
                // ClosedXML cells are 1-based, so title c goes in row 1, column c + 1.
                for (int c = 0; c < titles.Count; c++)
                    sheet.Cell(1, c + 1).Value = titles[c];
                for (int r = 0; r < table.Rows.Count; r++)
                {
                    for (int c = 0; c < titles.Count; c++)
                    {
                        object value = table.Rows[r][c];
                        // Data row r lands in sheet row r + 2, below the titles: table row 0
                        // becomes sheet row 2.
                        IXLCell cell = sheet.Cell(r + 2, c + 1);
                        // A DateTime stays a date value and numbers become doubles. DBNull leaves
                        // the cell empty, and anything else is written as its DataTableCsv text.
                        if (value is DateTime)
                            cell.Value = (DateTime)value;
                        else if (IsNumber(value))
                            cell.Value = Convert.ToDouble(value, CultureInfo.InvariantCulture);
                        else if (!(value is DBNull))
                            cell.Value = DataTableCsv.Text(value);
                    }
                }
                book.SaveAs(path);
            }
        }

        /// <summary>An OpenDocument spreadsheet: a zip of the mimetype (first, stored), the manifest and content.xml.</summary>
        private static void SaveOds(string path, DataTable table, List<string> titles)
        {
            const string office = "urn:oasis:names:tc:opendocument:xmlns:office:1.0";
            const string tableNs = "urn:oasis:names:tc:opendocument:xmlns:table:1.0";
            const string text = "urn:oasis:names:tc:opendocument:xmlns:text:1.0";
            const string manifest = "urn:oasis:names:tc:opendocument:xmlns:manifest:1.0";
            const string style = "urn:oasis:names:tc:opendocument:xmlns:style:1.0";
            const string number = "urn:oasis:names:tc:opendocument:xmlns:datastyle:1.0";
            const string mime = "application/vnd.oasis.opendocument.spreadsheet";
            // CloseOutput makes each XmlWriter close its zip entry stream when disposed; in Create
            // mode an entry has to be closed before the next one is created. UTF8Encoding(false)
            // writes no byte order mark.
            XmlWriterSettings settings = new XmlWriterSettings { Encoding = new UTF8Encoding(false), CloseOutput = true };

            using (ZipArchive zip = new ZipArchive(File.Create(path), ZipArchiveMode.Create))
            {
                // mimetype is the first entry, stored uncompressed with no byte order mark or
                // newline, as the OpenDocument package format requires.
                using (StreamWriter w = new StreamWriter(zip.CreateEntry("mimetype", CompressionLevel.NoCompression).Open(), new UTF8Encoding(false)))
                    w.Write(mime);
                using (XmlWriter x = XmlWriter.Create(zip.CreateEntry("META-INF/manifest.xml").Open(), settings))
                {
                    x.WriteStartElement("manifest", "manifest", manifest);
                    x.WriteAttributeString("manifest", "version", manifest, "1.2");
                    // The manifest lists the package root with the spreadsheet media type, and
                    // content.xml.
                    foreach (string[] entry in new[] { new[] { "/", mime }, new[] { "content.xml", "text/xml" } })
                    {
                        x.WriteStartElement("manifest", "file-entry", manifest);
                        x.WriteAttributeString("manifest", "full-path", manifest, entry[0]);
                        x.WriteAttributeString("manifest", "media-type", manifest, entry[1]);
                        x.WriteEndElement();
                    }
                    x.WriteEndElement();
                }
                using (XmlWriter x = XmlWriter.Create(zip.CreateEntry("content.xml").Open(), settings))
                {
                    x.WriteStartElement("office", "document-content", office);
                    // The namespace prefixes used further down are declared once on the root
                    // element.
                    x.WriteAttributeString("xmlns", "table", null, tableNs);
                    x.WriteAttributeString("xmlns", "text", null, text);
                    x.WriteAttributeString("xmlns", "style", null, style);
                    x.WriteAttributeString("xmlns", "number", null, number);
                    x.WriteAttributeString("office", "version", office, "1.2");
                    // Dates show as yyyy-MM-dd (cell style "date").
                    x.WriteStartElement("office", "automatic-styles", office);
                    // Builds a date data style named "yyyy-MM-dd" from long year, month and day
                    // parts; the "-" entries become literal number:text elements between them.
                    x.WriteStartElement("number", "date-style", number);
                    x.WriteAttributeString("style", "name", style, "yyyy-MM-dd");
                    foreach (string part in new[] { "year", "-", "month", "-", "day" })
                    {
                        if (part == "-")
                        {
                            x.WriteElementString("number", "text", number, part);
                            continue;
                        }
                        x.WriteStartElement("number", part, number);
                        x.WriteAttributeString("number", "style", number, "long");
                        x.WriteEndElement();
                    }
                    x.WriteEndElement();
                    // Cell style "date" links table cells to that data style; date cells refer to
                    // it by name.
                    x.WriteStartElement("style", "style", style);
                    x.WriteAttributeString("style", "name", style, "date");
                    x.WriteAttributeString("style", "family", style, "table-cell");
                    x.WriteAttributeString("style", "data-style-name", style, "yyyy-MM-dd");
                    x.WriteEndElement();
                    x.WriteEndElement();
                    x.WriteStartElement("office", "body", office);
                    x.WriteStartElement("office", "spreadsheet", office);
                    x.WriteStartElement("table", "table", tableNs);
                    x.WriteAttributeString("table", "name", tableNs, "Sheet1");
                    // The titles are added as the first ordinary row, so they go through the same
                    // cell writing as the data and come out as string cells.
                    List<object[]> rows = new List<object[]> { titles.ToArray() };
                    foreach (DataRow row in table.Rows)
                        rows.Add(row.ItemArray);
                    foreach (object[] row in rows)
                    {
                        x.WriteStartElement("table", "table-row", tableNs);
                        for (int c = 0; c < titles.Count; c++)
                        {
                            object value = row[c];
                            x.WriteStartElement("table", "table-cell", tableNs);
                            // The full value, time included, goes in date-value, while the date
                            // style shows only year, month and day. The paragraph text holds
                            // DataTableCsv's text, which includes the time only when it is not
                            // midnight.
                            if (value is DateTime)
                            {
                                x.WriteAttributeString("table", "style-name", tableNs, "date");
                                x.WriteAttributeString("office", "value-type", office, "date");
                                x.WriteAttributeString("office", "date-value", office, ((DateTime)value).ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture));
                            }
                            else if (IsNumber(value))
                            {
                                // The value is the invariant-culture text, so 1234.5 is written
                                // with a dot whatever the current culture.
                                x.WriteAttributeString("office", "value-type", office, "float");
                                x.WriteAttributeString("office", "value", office, DataTableCsv.Text(value));
                            }
                            else if (!(value is DBNull))
                            {
                                x.WriteAttributeString("office", "value-type", office, "string");
                            }
                            // DBNull cells stay empty, with no value type and no paragraph.
                            if (!(value is DBNull))
                                x.WriteElementString("text", "p", text, DataTableCsv.Text(value));
                            x.WriteEndElement();
                        }
                        x.WriteEndElement();
                    }
                    // WriteEndDocument closes each element still open: table, spreadsheet, body
                    // and document-content.
                    x.WriteEndDocument();
                }
            }
        }

        /// <summary>
        /// One HTML page with a single table: a header row of titles, then a row per data row.
        /// Every text, including the page title taken from the file name, is HTML-encoded.
        /// </summary>
        private static void SaveHtml(string path, DataTable table, List<string> titles)
        {
            StringBuilder html = new StringBuilder();
            html.Append("<!DOCTYPE html>\r\n<html>\r\n<head><meta charset=\"utf-8\"><title>")
                .Append(WebUtility.HtmlEncode(Path.GetFileNameWithoutExtension(path)))
                .Append("</title></head>\r\n<body>\r\n<table>\r\n<tr>");
            foreach (string title in titles)
                html.Append("<th>").Append(WebUtility.HtmlEncode(title)).Append("</th>");
            html.Append("</tr>\r\n");
            foreach (DataRow row in table.Rows)
            {
                html.Append("<tr>");
                for (int c = 0; c < titles.Count; c++)
                    html.Append(IsNumber(row[c]) ? "<td align=\"right\">" : "<td>").Append(WebUtility.HtmlEncode(DataTableCsv.Text(row[c]))).Append("</td>");
                html.Append("</tr>\r\n");
            }
            html.Append("</table>\r\n</body>\r\n</html>\r\n");
            // Written as UTF-8 with no byte order mark, matching the meta charset; an existing
            // file is overwritten.
            File.WriteAllText(path, html.ToString(), new UTF8Encoding(false));
        }

        private static bool IsNumber(object value)
        {
            // Convert.GetTypeCode gives DBNull for DBNull and Empty for null, so neither counts as
            // a number; bool and char are not numbers either.
            switch (Convert.GetTypeCode(value))
            {
                case TypeCode.Byte: case TypeCode.SByte: case TypeCode.Int16: case TypeCode.UInt16:
                case TypeCode.Int32: case TypeCode.UInt32: case TypeCode.Int64: case TypeCode.UInt64:
                case TypeCode.Single: case TypeCode.Double: case TypeCode.Decimal:
                    return true;
            }
            return false;
        }
    }
}
