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
    /// Cada prueba trabaja en una base nueva del sustituto de SQL Server (puerto 14330, o el de
    /// AUDITANET_SQL_PORT), creada con
    /// database/Esquema.sql, y deja su cadena de conexion en CONFIG como lo hace el programa.
    /// </summary>
    public abstract class BaseDatos
    {
        protected readonly string Conexion;

        protected BaseDatos()
        {
            string l_Puerto = Environment.GetEnvironmentVariable("AUDITANET_SQL_PORT") ?? "14330";
            Conexion = string.Format("server=127.0.0.1,{0};uid=sa;pwd=x;database=Prueba{1:N}", l_Puerto, Guid.NewGuid());
            CONFIG.SystemConnectionString = Conexion;
            SqlHelper.CHKConnections = null;
            Pantalla.Limpiar();
            // Como el programa, que se inicia desde su carpeta: la busqueda guarda sus diseños en el
            // Temp de esa carpeta y los restaura del Temp de la carpeta actual.
            Environment.CurrentDirectory = System.Windows.Forms.Application.StartupPath;
            string l_Esquema = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Esquema.sql"));
            foreach (string l_Lote in Regex.Split(l_Esquema, @"^\s*GO\s*$", RegexOptions.Multiline))
                SqlHelper.ExecuteNonQuery(l_Lote, Conexion);
        }

        /// <summary>Carga tests/Datos/Muestra.sql; sus permisos quedan para el usuario de la sesion.</summary>
        protected void CargarMuestra()
        {
            SqlHelper.ExecuteNonQuery(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Datos", "Muestra.sql")), Conexion);
            Ejecutar("UPDATE dbPERMISOS SET USUARIO = @Usuario", "@Usuario", gUsuario.Iniciales);
        }

        /// <summary>Corre la verificacion de estructuras (muestra su forma de espera) en el hilo de las formas.</summary>
        protected static int Verificar(BusinessLayer.ChkAuditaNET p_Chk = null)
        {
            int l_Libros = 0;
            Pantalla.Correr(() => l_Libros = (p_Chk ?? new BusinessLayer.ChkAuditaNET()).ExecuteAssemblyBookStructure());
            return l_Libros;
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
