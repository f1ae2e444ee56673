using System.Collections.Generic;

namespace LORVAVEX.MINETRA.WinForms.Common
{
    /// <summary>
    /// Opciones de menu de un programa: el lanzador indica la opcion (OptionKeys) y sus parametros.
    /// </summary>
    public abstract class BaseMenuOptions
    {
        protected List<string> m_ParameterList = new List<string>();

        protected BaseMenuOptions(string p_OptionKey)
        {
            OptionKeys = p_OptionKey;
        }

        public string OptionKeys { get; private set; }

        public List<string> ParameterList
        {
            get { return m_ParameterList; }
            set { m_ParameterList = value; }
        }

        public abstract void PerformOption();
    }
}
