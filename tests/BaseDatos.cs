using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Text.RegularExpressions;
using LORVAVEX.PROCNASA.DataAccess;
using LORVAVEX.PROCNASA.GLOBAL;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace AuditaNETCalmera.Tests
{
    /// <summary>
    /// Cada prueba trabaja en una base nueva del sustituto de SQL Server (puerto 14330), creada con
    /// database/Esquema.sql, y deja su cadena de conexion en CONFIG como lo hace el programa.
    /// </summary>
    public abstract class BaseDatos
    {
        protected readonly string Conexion;

        protected BaseDatos()
        {
            Conexion = string.Format("server=127.0.0.1,14330;uid=sa;pwd=x;database=Prueba{0:N}", Guid.NewGuid());
            CONFIG.SystemConnectionString = Conexion;
            SqlHelper.CHKConnections = null;
            string l_Esquema = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Esquema.sql"));
            foreach (string l_Lote in Regex.Split(l_Esquema, @"^\s*GO\s*$", RegexOptions.Multiline))
                SqlHelper.ExecuteNonQuery(l_Lote, Conexion);
        }

        protected object Escalar(string p_Sql, params object[] p_Parametros)
        {
            return SqlHelper.ExecuteScalar(p_Sql, Conexion, Parametros(p_Parametros));
        }

        protected DataTable Tabla(string p_Sql, params object[] p_Parametros)
        {
            return SqlHelper.ExecuteDatatable(p_Sql, Conexion, Parametros(p_Parametros));
        }

        protected void Ejecutar(string p_Sql, params object[] p_Parametros)
        {
            SqlHelper.ExecuteNonQuery(p_Sql, Conexion, Parametros(p_Parametros));
        }

        /// <summary>Pares nombre, valor: "@Nombre", "valor", ...</summary>
        private static Hashtable Parametros(object[] p_Parametros)
        {
            var l_Tabla = new Hashtable();
            for (int i = 0; i + 1 < p_Parametros.Length; i += 2)
                l_Tabla.Add(p_Parametros[i], p_Parametros[i + 1]);
            return l_Tabla;
        }
    }
}
