using System;
using LORVAVEX.MINETRA.CoreFoundation.eBook.DataLayer;
using LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects;
using LORVAVEX.MINETRA.CoreFoundation.eBOOK.DataLayer;

namespace LORVAVEX.MINETRA.Satelites.Guardata.Core.BusinessLayer
{
    /// <summary>
    /// Origenes de los comprobantes (libro gOrigen): Clientes, Proveedores, Recibos de Nómina.
    /// </summary>
    public class CLS_gOrigen
    {
        public const string BookName = "gOrigen";

        /// <summary>Id de la ayuda que lista los origenes; la crea la primera vez. 0 sin libro.</summary>
        public int GetOrCreateHelp()
        {
            return GetOrCreateHelp(BookName, "AYUDA-Origen");
        }

        /// <summary>
        /// Ayuda (Nombre, Descripcion) sobre la tabla de encabezado del libro, buscada por su descripcion.
        /// </summary>
        internal static int GetOrCreateHelp(string p_BookName, string p_Description)
        {
            var l_Maestra = new CLS_MAESTRA();
            string l_Table = l_Maestra.GetHeaderTableName(p_BookName);
            if (string.IsNullOrEmpty(l_Table))
                return 0;
            var l_Help = new CLS_HELP();
            var l_Info = new CLS_TabEstInfo { Description = p_Description };
            var l_Found = l_Help.FindBy(l_Info);
            if (l_Found.Count > 0)
                return l_Found[0].Id;
            l_Info.Code = String.Format("AF4-{0}", l_Maestra.GetBookIdbyTableName(l_Table));
            l_Info.TableName = l_Table;
            l_Info.Field1 = l_Info.Header1 = "Nombre";
            l_Info.Field2 = l_Info.Header2 = "Descripcion";
            return l_Help.Insert(l_Info);
        }
    }

    /// <summary>
    /// Tipos de comprobante (libro gTipoComprobante): Ingreso, Egreso, Traslado, Nómina, Pago.
    /// </summary>
    public class CLS_gTipoComprobante
    {
        public const string BookName = "gTipoComprobante";

        /// <summary>Id de la ayuda que lista los tipos de comprobante; la crea la primera vez.</summary>
        public int GetOrCreateHelp()
        {
            return CLS_gOrigen.GetOrCreateHelp(BookName, "AYUDA-TipoComprobante");
        }
    }
}
