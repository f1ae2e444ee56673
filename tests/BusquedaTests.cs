using System;
using System.Data;
using System.Linq;
using AuditaNETCalmera.Forms;
using AuditaNETCoreCalmera.EntityObjects;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using Xunit;

namespace AuditaNETCalmera.Tests
{
    /// <summary>La busqueda avanzada (ANTR) por la forma xANC740010, como la arma el programa.</summary>
    public class BusquedaTests : BaseDatos
    {
        public BusquedaTests()
        {
            CargarMuestra();
        }

        /// <summary>Abre la forma en el satelite, escribe los valores y busca; regresa lo que muestra el grid.</summary>
        private static DataTable Buscar(xANC740010 p_Forma, string p_BuscarPor, params string[] p_Valores)
        {
            DataTable l_Resultado = null;
            Pantalla.Correr(() =>
            {
                if (!p_Forma.Visible) p_Forma.Show();
                Pantalla.Campo<ComboBoxEdit>(p_Forma, "BusquedaPorcomboBoxEdit").SelectedItem = p_BuscarPor;
                Pantalla.Campo<System.Windows.Forms.TextBox>(p_Forma, "textBoxListaEFC").Text = string.Join("\r\n", p_Valores);
                var l_Grid = Pantalla.Campo<GridControl>(p_Forma, "ImportGrid2Control1");
                l_Grid.DataSource = null;
                Pantalla.Campo<SimpleButton>(p_Forma, "SearchSimpleButton").PerformClick();
                Pantalla.Esperar(() => l_Grid.DataSource != null);
                l_Resultado = (DataTable)l_Grid.DataSource;
            });
            return l_Resultado;
        }

        [Fact]
        public void BusquedaAuditaNET_PorUUID_MuestraLosEncontradosConvertidosYLosQueNoSeEncontraron()
        {
            xANC740010 l_Forma = null;
            Pantalla.Correr(() => l_Forma = new xANC740010 { CurrentSatellite = SatelliteType.Principal });
            try
            {
                var l_Filas = Buscar(l_Forma, "UUID", "AAAAAAAA-0000-4000-8000-000000000001", "NO-EXISTE").Rows.Cast<DataRow>().ToList();

                Assert.Equal(2, l_Filas.Count);
                Assert.Equal("AAAAAAAA-0000-4000-8000-000000000001", l_Filas[0]["UUID"]);
                Assert.Equal(116 * 17.5, Convert.ToDouble(l_Filas[0]["TOTAL"]), 6);
                Assert.Equal("NO-EXISTE", l_Filas[1]["UUID"]);
                Assert.Equal("No se encontro el UUID", l_Filas[1]["RAZONSOCIALEMISOR"]);
            }
            finally
            {
                Pantalla.Correr(() => l_Forma.Dispose());
            }
        }
    }
}
