using System;
using System.Collections;
using System.Globalization;
using System.IO;
using LORVAVEX.MINETRA.CoreFoundation.eBOOK.DataLayer;
using LORVAVEX.PROCNASA.DataAccess;
using LORVAVEX.PROCNASA.GLOBAL;
using QRCoder;

namespace LORVAVEX.PROCNASA.BusinessLayer
{
    /// <summary>
    /// Codigos QR de verificacion de los CFDI (libro eFact_QRCode): se guardan por libro y
    /// documento para que los formatos de impresion los muestren, y se borran despues.
    /// </summary>
    public class CLS_QRCodeBAL
    {
        private string TableName => new CLS_MAESTRA().GetHeaderTableName("eFact_QRCode");

        /// <summary>
        /// Arma la liga de verificacion del SAT (con los ultimos 8 caracteres del sello en la
        /// version 3.3 o posterior), genera su imagen PNG y la guarda para el documento.
        /// </summary>
        public void BuildAndInsertQRCode(int p_BookId, int p_Id, double p_Total, double p_TipoCambio, string p_Version, string p_Sello, string p_RFCEmisor, string p_RFCReceptor, string p_UUID, int p_PixelsPorModulo)
        {
            string l_Liga = string.Format(CultureInfo.InvariantCulture, "https://verificacfdi.facturaelectronica.sat.gob.mx/default.aspx?id={0}&re={1}&rr={2}&tt={3:0.######}", p_UUID, p_RFCEmisor, p_RFCReceptor, p_Total);
            if (!string.IsNullOrEmpty(p_Sello) && p_Version != "3.2")
                l_Liga += "&fe=" + p_Sello.Substring(Math.Max(0, p_Sello.Length - 8));
            byte[] l_Imagen;
            using (var l_Generador = new QRCodeGenerator())
            using (var l_Datos = l_Generador.CreateQrCode(l_Liga, QRCodeGenerator.ECCLevel.M))
                l_Imagen = new PngByteQRCode(l_Datos).GetGraphic(p_PixelsPorModulo);
            DeleteQRCode(p_BookId, p_Id);
            SqlHelper.ExecuteNonQuery(string.Format("INSERT INTO [{0}] (IdLibro, IdDocumento, QRCode) VALUES (@Libro, @Documento, @QR)", TableName), CONFIG.SystemConnectionString,
                new Hashtable { { "@Libro", p_BookId }, { "@Documento", p_Id }, { "@QR", l_Imagen } });
        }

        public void DeleteQRCode(int p_BookId, int p_Id)
        {
            SqlHelper.ExecuteNonQuery(string.Format("DELETE FROM [{0}] WHERE IdLibro = @Libro AND IdDocumento = @Documento", TableName), CONFIG.SystemConnectionString,
                new Hashtable { { "@Libro", p_BookId }, { "@Documento", p_Id } });
        }

        /// <summary>Borra los codigos de una lista de documentos separada por comas.</summary>
        public void DeleteQRCode(int p_BookId, string p_Ids)
        {
            foreach (string l_Id in p_Ids.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                DeleteQRCode(p_BookId, Convert.ToInt32(l_Id));
        }
    }

    /// <summary>Archivos en disco.</summary>
    public static class CLS_FileAccess
    {
        public static void WriteFile(string p_Path, byte[] p_Data)
        {
            File.WriteAllBytes(p_Path, p_Data ?? new byte[0]);
        }
    }
}
