/*
 * Asks the SAT query service for a CFDI's status. It builds the printed expression from both RFCs,
 * the total and the UUID, wraps it in a SOAP envelope, posts it synchronously to the configured
 * address and reads the Estado element from the reply.
 */
using System;
using System.Globalization;
using System.IO;
using System.Net;
using System.Security;
using System.Text;
using System.Xml;

namespace LORVAVEX.MINETRA.Satelites.Guardata.BusinessLogic
{
    /// <summary>
    /// Estado de un CFDI ante el SAT, por su servicio de consulta (la direccion es el ajuste
    /// ConsultaCFDIService).
    /// </summary>
    public class CLS_ComprobanteBAL
    {
        /// <summary>"VIGENTE", "CANCELADO" o "NO ENCONTRADO", segun contesta el servicio.</summary>
        public string EstatusAnteSAT(string p_RFCEmisor, string p_RFCReceptor, double p_Total, string p_UUID)
        {
            // The invariant culture with six decimals writes 1234.5 as 1234.500000 on any machine
            // locale.
            string l_Expresion = string.Format(CultureInfo.InvariantCulture, "?re={0}&rr={1}&tt={2:0.000000}&id={3}", p_RFCEmisor, p_RFCReceptor, p_Total, p_UUID);
            // Escaping turns the expression's ampersands into entities, so the envelope stays
            // well-formed XML.
            string l_Sobre = "<s:Envelope xmlns:s=\"http://schemas.xmlsoap.org/soap/envelope/\"><s:Body><Consulta xmlns=\"http://tempuri.org/\"><expresionImpresa>"
                + SecurityElement.Escape(l_Expresion) + "</expresionImpresa></Consulta></s:Body></s:Envelope>";
            var l_Request = (HttpWebRequest)WebRequest.Create(GuardataCalmera.Core.My.MySettings.Default.ConsultaCFDIService);
            l_Request.Method = "POST";
            l_Request.ContentType = "text/xml; charset=utf-8";
            l_Request.Headers.Add("SOAPAction", "\"http://tempuri.org/IConsultaCFDIService/Consulta\"");
            byte[] l_Datos = Encoding.UTF8.GetBytes(l_Sobre);
            using (var l_Stream = l_Request.GetRequestStream())
                l_Stream.Write(l_Datos, 0, l_Datos.Length);
            var l_Respuesta = new XmlDocument();
            using (var l_Response = l_Request.GetResponse())
            using (var l_Reader = new StreamReader(l_Response.GetResponseStream()))
                l_Respuesta.LoadXml(l_Reader.ReadToEnd());
            // The element is matched by local name, so any namespace prefix works; when the reply
            // has no such element, the result is an empty string.
            XmlNode l_Estado = l_Respuesta.SelectSingleNode("//*[local-name()='Estado']");
            return l_Estado == null ? string.Empty : l_Estado.InnerText.Trim().ToUpperInvariant();
        }
    }
}
