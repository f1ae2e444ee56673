namespace AuditaNETCalmera.Properties {
    using System;


    /// <summary>
    ///   Recursos del programa: su nombre, el diseño del grid de recibos de nomina y las imagenes
    ///   de los botones.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("AuditaNETCalmera.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        /// <summary>
        ///   Nombre del programa (clave del sistema).
        /// </summary>
        internal static string ProgramName {
            get { return ResourceManager.GetString("ProgramName", resourceCulture); }
        }

        /// <summary>
        ///   Diseño (XML del grid) de la busqueda para los recibos de nomina.
        /// </summary>
        internal static string Recibo {
            get { return ResourceManager.GetString("Recibo", resourceCulture); }
        }

        internal static global::System.Drawing.Bitmap Ribbon_Save_32x32 {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("Ribbon_Save_32x32", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap _5 {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("_5", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap _6 {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("_6", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap _24 {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("_24", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap _30 {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("_30", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap _31 {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("_31", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap _32 {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("_32", resourceCulture))); }
        }
    }
}
