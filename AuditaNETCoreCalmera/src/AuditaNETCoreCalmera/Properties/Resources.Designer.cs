namespace AuditaNETCoreCalmera.Properties {
    using System;
    
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("AuditaNETCoreCalmera.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string aud_query_productosanual {
            get {
                return ResourceManager.GetString("aud_query_productosanual", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap auditanetICON {
            get {
                object obj = ResourceManager.GetObject("auditanetICON", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Byte[].
        /// </summary>
        internal static byte[] Compras_Producto_80_20_04 {
            get {
                object obj = ResourceManager.GetObject("Compras_Producto_80_20_04", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Byte[].
        /// </summary>
        internal static byte[] Compras_Proveedores_80_20 {
            get {
                object obj = ResourceManager.GetObject("Compras_Proveedores_80_20", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Byte[].
        /// </summary>
        internal static byte[] Compras_Totales02 {
            get {
                object obj = ResourceManager.GetObject("Compras_Totales02", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string CuboProductos {
            get {
                return ResourceManager.GetString("CuboProductos", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string EventRegisterName {
            get {
                return ResourceManager.GetString("EventRegisterName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string EventSource {
            get {
                return ResourceManager.GetString("EventSource", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string Get_ReportePaper {
            get {
                return ResourceManager.GetString("Get_ReportePaper", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string MonitorConfigFileName {
            get {
                return ResourceManager.GetString("MonitorConfigFileName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string ProgramDescription {
            get {
                return ResourceManager.GetString("ProgramDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string ProgramName {
            get {
                return ResourceManager.GetString("ProgramName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Byte[].
        /// </summary>
        internal static byte[] ReportComparativoClientes {
            get {
                object obj = ResourceManager.GetObject("ReportComparativoClientes", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Byte[].
        /// </summary>
        internal static byte[] ReportComparativoSuppliers {
            get {
                object obj = ResourceManager.GetObject("ReportComparativoSuppliers", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string ReporteComparativo_Cliente_Proveedor {
            get {
                return ResourceManager.GetString("ReporteComparativo_Cliente_Proveedor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Byte[].
        /// </summary>
        internal static byte[] ResumenIngresoVsEgreso01 {
            get {
                object obj = ResourceManager.GetObject("ResumenIngresoVsEgreso01", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Byte[].
        /// </summary>
        internal static byte[] rpt_aud_products01_0_2 {
            get {
                object obj = ResourceManager.GetObject("rpt_aud_products01_0_2", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Byte[].
        /// </summary>
        internal static byte[] RPT_Paper14 {
            get {
                object obj = ResourceManager.GetObject("RPT_Paper14", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string RPT_USP_GetDeduccionesAuditaNET {
            get {
                return ResourceManager.GetString("RPT_USP_GetDeduccionesAuditaNET", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string RPT_USP_GetPercepcionesAuditaNET {
            get {
                return ResourceManager.GetString("RPT_USP_GetPercepcionesAuditaNET", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string RPT_USP_GetReciboNomina {
            get {
                return ResourceManager.GetString("RPT_USP_GetReciboNomina", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string scr_AuditaNet_ResumenMensual {
            get {
                return ResourceManager.GetString("scr_AuditaNet_ResumenMensual", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string scr_AuditaNET_ResumenMensualCancelados {
            get {
                return ResourceManager.GetString("scr_AuditaNET_ResumenMensualCancelados", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string scr_Auditar_FenreVik {
            get {
                return ResourceManager.GetString("scr_Auditar_FenreVik", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string scr_Auditar2 {
            get {
                return ResourceManager.GetString("scr_Auditar2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string scr_Auditar3 {
            get {
                return ResourceManager.GetString("scr_Auditar3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string scr_Auditar4 {
            get {
                return ResourceManager.GetString("scr_Auditar4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string scr_AuditarConImpuestos {
            get {
                return ResourceManager.GetString("scr_AuditarConImpuestos", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string scr_AuditarNomina {
            get {
                return ResourceManager.GetString("scr_AuditarNomina", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string scr_ComprobantesDetalladoSAT {
            get {
                return ResourceManager.GetString("scr_ComprobantesDetalladoSAT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string scr_CorreccionPagosId {
            get {
                return ResourceManager.GetString("scr_CorreccionPagosId", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string scr_ResumenAnual {
            get {
                return ResourceManager.GetString("scr_ResumenAnual", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string scr_ResumenAnualPagos {
            get {
                return ResourceManager.GetString("scr_ResumenAnualPagos", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string scr_ResumenAnualPagos2 {
            get {
                return ResourceManager.GetString("scr_ResumenAnualPagos2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string SP_AUD_GETIMPUESTOSXCOMPROBANTE {
            get {
                return ResourceManager.GetString("SP_AUD_GETIMPUESTOSXCOMPROBANTE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string SP_BulkInsertToTables {
            get {
                return ResourceManager.GetString("SP_BulkInsertToTables", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string SP_CreaTabla {
            get {
                return ResourceManager.GetString("SP_CreaTabla", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string SP_CreaTablaG {
            get {
                return ResourceManager.GetString("SP_CreaTablaG", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string SP_get_Company_Info {
            get {
                return ResourceManager.GetString("SP_get_Company_Info", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string SP_GetQRCode {
            get {
                return ResourceManager.GetString("SP_GetQRCode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string usp_RPT_AuditanetRetenciones {
            get {
                return ResourceManager.GetString("usp_RPT_AuditanetRetenciones", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string usp_RPT_BUSQUEDAAVANZADATRISA {
            get {
                return ResourceManager.GetString("usp_RPT_BUSQUEDAAVANZADATRISA", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string usp_RPT_BUSQUEDAAVANZADATRISAGUARDATA {
            get {
                return ResourceManager.GetString("usp_RPT_BUSQUEDAAVANZADATRISAGUARDATA", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string usp_RPT_GET_COMERCIOEXTERIORSAT {
            get {
                return ResourceManager.GetString("usp_RPT_GET_COMERCIOEXTERIORSAT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string usp_RPT_GET_FACTURABYPAGOSSAT {
            get {
                return ResourceManager.GetString("usp_RPT_GET_FACTURABYPAGOSSAT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string usp_RPT_GET_PAGOSSAT {
            get {
                return ResourceManager.GetString("usp_RPT_GET_PAGOSSAT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string usp_TruncateTable {
            get {
                return ResourceManager.GetString("usp_TruncateTable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Byte[].
        /// </summary>
        internal static byte[] Ventas_Cliente_80_20 {
            get {
                object obj = ResourceManager.GetObject("Ventas_Cliente_80_20", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Byte[].
        /// </summary>
        internal static byte[] Ventas_producto_80_20 {
            get {
                object obj = ResourceManager.GetObject("Ventas_producto_80_20", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Byte[].
        /// </summary>
        internal static byte[] Ventas_Totales03 {
            get {
                object obj = ResourceManager.GetObject("Ventas_Totales03", resourceCulture);
                return ((byte[])(obj));
            }
        }
    }
}
