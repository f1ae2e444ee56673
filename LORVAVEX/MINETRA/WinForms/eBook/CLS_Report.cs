using System;
using System.Collections;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;
using LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer;
using LORVAVEX.PROCNASA.DataAccess;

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
        /// Corre el SQL del reporte con los valores de sus preguntas, en su orden, como parametros, y
        /// escribe su PDF en Temp con su formato (.rpt), o con sus renglones solos cuando no tiene
        /// formato; con destino 0 (pantalla) ademas lo abre. Regresa la ruta del PDF.
        /// </summary>
        public string PerformReport(int p_ReportId, ArrayList p_Values, int p_Destino)
        {
            var l_ReportBAL = new CLS_ReportBAL();
            var l_Questions = l_ReportBAL.GetQuestions(p_ReportId);
            var l_Parameters = new Hashtable();
            for (int i = 0; i < l_Questions.Count && i < p_Values.Count; i++)
                l_Parameters[l_Questions[i].FilterName] = p_Values[i];
            DataRow l_Info = SqlHelper.ExecuteDatatable("SELECT NOMBRE, SQLSTATEMENT FROM dbCONF_REPORTES WHERE ID = @Id", l_ReportBAL.ConnectionString, new Hashtable { { "@Id", p_ReportId } }).Rows[0];
            DataTable l_Rows = SqlHelper.ExecuteDatatable(l_Info["SQLSTATEMENT"].ToString(), l_ReportBAL.ConnectionString, l_Parameters);
            l_Rows.TableName = l_Info["NOMBRE"].ToString();
            string l_Rpt = l_ReportBAL.GetRPTFilePath(Path.Combine(Application.StartupPath, "RPT"), p_ReportId);
            string l_Folder = Path.Combine(Application.StartupPath, "Temp");
            Directory.CreateDirectory(l_Folder);
            string l_Pdf = Path.Combine(l_Folder, string.Format("{0}_{1:yyyyMMddHHmmssfff}.pdf", l_Rpt == null ? l_Rows.TableName : Path.GetFileNameWithoutExtension(l_Rpt), DateTime.Now));
            using (ReportDocument l_Report = l_Rpt == null ? new ReportDocument() : LoadRPT(l_Rpt, null))
            {
                l_Report.SetDataSource(l_Rows);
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
