/*
 * Looks up project settings by Id, first in Projects.sys in the program folder and otherwise
 * through the license service. CLS_Project parses the file into one key/value map per section and
 * builds a CLS_ProjectInfo from the section whose Id matches; GetConnectionStringsObject turns
 * that object into a connection string. CLS_LicenseServiceProxy reads the same fields from the
 * service, but only after LicenseServiceActive has set its flag.
 */
using System;
using System.Collections.Generic;
using System.IO;
using LORVAVEX.MINETRA.CoreFoundation.CHK_NET.EntityObjects;
using Service = LORVAVEX.MINETRA.CoreFoundation.MinetraLicenseService.Service;

namespace LORVAVEX.MINETRA.CoreFoundation.Chk_Net.BusinessLayer
{
    /// <summary>
    /// Proyectos guardados en Projects.sys, junto al programa: una seccion "[Proyecto]" por proyecto
    /// con renglones Campo=Valor (los nombres de CLS_ProjectInfo).
    /// </summary>
    public class CLS_Project
    {
        /// <summary>
        /// Resolved against the AppDomain base directory, not the current working directory.
        /// </summary>
        public const string SysFileName = "Projects.sys";

        /// <summary>El proyecto con ese Id; null cuando no esta en Projects.sys.</summary>
        public CLS_ProjectInfo GetProjectFromSys(int p_Id)
        {
            string l_File = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, SysFileName);
            // A missing file gives null, the same result as an unknown Id.
            if (!File.Exists(l_File)) return null;
            var l_Sections = new List<Dictionary<string, string>>();
            foreach (string l_Line in File.ReadAllLines(l_File))
            {
                string l_Text = l_Line.Trim();
                // Any line starting with [ opens a new section, and the text inside the brackets
                // is ignored. Lines before the first section and lines starting with # are
                // dropped. Key and value split at the first =, so a value may itself contain =.
                // Keys are case-insensitive, and a repeated key keeps its last value.
                if (l_Text.StartsWith("[")) l_Sections.Add(new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase));
                else if (l_Text.Contains("=") && !l_Text.StartsWith("#") && l_Sections.Count > 0)
                    l_Sections[l_Sections.Count - 1][l_Text.Substring(0, l_Text.IndexOf('=')).Trim()] = l_Text.Substring(l_Text.IndexOf('=') + 1).Trim();
            }
            foreach (var l_Section in l_Sections)
            {
                // Ids are compared as text, so Id=07 does not match 7; the first matching section
                // wins.
                if (Value(l_Section, "Id") != p_Id.ToString()) continue;
                // A missing or non-numeric IdSerial leaves 0; other missing keys come back from
                // Value as empty strings.
                int.TryParse(Value(l_Section, "IdSerial"), out int l_IdSerial);
                return new CLS_ProjectInfo
                {
                    Id = p_Id,
                    ConfigurationName = Value(l_Section, "ConfigurationName"),
                    PasswordServer = Value(l_Section, "PasswordServer"),
                    PasswordUser = Value(l_Section, "PasswordUser"),
                    PasswordPassword = Value(l_Section, "PasswordPassword"),
                    EbookDatabase = Value(l_Section, "EbookDatabase"),
                    PasswordDatabase = Value(l_Section, "PasswordDatabase"),
                    EstuderDatabase = Value(l_Section, "EstuderDatabase"),
                    IdSerial = l_IdSerial,
                    LicenseObjectId = Value(l_Section, "LicenseObjectId"),
                    LicenseSerial = Value(l_Section, "LicenseSerial")
                };
            }
            return null;
        }

        private static string Value(Dictionary<string, string> p_Section, string p_Name)
        {
            return p_Section.TryGetValue(p_Name, out string l_Value) ? l_Value : string.Empty;
        }

        /// <summary>La cadena de conexion al libro (eBook) del proyecto.</summary>
        public CLS_Config99 GetConnectionStringsObject(CLS_ProjectInfo p_Project)
        {
            // Built from the project fields as they are: PasswordServer S, PasswordUser U,
            // PasswordPassword P and EbookDatabase D give server=S;uid=U;pwd=P;database=D.
            return new CLS_Config99
            {
                DbSystem = p_Project.EbookDatabase,
                SystemConnectionString = string.Format("server={0};uid={1};pwd={2};database={3}", p_Project.PasswordServer, p_Project.PasswordUser, p_Project.PasswordPassword, p_Project.EbookDatabase)
            };
        }
    }

    /// <summary>
    /// Acceso al servicio de licencias para consultar proyectos que no estan en Projects.sys.
    /// </summary>
    public class CLS_LicenseServiceProxy
    {
        /// <summary>
        /// False until LicenseServiceActive runs, so GetProject returns null before that call.
        /// </summary>
        private bool m_Active;

        /// <summary>Verifica que el servicio conteste; regresa si esta activo.</summary>
        public bool LicenseServiceActive()
        {
            // Project 0 serves as a probe: any non-null reply marks the service active, and the
            // flag is kept for later GetProject calls.
            using (var l_Service = new Service())
                m_Active = l_Service.GetProject(0) != null;
            return m_Active;
        }

        /// <summary>El proyecto segun el servicio; null cuando el servicio no lo tiene o no esta activo.</summary>
        public CLS_ProjectInfo GetProject(int p_Id)
        {
            // Uses the flag from the last LicenseServiceActive call instead of probing again.
            if (!m_Active) return null;
            using (var l_Service = new Service())
            {
                var l_Project = l_Service.GetProject(p_Id);
                if (l_Project == null) return null;
                // IdSerial and LicenseSerial are not copied from the reply, so they keep 0 and
                // null.
                return new CLS_ProjectInfo
                {
                    Id = l_Project.Id,
                    ConfigurationName = l_Project.ConfigurationName,
                    PasswordServer = l_Project.PasswordServer,
                    PasswordUser = l_Project.PasswordUser,
                    PasswordPassword = l_Project.PasswordPassword,
                    EbookDatabase = l_Project.EbookDatabase,
                    PasswordDatabase = l_Project.PasswordDatabase,
                    EstuderDatabase = l_Project.EstuderDatabsase,
                    LicenseObjectId = l_Project.LicenseObjectId
                };
            }
        }
    }
}
