/*
 * Groups three services: reading the general-configuration row, appending entries to the process
 * log and loading the session user's permissions for a satellite. Configuration goes through the
 * shared catalog Query helper, while the log and the permissions run SQL directly on the system
 * connection string. Both the log and the permissions key on the session user's initials at the
 * time of the call.
 */
using System;
using System.Collections;
using System.Data;
using System.Linq;
using LORVAVEX.MINETRA.CoreFoundation.eBOOK.DataLayer;
using LORVAVEX.MINETRA.Satelites.Guardata.Core.EntityObjects;
using LORVAVEX.PROCNASA.DataAccess;
using LORVAVEX.PROCNASA.GLOBAL;

namespace LORVAVEX.MINETRA.Satelites.Guardata.Core.BusinessLayer
{
    /// <summary>Configuracion general de Guardata (libro gGeneralConfig, un renglon).</summary>
    public class CLS_GeneralConfigBAL : CLS_CatalogoBAL
    {
        protected override string BookName => "gGeneralConfig";

        public CLS_GeneralConfigInfo GetGeneralConfig()
        {
            // Rows are sorted by ID, so the lowest ID wins if several exist; with no rows, the
            // result has null strings, false flags and TipoMigracion 0.
            var l_Table = Query("SELECT * FROM [{0}] ORDER BY ID");
            var l_Info = new CLS_GeneralConfigInfo();
            if (l_Table.Rows.Count == 0) return l_Info;
            DataRow l_Row = l_Table.Rows[0];
            l_Info.IDProyEspirit = l_Row["IDProyEspirit"].ToString();
            l_Info.ExportNameFormat = l_Row["ExportNameFormat"].ToString();
            l_Info.ImportarEspirit = Convert.ToBoolean(l_Row["ImportarEspirit"]);
            l_Info.MostrarImpuestos = Convert.ToBoolean(l_Row["MostrarImpuestos"]);
            l_Info.MostrarImpuestosDet = Convert.ToBoolean(l_Row["MostrarImpuestosDet"]);
            l_Info.MostrarImpuestosSum = Convert.ToBoolean(l_Row["MostrarImpuestosSum"]);
            l_Info.TipoMigracion = Convert.ToInt32(l_Row["TipoMigracion"]);
            l_Info.TipoFecha = l_Row["TipoFecha"].ToString();
            return l_Info;
        }
    }

    /// <summary>
    /// Bitacora de los procesos sobre los documentos (libro gBitacora): quien, cuando, que proceso,
    /// sobre que archivo y con que resultado.
    /// </summary>
    public class CLS_BitacoraBAL
    {
        public static void PushBitacora(string p_Proceso, string p_Archivo, string p_Ruta, int p_Registros, string p_Resultado, string p_Tipo, string p_Observaciones)
        {
            // Always targets gBitacora; Push takes the book as an argument, so a subclass can log
            // to another book.
            Push("gBitacora", p_Proceso, p_Archivo, p_Ruta, p_Registros, p_Resultado, p_Tipo, p_Observaciones);
        }

        protected static void Push(string p_BookName, string p_Proceso, string p_Archivo, string p_Ruta, int p_Registros, string p_Resultado, string p_Tipo, string p_Observaciones)
        {
            // No connection string is passed to CLS_MAESTRA here, and the insert always runs on
            // the system connection.
            string l_Table = new CLS_MAESTRA().GetHeaderTableName(p_BookName);
            // The date comes from the local clock and the user from the session, so callers pass
            // only what the process did.
            SqlHelper.ExecuteNonQuery(string.Format("INSERT INTO [{0}] (Fecha, Usuario, Proceso, Archivo, Ruta, Registros, Resultado, Tipo, Observaciones) VALUES (@Fecha, @Usuario, @Proceso, @Archivo, @Ruta, @Registros, @Resultado, @Tipo, @Observaciones)", l_Table),
                CONFIG.SystemConnectionString, new Hashtable
                {
                    { "@Fecha", DateTime.Now }, { "@Usuario", gUsuario.Iniciales }, { "@Proceso", p_Proceso }, { "@Archivo", p_Archivo }, { "@Ruta", p_Ruta },
                    { "@Registros", p_Registros }, { "@Resultado", p_Resultado }, { "@Tipo", p_Tipo }, { "@Observaciones", p_Observaciones }
                });
        }
    }

    /// <summary>
    /// Permisos del usuario de la sesion (dbPERMISOS): un renglon por satelite e indice de permiso.
    /// </summary>
    public class CLS_PermissionBAL
    {
        public CLS_PERMISOS GetUserPermissionsOverGuardata() => GetUserPermissions("Guardata");

        public CLS_PERMISOS GetUserPermissionsOverAuditaNet() => GetUserPermissions("AuditaNET");

        /// <summary>Los permisos del usuario sobre el satelite; null cuando no tiene ninguno.</summary>
        private CLS_PERMISOS GetUserPermissions(string p_Satelite)
        {
            var l_Table = SqlHelper.ExecuteDatatable("SELECT INDICE, PERMITIDO FROM dbPERMISOS WHERE USUARIO = @Usuario AND SATELITE = @Satelite", CONFIG.SystemConnectionString,
                new Hashtable { { "@Usuario", gUsuario.Iniciales }, { "@Satelite", p_Satelite } });
            // With no rows the result is null rather than an all-false object, so callers must
            // test for null before indexing.
            if (l_Table.Rows.Count == 0) return null;
            // The array is sized by the largest index: rows for 0, 2 and 5 give six slots, with 1,
            // 3 and 4 left false; the indexer also answers false past the end.
            var l_Permisos = new bool[l_Table.Rows.Cast<DataRow>().Max(r => Convert.ToInt32(r["INDICE"])) + 1];
            // A repeated index keeps the value of the last row read.
            foreach (DataRow l_Row in l_Table.Rows)
                l_Permisos[Convert.ToInt32(l_Row["INDICE"])] = Convert.ToBoolean(l_Row["PERMITIDO"]);
            return new CLS_PERMISOS(l_Permisos);
        }
    }
}
