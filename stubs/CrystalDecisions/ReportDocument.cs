// Stand-in for CrystalDecisions.CrystalReports.Engine.ReportDocument of the Crystal Reports
// runtime (written for this project, not SAP's code). It does not read the .rpt layout: it
// remembers the report name, its parameters and its rows (SetDataSource), and exports a PDF that
// lists them. A report without a layout can be given its rows alone; it is named by their table.
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using CrystalDecisions.Shared;

namespace CrystalDecisions.CrystalReports.Engine
{
    public class ReportDocument : IDisposable
    {
        private string _reportName;
        // Parámetros en el orden en que se fijaron por primera vez.
        private readonly List<KeyValuePair<string, object>> _parameters = new List<KeyValuePair<string, object>>();
        private DataTable _rows;

        /// <summary>
        /// An empty path or one naming no file throws FileNotFoundException here, whereas Crystal
        /// Reports reports a bad report path with its own LoadSaveReportException.
        /// </summary>
        public void Load(string path)
        {
            if (string.IsNullOrEmpty(path) || !File.Exists(path))
                throw new FileNotFoundException("Report file not found: " + path, path);
            _reportName = Path.GetFileNameWithoutExtension(path);
            _parameters.Clear();
            _rows = null;
        }

        public void SetDataSource(DataTable dataTable)
        {
            _rows = dataTable;
            if (_reportName == null) _reportName = dataTable.TableName;
        }

        /// <summary>
        /// Any name is accepted and an unknown one is simply added, whereas Crystal Reports throws
        /// when the loaded report defines no parameter of that name.
        /// </summary>
        public void SetParameterValue(string name, object value)
        {
            RequireLoaded();
            int i = _parameters.FindIndex(p => string.Equals(p.Key, name, StringComparison.OrdinalIgnoreCase));
            if (i >= 0)
                _parameters[i] = new KeyValuePair<string, object>(_parameters[i].Key, value);
            else
                _parameters.Add(new KeyValuePair<string, object>(name, value));
        }

        public void ExportToDisk(ExportFormatType format, string fileName)
        {
            RequireLoaded();
            if (format != ExportFormatType.PortableDocFormat)
                throw new NotSupportedException("Only PortableDocFormat is supported.");

            var lines = new List<string> { "Report: " + _reportName };
            foreach (var p in _parameters)
                lines.Add(p.Key + " = " + Convert.ToString(p.Value, CultureInfo.InvariantCulture));
            if (_rows != null)
            {
                lines.Add("");
                lines.Add(string.Join(" | ", _rows.Columns.Cast<DataColumn>().Select(c => c.ColumnName)));
                foreach (DataRow row in _rows.Rows)
                    lines.Add(string.Join(" | ", row.ItemArray.Select(v => Convert.ToString(v, CultureInfo.InvariantCulture))));
            }
            File.WriteAllBytes(fileName, BuildPdf(lines));
        }

        public void Close()
        {
            _reportName = null;
            _parameters.Clear();
            _rows = null;
        }

        public void Dispose()
        {
            Close();
        }

        private void RequireLoaded()
        {
            if (_reportName == null)
                throw new InvalidOperationException("No report is loaded.");
        }

        // PDF 1.4 (A4, 55 renglones por página), texto en Helvetica, con tabla xref de offsets exactos.
        private static byte[] BuildPdf(List<string> lines)
        {
            const int perPage = 55;
            int pages = Math.Max(1, (lines.Count + perPage - 1) / perPage);
            var objects = new List<string> { "<< /Type /Catalog /Pages 2 0 R >>", null, "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica /Encoding /WinAnsiEncoding >>" };
            var kids = new List<string>();
            for (int page = 0; page < pages; page++)
            {
                var content = new StringBuilder();
                content.Append("BT\n/F1 12 Tf\n14 TL\n50 800 Td\n");
                foreach (string line in lines.Skip(page * perPage).Take(perPage))
                    content.Append('(').Append(PdfString(line)).Append(") Tj T*\n");
                content.Append("ET\n");
                string stream = content.ToString();
                kids.Add((objects.Count + 1) + " 0 R");
                objects.Add("<< /Type /Page /Parent 2 0 R /MediaBox [0 0 595 842] /Resources << /Font << /F1 3 0 R >> >> /Contents " + (objects.Count + 2) + " 0 R >>");
                objects.Add("<< /Length " + stream.Length + " >>\nstream\n" + stream + "endstream");
            }
            objects[1] = "<< /Type /Pages /Kids [" + string.Join(" ", kids) + "] /Count " + pages + " >>";

            var pdf = new StringBuilder("%PDF-1.4\n");
            var offsets = new int[objects.Count];
            for (int i = 0; i < objects.Count; i++)
            {
                offsets[i] = pdf.Length; // todo es ASCII: caracteres = bytes
                pdf.Append(i + 1).Append(" 0 obj\n").Append(objects[i]).Append("\nendobj\n");
            }
            int xref = pdf.Length;
            pdf.Append("xref\n0 ").Append(objects.Count + 1).Append('\n');
            pdf.Append("0000000000 65535 f \n");
            foreach (int off in offsets)
                pdf.Append(off.ToString("D10", CultureInfo.InvariantCulture)).Append(" 00000 n \n");
            pdf.Append("trailer\n<< /Size ").Append(objects.Count + 1).Append(" /Root 1 0 R >>\n");
            pdf.Append("startxref\n").Append(xref).Append("\n%%EOF\n");
            return Encoding.ASCII.GetBytes(pdf.ToString());
        }

        // Escapes a PDF literal string; Latin-1 letters become octal codes (WinAnsi), others '?'.
        private static string PdfString(string s)
        {
            var sb = new StringBuilder();
            foreach (char c in s ?? "")
            {
                if (c == '(' || c == ')' || c == '\\') sb.Append('\\').Append(c);
                else if (c >= 32 && c < 127) sb.Append(c);
                else if (c >= 160 && c <= 255) sb.Append('\\').Append(Convert.ToString(c, 8).PadLeft(3, '0'));
                else sb.Append('?');
            }
            return sb.ToString();
        }
    }
}
