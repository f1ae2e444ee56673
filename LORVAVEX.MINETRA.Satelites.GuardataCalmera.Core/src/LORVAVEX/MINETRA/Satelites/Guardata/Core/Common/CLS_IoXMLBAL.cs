using System.Xml;

namespace LORVAVEX.MINETRA.Satelites.Guardata.Core.Common
{
    /// <summary>
    /// Lectura del XML de los comprobantes.
    /// </summary>
    public class CLS_IoXMLBAL
    {
        /// <summary>El nodo Addenda del comprobante; null cuando no tiene.</summary>
        public XmlNode GetAddendaNode(string p_Xml)
        {
            var l_Document = new XmlDocument();
            l_Document.LoadXml(p_Xml);
            return l_Document.SelectSingleNode("//*[local-name()='Addenda']");
        }
    }
}
