/*
 * Tests the ChkAuditaNET structure verification and the identity values of the assembly. A run is
 * expected to register two books in DBCONF_BLOQ, create their tables with fixed column lists, and
 * store the AuditaNET_NomiExcel report, leaving no connection or wait form open. A second run is
 * expected to change nothing, and a column dropped between runs is expected to be added back in
 * its place. A failure must roll back the whole transaction. Columnas reads a book's header table
 * from the catalog and lists its columns in table order, which lets the tests compare structures
 * across runs.
 */
using System;
using System.Data;
using System.Linq;
using BusinessLayer;
using LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer;
using LORVAVEX.PROCNASA.DataAccess;
using Xunit;

namespace AuditaNETCalmera.Tests
{
    /// <summary>La verificacion de estructuras (ChkAuditaNET) y la identidad del ensamblado.</summary>
    public class VerificacionEstructurasTests : BaseDatos
    {
        private string Columnas(string p_Libro)
        {
            // TAB_ENC holds the name of the book's header table, and the book name is passed as a
            // parameter.
            string l_Tabla = (string)Escalar("SELECT TAB_ENC FROM DBCONF_BLOQ WHERE NOM_BLOQ = @Libro", "@Libro", p_Libro);
            // WHERE 1=0 returns the schema without rows, so for the calendar book the result is
            // "NUM_DOC,Frecuencia,...,FechaFinal".
            return string.Join(",", Tabla("SELECT * FROM [" + l_Tabla + "] WHERE 1=0").Columns.Cast<DataColumn>().Select(c => c.ColumnName));
        }

        /// <summary>Las formas de espera de la verificacion que siguen abiertas.</summary>
        private static int FormasDeEspera()
        {
            int l_Abiertas = 0;
            // The count is taken inside Pantalla.Correr, and the lambda writes it to the captured
            // local that is returned.
            Pantalla.Correr(() => l_Abiertas = System.Windows.Forms.Application.OpenForms.OfType<AuditaNETCalmera.WaitForm1>().Count());
            return l_Abiertas;
        }

        [Fact]
        public void Verificacion_RegistraLosLibrosCreaSusTablasYElReporteDeNomina()
        {
            int l_Libros = Verificar();

            Assert.Equal(2, l_Libros);
            // Ordering by CVE_BLOQ checks that the calendar book is registered before the log
            // book.
            var l_Catalogo = Tabla("SELECT NOM_BLOQ, TAB_ENC, TAB_DET FROM DBCONF_BLOQ WHERE ENSAMBLADO = 'AuditaNET' AND NOM_BLOQ IN ('CalendarizacionEmpCalmera', 'BitacoraCalendarioCalmera') ORDER BY CVE_BLOQ");
            Assert.Equal(new[] { "CalendarizacionEmpCalmera", "BitacoraCalendarioCalmera" }, l_Catalogo.Rows.Cast<DataRow>().Select(r => (string)r["NOM_BLOQ"]));
            Assert.Equal("NUM_DOC,Frecuencia,Periodo,FrecuenciaPeriodo,NumMes,Mes,Anio,Fecha,Fechainicio,FechaFinal", Columnas("CalendarizacionEmpCalmera"));
            Assert.Equal("NUM_DOC,Fecha,Usuario,Accion,IdPeriodo,Anio,Descripcion", Columnas("BitacoraCalendarioCalmera"));
            var l_Reporte = new CLS_ReportBAL().GetReport("AuditaNET_NomiExcel");
            Assert.Contains("[dbgMaestraSAT] M", l_Reporte.SQLStatement);
            Assert.Contains("[dbgRecibosSAT] R", l_Reporte.SQLStatement);
            Assert.Contains("BETWEEN @FECHA_I AND @FECHA_F", l_Reporte.SQLStatement);
            // A null CHKConnections and zero wait forms show that the run left no connection or
            // form open.
            Assert.Null(SqlHelper.CHKConnections);
            Assert.Equal(0, FormasDeEspera());
        }

