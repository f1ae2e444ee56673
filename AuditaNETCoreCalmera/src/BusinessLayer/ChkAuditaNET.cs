/*
 * Registers the AuditaNET assembly with the book-structure framework by overriding
 * CLS_AssemblyStructure members that supply its name, description, icon, URL and default book
 * structures. ExecuteAssemblyBookStructure opens connections and transactions and hands them to
 * SqlHelper. It then shows a wait form, runs the base structure check, alters the calendar log and
 * verifies the default report, and commits at the end. On an exception it rolls back when
 * SqlHelper holds connections and rethrows with the method name prefixed, and the wait form is
 * closed either way.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer;
using DevExpress.XtraSplashScreen;
using LORVAVEX.MINETRA.CoreFoundation;
using AuditaNETCoreCalmera.Properties;
using LORVAVEX.PROCNASA.Clases;
using LORVAVEX.PROCNASA.DataAccess;

namespace BusinessLayer
{
    public class ChkAuditaNET : CLS_AssemblyStructure
    {
        #region *** Declaraciones ***
        private const string m_AssemblyDescription = "";
        private const string m_DefaultGuardataExe = "AuditaNET.exe";
        private const string m_DefaultIntegradorCode = "eIntegradorTrabajadores";
        /// <summary>
        /// Passed as the assembly name to both GetBookStructure calls in GetDefaultBookStruct.
        /// </summary>
        public const string m_AssemblyName = "AuditaNET";
        #endregion

        #region *** Constructores ***
        public ChkAuditaNET() : base() { }
        #endregion

        #region *** Implementacion CLS_AssemblyStructure ***
        public override string GetAssemblyName()
        {
            return Resources.ProgramName;
        }

        public override string GetAssemblyDescription()
        {
            return Resources.ProgramDescription;
        }

        public override System.Drawing.Image GetAssemblyIcon()
        {
            return Resources.auditanetICON;
        }

        public override string GetAssemblyUrl()
        {
            return "www.payroll-portal.example";
        }

        /// <summary>
        /// Returns two structures in Add order: the company scheduling structure first, then the
        /// calendar log structure.
        /// </summary>
        public override List<CLS_BookStructure> GetDefaultBookStruct()
        {
            var l_ListResult = new List<CLS_BookStructure>();
            var l_ObjCalendarizacionEmpresa = new CLS_CalendarizacionEmpresaBAL();
            l_ListResult.Add(l_ObjCalendarizacionEmpresa.GetBookStructure(m_AssemblyName));

            var l_ObjBitacoraCalendario = new CLS_BitacoraCalendarioBAL();
            l_ListResult.Add(l_ObjBitacoraCalendario.GetBookStructure(m_AssemblyName));

            return l_ListResult;
        }

        public override int ExecuteAssemblyBookStructure()
        {
            var l_ObjCHKConnections = new CLS_CHKConnections();
            var l_Result = 0;
            Form l_SplashParent = null;
            try
            {
                l_ObjCHKConnections.StartConnectionsAndTransactions();
                // l_IsNull is true only when every public property of the connection object reads
                // null. In that case no step below runs, nothing is committed, and 0 is returned.
                var l_IsNull = l_ObjCHKConnections.GetType().GetProperties().All(p => p.GetValue(l_ObjCHKConnections) == null);
                if (!l_IsNull)
                {
                    // Set before any step below runs. The catch block tests this same property to
                    // decide whether to roll back.
                    SqlHelper.CHKConnections = l_ObjCHKConnections;

                    //Mosstrar Form
                    SplashScreenManager.ShowForm(l_SplashParent = new Form(), typeof(AuditaNETCalmera.WaitForm1), true, true, false);
                    // The wait form is parented to a new empty Form kept in l_SplashParent, so
                    // finally can both close the wait form and dispose that parent.
                    SplashScreenManager.Default.SetWaitFormDescription("Verificando estructuras...");

                    // The base result is what the method returns after the commit.
                    l_Result = base.ExecuteAssemblyBookStructure();

                    //Verificar si la bitacora se ha alterado, para insertarle los datos necesarios
                    var l_ObjBitacoraCalendario = new CLS_BitacoraCalendarioBAL();
                    l_ObjBitacoraCalendario.AltergBitacora();

                    //verificar si los reportes son los "DEFAULT"
                    verifyDefaultReport();

                    // The commit happens only after the base check, the log alteration and the
                    // report check all return. A throw from any of them goes to catch and rolls
                    // back instead.
                    l_ObjCHKConnections.CloseWithCommit();
                }
                return l_Result;
            }
            catch (Exception ex)
            {
                if (SqlHelper.CHKConnections != null)
                {
                    l_ObjCHKConnections.CloseWithRollBack();
                }
                // Only the message is kept, prefixed, e.g. "ExecuteAssemblyBookStructure:
                // timeout"; the caught exception is not attached as the inner exception.
                throw new Exception(string.Format("ExecuteAssemblyBookStructure: {0}", ex.Message));
            }
            finally
            {
                //Cerrar Form, al terminar o al fallar
                if (l_SplashParent != null)
                {
                    // l_SplashParent is assigned while ShowForm's argument is evaluated, so it can
                    // be non-null even if ShowForm failed. The ?. skips closing when no default
                    // manager exists.
                    SplashScreenManager.Default?.CloseWaitForm();
                    l_SplashParent.Dispose();
                }
            }
        }
        #endregion

        #region *** Metodos Custom ***
        private void verifyDefaultReport()
        {
            var l_ObjGMaestraCalmeraBAL = new LORVAVEX.MINETRA.Satelites.GuardataCalmera.Core.BusinessLayer.CLS_gMaestraCalmeraBAL();
            var l_ObjSatFieldNames = new LORVAVEX.MINETRA.Satelites.AuditaNET.Core.EntityObjects.CLS_gMaestraSATFieldNames();
            var l_ObjgComprobanteFieldNames = new EntityObjects.CLS_gComprobanteSATFieldNames();
            var l_ObjReciboFieldNames = new EntityObjects.CLS_RecbioSATFieldNames();
            // Sends the AuditaNET satellite type as an int, plus three field-name objects, to
            // GetOrCreateGetGenericGetNominaExcel.
            l_ObjGMaestraCalmeraBAL.GetOrCreateGetGenericGetNominaExcel((int)AuditaNETCoreCalmera.EntityObjects.SatelliteType.AuditaNET, l_ObjSatFieldNames, l_ObjgComprobanteFieldNames, l_ObjReciboFieldNames);

        }
        #endregion

    }



}
