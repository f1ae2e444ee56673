using System.Collections.Generic;
using LORVAVEX.MINETRA.CoreFoundation.Common.DataLayer;

namespace LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer
{
    /// <summary>
    /// Estructura de un libro: su nombre, el ensamblado que lo registra y los campos de sus tablas
    /// de encabezado y detalle.
    /// </summary>
    public class CLS_BookStructure
    {
        public string BookName { get; set; }
        public string Description { get; set; }
        public string AssemblyName { get; set; }
        public List<CLS_FieldStructure> HeaderFields { get; set; } = new List<CLS_FieldStructure>();
        public List<CLS_FieldStructure> DetailFields { get; set; } = new List<CLS_FieldStructure>();
    }

    public class CLS_FieldStructure
    {
        public string Name { get; set; }
        public ModEnums.FieldType FieldType { get; set; }
        public int Size { get; set; }

        public CLS_FieldStructure(string p_Name, ModEnums.FieldType p_FieldType, int p_Size = 0)
        {
            Name = p_Name;
            FieldType = p_FieldType;
            Size = p_Size;
        }

        /// <summary>El tipo de la columna en SQL.</summary>
        public string SqlType
        {
            get
            {
                switch (FieldType)
                {
                    case ModEnums.FieldType.fEntero: return "INT";
                    case ModEnums.FieldType.fFecha: return "DATETIME";
                    default: return string.Format("NVARCHAR({0})", Size > 0 ? Size : 250);
                }
            }
        }
    }
}