        [Fact]
        public void Verificacion_SegundaCorridaNoCambiaNadaYCompletaLosCamposQueFaltan()
        {
            Verificar();
            string l_Antes = Columnas("CalendarizacionEmpCalmera");

            // A new instance is used so that its ProgressTable holds only the rows of the second
            // run.
            var l_Segunda = new ChkAuditaNET();
            Verificar(l_Segunda);
            Assert.Equal(l_Antes, Columnas("CalendarizacionEmpCalmera"));
            Assert.Equal(2, Convert.ToInt32(Escalar("SELECT COUNT(*) FROM DBCONF_BLOQ WHERE NOM_BLOQ IN ('CalendarizacionEmpCalmera', 'BitacoraCalendarioCalmera')")));
            Assert.Equal(1, Convert.ToInt32(Escalar("SELECT COUNT(*) FROM dbCONF_REPORTES WHERE NOMBRE = 'AuditaNET_NomiExcel'")));
            Assert.All(l_Segunda.ProgressTable.Rows.Cast<DataRow>(), r => Assert.Equal("Verificada", r["Estado"]));

            // FechaFinal is the last column, so adding it back at the end gives the same column
            // list as before.
            Ejecutar("ALTER TABLE dbCalendarizacionEmpCalmera DROP COLUMN FechaFinal");
            var l_Tercera = new ChkAuditaNET();
            Verificar(l_Tercera);
            Assert.Equal(l_Antes, Columnas("CalendarizacionEmpCalmera"));
            Assert.Contains(l_Tercera.ProgressTable.Rows.Cast<DataRow>(), r => (string)r["Estado"] == "Agregado" && ((string)r["Descripcion"]).EndsWith(".FechaFinal"));
        }

        [Fact]
        public void Verificacion_UnaFallaDeshaceTodoLoDeLaTransaccion()
        {
            Ejecutar("DROP TABLE dbCONF_REPORTES");

            // The verification's own exception is wrapped, and the inner message starts with the
            // name of the failing step.
            var l_Error = Assert.Throws<Exception>(() => Verificar()).InnerException;

            Assert.StartsWith("ExecuteAssemblyBookStructure:", l_Error.Message);
            // Neither the catalog row nor the book tables remain, which shows that work done
            // before the failure was rolled back.
            Assert.Equal(0, Convert.ToInt32(Escalar("SELECT COUNT(*) FROM DBCONF_BLOQ WHERE NOM_BLOQ = 'CalendarizacionEmpCalmera'")));
            Assert.Equal(0, Convert.ToInt32(Escalar("SELECT COUNT(*) FROM sysobjects WHERE name IN ('dbCalendarizacionEmpCalmera', 'dbBitacoraCalendarioCalmera')")));
            Assert.Null(SqlHelper.CHKConnections);
            Assert.Equal(0, FormasDeEspera());
        }

        [Fact]
        public void Identidad_NombreDescripcionIconoUrlYLibrosCalendarioPrimeroBitacoraDespues()
        {
            // Identity values are read from a new instance without running any verification.
            var l_Chk = new ChkAuditaNET();

            Assert.Equal("AuditaNET", l_Chk.GetAssemblyName());
            Assert.False(string.IsNullOrWhiteSpace(l_Chk.GetAssemblyDescription()));
            Assert.NotNull(l_Chk.GetAssemblyIcon());
            Assert.Equal("www.payroll-portal.example", l_Chk.GetAssemblyUrl());
            var l_Libros = l_Chk.GetDefaultBookStruct();
            Assert.Equal(new[] { "CalendarizacionEmpCalmera", "BitacoraCalendarioCalmera" }, l_Libros.Select(l => l.BookName));
            // Each default book carries the static assembly name, which the test expects to be
            // "AuditaNET".
            Assert.All(l_Libros, l => Assert.Equal(ChkAuditaNET.m_AssemblyName, l.AssemblyName));
        }
    }
}
