using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;
using LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer;

namespace LORVAVEX.MINETRA.WinForms.eBook
{
    /// <summary>
    /// Ejecucion de reportes con formato: carga el .rpt, le pasa las respuestas de sus preguntas y
    /// lo entrega como PDF.
    /// </summary>
    public class CLS_Report
    {
        public static ReportDocument LoadRPT(string p_Path, string p_ConnectionString)
        {
            var l_Report = new ReportDocument();
            l_Report.Load(p_Path);
            return l_Report;
        }

        /// <summary>
        /// Corre el reporte con los valores de sus preguntas, en su orden, y escribe su PDF en Temp;
        /// con destino 0 (pantalla) ademas lo abre. Regresa la ruta del PDF.
        /// </summary>
        public string PerformReport(int p_ReportId, ArrayList p_Values, int p_Destino)
        {
            var l_ReportBAL = new CLS_ReportBAL();
            var l_Questions = l_ReportBAL.GetQuestions(p_ReportId);
            string l_Rpt = l_ReportBAL.GetRPTFilePath(Path.Combine(Application.StartupPath, "RPT"), p_ReportId);
            if (l_Rpt == null)
                throw new Exception("El reporte no tiene formato de impresión.");
            string l_Folder = Path.Combine(Application.StartupPath, "Temp");
            Directory.CreateDirectory(l_Folder);
            string l_Pdf = Path.Combine(l_Folder, string.Format("{0}_{1:yyyyMMddHHmmssfff}.pdf", Path.GetFileNameWithoutExtension(l_Rpt), DateTime.Now));
            using (ReportDocument l_Report = LoadRPT(l_Rpt, null))
            {
                for (int i = 0; i < l_Questions.Count && i < p_Values.Count; i++)
                    l_Report.SetParameterValue(l_Questions[i].FilterName, p_Values[i]);
                l_Report.ExportToDisk(ExportFormatType.PortableDocFormat, l_Pdf);
            }
            if (p_Destino == 0)
            {
                try
                {
                    Process.Start(l_Pdf);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(string.Format("El reporte se guardó en {0}, pero no fue posible abrirlo: {1}", l_Pdf, ex.Message), "Reportes", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            return l_Pdf;
        }
    }
}
