using System;
using System.Data;
using System.Linq;
using AuditaNETCoreCalmera.EntityObjects;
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

        [Fact]
        public void BusquedaAuditaNET_PorUUID_MuestraLosEncontradosConvertidosYLosQueNoSeEncontraron()
        {
            using (var l_Busqueda = new FormaBusqueda(SatelliteType.Principal))
            {
                var l_Filas = l_Busqueda.Buscar("UUID", "AAAAAAAA-0000-4000-8000-000000000001", "NO-EXISTE").Rows.Cast<DataRow>().ToList();

                Assert.Equal(2, l_Filas.Count);
                Assert.Equal("AAAAAAAA-0000-4000-8000-000000000001", l_Filas[0]["UUID"]);
                Assert.Equal(116 * 17.5, Convert.ToDouble(l_Filas[0]["TOTAL"]), 6);
                Assert.Equal("NO-EXISTE", l_Filas[1]["UUID"]);
                Assert.Equal("No se encontro el UUID", l_Filas[1]["RAZONSOCIALEMISOR"]);
            }
        }
    }
}
