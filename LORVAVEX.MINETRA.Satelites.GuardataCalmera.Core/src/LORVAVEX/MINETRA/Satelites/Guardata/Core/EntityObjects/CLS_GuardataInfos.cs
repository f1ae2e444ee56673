using System;

namespace LORVAVEX.MINETRA.Satelites.Guardata.Core.EntityObjects
{
    /// <summary>Agrupacion (clasificacion) que se asigna a los documentos.</summary>
    public class CLS_AgrupacionesInfo
    {
        public int Id { get; set; }
        public string Nombre { get; set; }
        public string Descripcion { get; set; }
    }

    /// <summary>Grupo de documentos con nombre.</summary>
    public class CLS_GruposNombresInfo
    {
        public int Id { get; set; }
        public string Nombre { get; set; }
        public DateTime Fecha { get; set; }
        public string Usuario { get; set; }
    }

    /// <summary>Configuracion general de Guardata.</summary>
    public class CLS_GeneralConfigInfo
    {
        public string IDProyEspirit { get; set; }
        public string ExportNameFormat { get; set; }
        public bool ImportarEspirit { get; set; }
        public bool MostrarImpuestos { get; set; }
        public bool MostrarImpuestosDet { get; set; }
        public bool MostrarImpuestosSum { get; set; }
        public int TipoMigracion { get; set; }
        /// <summary>"Fecha de Facturación" o "Fecha de Timbrado": la fecha con que se buscan los documentos.</summary>
        public string TipoFecha { get; set; }
    }

    /// <summary>Permisos del usuario sobre un satelite, por indice.</summary>
    public class CLS_PERMISOS
    {
        private readonly bool[] m_Permisos;

        public CLS_PERMISOS(bool[] p_Permisos)
        {
            m_Permisos = p_Permisos;
        }

        public bool this[int p_Indice] => p_Indice < m_Permisos.Length && m_Permisos[p_Indice];
    }
}
