/*
 * Binds the Guardata business classes to the SAT copies of their books. The six book subclasses
 * only override BookName, so the logic they inherit reads and writes the SAT tables. Alongside
 * them are a static log helper for gBitacoraSAT, a mapping of the general configuration into
 * CLS_GeneralConfig_Info, and two checks against the Espirit database.
 */
using System;
using LORVAVEX.MINETRA.Satelites.AuditaNET.Core.EntityObjects;
using LORVAVEX.MINETRA.Satelites.Guardata.Core.BusinessLayer;
using LORVAVEX.PROCNASA.DataAccess;

namespace LORVAVEX.MINETRA.Satelites.AuditaNET.Core.BusinessLayer
{
    /// <summary>La maestra de los documentos descargados del SAT (libro gMaestraSAT).</summary>
    public class CLS_gMaestraSAT_BAL : CLS_gMaestraBAL
    {
        protected override string BookName => "gMaestraSAT";
    }

    public class CLS_AgrupacionesSAT_BAL : CLS_AgrupacionesBAL
    {
        protected override string BookName => "gAgrupacionesSAT";
    }

    public class CLS_GruposNombresSAT_BAL : CLS_GruposNombresBAL
    {
        protected override string BookName => "gGruposNombresSAT";
    }

    public class CLS_GruposComprobantesSAT_BAL : CLS_GruposComprobantesBAL
    {
        protected override string BookName => "gGruposComprobantesSAT";
    }

    public class CLS_gComproanteSAT_BAL : CLS_gComprobanteBAL
    {
        /// <summary>
        /// The comprobante class points at the header book gComprobanteSATENC, the table the
        /// payroll Excel query joins for any non-zero satellite.
        /// </summary>
        protected override string BookName => "gComprobanteSATENC";
    }

    public class CLS_ReciboSAT_BAL : CLS_ReciboBAL
    {
        protected override string BookName => "gRecibosSAT";
    }

    /// <summary>Bitacora de los procesos sobre los documentos del SAT (libro gBitacoraSAT).</summary>
    public class CLS_Bitacora_BAL : CLS_BitacoraBAL
    {
        public static void pushBitacoraSAT(string p_Proceso, string p_Archivo, string p_Ruta, int p_Registros, string p_Resultado, string p_Tipo, string p_Observaciones)
        {
            // Only the book name is fixed here; the other arguments go to the inherited Push
            // unchanged.
            Push("gBitacoraSAT", p_Proceso, p_Archivo, p_Ruta, p_Registros, p_Resultado, p_Tipo, p_Observaciones);
        }
    }

    /// <summary>Configuracion general de AuditaNET (libro gGeneralConfigSAT, un renglon).</summary>
    public class CLS_GeneralConfig_BAL : CLS_GeneralConfigBAL
    {
        protected override string BookName => "gGeneralConfigSAT";

        public CLS_GeneralConfig_Info GetGeneralConfigInfo()
        {
            var l_Config = GetGeneralConfig();
            // The stored ExportNameFormat is exposed as FormatOutputName; the other seven values
            // copy across under the same names.
            return new CLS_GeneralConfig_Info
            {
                IDProyEspirit = l_Config.IDProyEspirit,
                FormatOutputName = l_Config.ExportNameFormat,
                ImportarEspirit = l_Config.ImportarEspirit,
                MostrarImpuestos = l_Config.MostrarImpuestos,
                MostrarImpuestosDet = l_Config.MostrarImpuestosDet,
                MostrarImpuestosSum = l_Config.MostrarImpuestosSum,
                TipoMigracion = l_Config.TipoMigracion,
                TipoFecha = l_Config.TipoFecha
            };
        }
    }

    /// <summary>Conexion con la base de Espirit, a donde se exportan los documentos.</summary>
    public class CLS_ExportarEspirit_BAL
    {
        public bool VerificaConexionEspirit(string p_ConnectionString)
        {
            return SqlHelper.VerifyDatabaseConnection(p_ConnectionString);
        }

        /// <summary>Verdadero cuando la base de Espirit aun no tiene tablas.</summary>
        public bool CompruebaBaseVaciaEspirit(string p_ConnectionString)
        {
            // In SQL Server, sysobjects rows with xtype 'U' are user tables, so a count of zero
            // means the database has none yet.
            return Convert.ToInt32(SqlHelper.ExecuteScalar("SELECT COUNT(*) FROM sysobjects WHERE xtype = 'U'", p_ConnectionString)) == 0;
        }
    }
}
