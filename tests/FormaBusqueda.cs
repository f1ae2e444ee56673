using System;
using System.Data;
using System.Linq;
using AuditaNETCalmera.Forms;
using AuditaNETCoreCalmera.EntityObjects;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;

namespace AuditaNETCalmera.Tests
{
    /// <summary>
    /// La forma de busqueda avanzada (xANC740010) como la abre ANTR, manejada desde las pruebas:
    /// buscar, marcar renglones y oprimir sus botones, todo en el hilo de las formas.
    /// </summary>
    public sealed class FormaBusqueda : IDisposable
    {
        public xANC740010 Forma { get; private set; }

        public FormaBusqueda(SatelliteType p_Satelite)
        {
            Pantalla.Correr(() =>
            {
                Forma = new xANC740010 { CurrentSatellite = p_Satelite };
                Forma.Show();
            });
        }

        public GridView Vista => Pantalla.Campo<GridView>(Forma, "ImportGrid1View");
        private GridControl Grid => Pantalla.Campo<GridControl>(Forma, "ImportGrid2Control1");

        /// <summary>Lo que muestra el grid.</summary>
        public DataTable Resultado => Grid.DataSource as DataTable;

        /// <summary>Escribe los valores (uno por renglon, como los deja Enter en la caja de Mono) y busca; regresa lo que muestra el grid.</summary>
        public DataTable Buscar(string p_BuscarPor, params string[] p_Valores)
        {
            return Buscar(p_BuscarPor, p_Valores, () => Grid.DataSource != null);
        }

        /// <summary>Busca sin esperar resultados; regresa lo que quedo en el grid (null cuando no busco).</summary>
        public DataTable BuscarSinEsperar(string p_BuscarPor, params string[] p_Valores)
        {
            return Buscar(p_BuscarPor, p_Valores, () => Pantalla.Campo<bool>(Forma, "bEnableEvents"));
        }

        private DataTable Buscar(string p_BuscarPor, string[] p_Valores, Func<bool> p_Termino)
        {
            Pantalla.Correr(() =>
            {
                Pantalla.Campo<ComboBoxEdit>(Forma, "BusquedaPorcomboBoxEdit").SelectedItem = p_BuscarPor;
                Pantalla.Campo<System.Windows.Forms.TextBox>(Forma, "textBoxListaEFC").Text = string.Join("\n", p_Valores);
                Grid.DataSource = null;
                Pantalla.Campo<SimpleButton>(Forma, "SearchSimpleButton").PerformClick();
                Pantalla.Esperar(p_Termino);
            });
            return Resultado;
        }

        /// <summary>Marca los renglones con esos UUID.</summary>
        public void Marcar(params string[] p_Uuids)
        {
            Pantalla.Correr(() =>
            {
                for (int l_Renglon = 0; l_Renglon < Vista.DataRowCount; l_Renglon++)
                    if (p_Uuids.Contains(Vista.GetDataRow(l_Renglon)["UUID"].ToString()))
                        Vista.SelectRow(l_Renglon);
            });
        }

        /// <summary>Oprime el boton del ribbon y atiende la forma hasta que vuelve a aceptar eventos.</summary>
        public void Oprimir(string p_Boton)
        {
            Pantalla.Correr(() =>
            {
                Pantalla.Campo<BarButtonItem>(Forma, p_Boton).PerformClick();
                Pantalla.Esperar(() => Pantalla.Campo<bool>(Forma, "bEnableEvents"));
            });
        }

        public void Dispose()
        {
            Pantalla.Correr(() => Forma.Dispose());
        }
    }
}
