/*
 * Runs one of several actions chosen by a menu option key: a table structure verification, the
 * opening of a form, or an unattended check that reports progress over a named pipe. PerformOption
 * first calls VerifySelectProject, which looks for a "[ProjectId=" parameter and, if one is found,
 * resolves that project, fills the shared CONFIG settings and builds the connection strings.
 * PerformOption then removes that parameter, so the remaining list holds only the option's own
 * arguments. ChkAuto opens the static pipe client that ProgressPercent and SendMessage write to,
 * and it ends the process whether it succeeds or fails.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using LORVAVEX.MINETRA.WinForms.Common;
using LORVAVEX.PROCNASA.BusinessLayer;
using System.Data.SqlClient;
using System.Data;
using LORVAVEX.PROCNASA.GLOBAL;
using LORVAVEX.PROCNASA.BackgroundTask;
using LORVAVEX.PROCNASA.Controls;
using LORVAVEX.PROCNASA.DataAccess;
using LORVAVEX.MINETRA.WinForms;
using System.IO.Pipes;
using System.Threading;
using LORVAVEX.MINETRA.CoreFoundation.Chk_Net.BusinessLayer;
using AuditaNETCalmera.Properties;

namespace AuditaNETCalmera.Classes
{
    /// <summary>
    /// Each instance handles one option key, and the inherited m_ParameterList carries that
    /// option's arguments.
    /// </summary>
    public class CLS_MenuOptions : BaseMenuOptions
    {
        CLS_BackgroundCallBack CallBack;
        CTRL_LoadingSplash LoadingSplash;
        public bool ExistParam = false;
        /// <summary>
        /// Static, so one pipe stream is shared by all instances; ChkAuto creates and connects it,
        /// and SendMessage needs that to have happened first.
        /// </summary>
        static NamedPipeClientStream ClientStream = null;
        /// <summary>
        /// Pipe name used by ChkAuto; the one-argument client constructor targets this name on the
        /// local machine.
        /// </summary>
        public const string Server = "ConnectionServer";

        /// <summary>
        /// Initializes a new instance of CLS_MenuOptions
        /// </summary>
        public CLS_MenuOptions(string OptionKey) : base(OptionKey)
        {

        }

        /// <summary>
        /// Performs the option based on the current key
        /// </summary>
        public override void PerformOption()
        {
            // Must run before the removal below, since it reads the same "[ProjectId=" entry to
            // configure the databases.
            VerifySelectProject(m_ParameterList);
            if (m_ParameterList != null && m_ParameterList.Count > 0)
            {
                // Only the first element containing the marker is found and removed.
                string PorjectId = m_ParameterList.Find(x => x.Contains("[ProjectId="));
                if (PorjectId != null && !string.IsNullOrEmpty(PorjectId))
                {
                    // Removing the entry leaves index 0 for the option's first own argument, which
                    // PerformBookVerification and performBusquedaAvanzadaCalmera read.
                    m_ParameterList.Remove(PorjectId);
                }
            }
            // A key matching no case falls through and does nothing.
            switch (OptionKeys)
            {
                case "ANAE":
                    PerformBookVerification(m_ParameterList);
                    break;
                case "ANRG":
                    performForm(new Forms.XANC720010());
                    break;
                case "ANTR":
                    performBusquedaAvanzadaCalmera(m_ParameterList);
                    break;
                case "CHKAUTO":
                    // ChkAuto does not return, because its finally block exits the process.
                    ChkAuto();
                    break;
            }
        }

        /// <summary>
        /// A form with an MDI parent is shown modelessly. Any other form is shown modally, so this
        /// call blocks until it closes; it is disposed then.
        /// </summary>
        private void performForm(Form frm)
        {
            if (frm.MdiParent != null)
                frm.Show();
            else
                using (frm) frm.ShowDialog();
        }

        /// <summary>
        /// Applies the project named in the parameters to the global CONFIG before any option runs.
        /// The first digit run of the first "[ProjectId=" entry is the project code:
        /// "[ProjectId=42]" gives "42", then 42. The local project registry is tried first, then
        /// the license service. If neither has the project, or the system database can't be
        /// reached, a message is shown and the process exits with code 0. With no such entry,
        /// CONFIG is left as it was.
        /// </summary>
        private void VerifySelectProject(List<string> paramList)
        {
            if (paramList != null && paramList.Count > 0)
            {
                string PorjectId = paramList.Find(x => x.Contains("[ProjectId="));
                if (!string.IsNullOrEmpty(PorjectId))
                {
                    // Only the first run of digits is taken, so "[ProjectId=12-3]" gives "12".
                    string ProjectCode = Regex.Match(PorjectId, @"\d+").Value;

                    CLS_Project busProj = new CLS_Project();
                    LORVAVEX.MINETRA.CoreFoundation.CHK_NET.EntityObjects.CLS_ProjectInfo projInfo = busProj.GetProjectFromSys(Convert.ToInt32(ProjectCode));
                    if (projInfo == null) // el proyecto no esta guardado en el sys, por lo que se consulta en el servicio
                    {
                        // Credentials go encrypted in a SOAP header. The service returns its own
                        // project type, so its fields are copied one by one into the local type.
                        using (LORVAVEX.MINETRA.CoreFoundation.MinetraLicenseService.Service license = new LORVAVEX.MINETRA.CoreFoundation.MinetraLicenseService.Service())
                        {
                            license.AuthSoapHdValue = new LORVAVEX.MINETRA.CoreFoundation.MinetraLicenseService.AuthSoapHd();
                            license.AuthSoapHdValue.UserName = CLS_Encryption.Encrypt("service_user");
                            license.AuthSoapHdValue.Password = CLS_Encryption.Encrypt("<PASSWORD>");
                            LORVAVEX.MINETRA.CoreFoundation.MinetraLicenseService.CLS_ProjectInfo projInfoLic = license.GetProject(Convert.ToInt32(ProjectCode));
                            if (projInfoLic == null)
                            {
                                MessageBox.Show(string.Format("No fue posible encontrar al proyecto [{0}] especificado en el Projects.sys", ProjectCode));
                                System.Environment.Exit(0);
                            }
                            else
                            {
                                projInfo = new LORVAVEX.MINETRA.CoreFoundation.CHK_NET.EntityObjects.CLS_ProjectInfo();
                                projInfo.EstuderDatabase = projInfoLic.EstuderDatabsase;
                                projInfo.PasswordDatabase = projInfoLic.PasswordDatabase;
                                projInfo.EbookDatabase = projInfoLic.EbookDatabase;
                                projInfo.PasswordPassword = projInfoLic.PasswordPassword;
                                projInfo.ConfigurationName = projInfoLic.ConfigurationName;
                                projInfo.PasswordServer = projInfoLic.PasswordServer;
                                projInfo.PasswordUser = projInfoLic.PasswordUser;
                                // A project from the service has no local serial, so below
                                // CONFIG.LicenseCode becomes "0" and LicenseSerial becomes empty.
                                projInfo.IdSerial = 0;
                                projInfo.Id = projInfoLic.Id;
                                projInfo.LicenseObjectId = projInfoLic.LicenseObjectId;
                                projInfo.LicenseSerial = string.Empty;
                            }

                        }
                    }
                    // Every CONFIG value here is overwritten from the resolved project, whichever
                    // source supplied it.
                    CONFIG.DbEstuder = projInfo.EstuderDatabase;
                    CONFIG.DbPass = projInfo.PasswordDatabase;
                    CONFIG.DbSystem = projInfo.EbookDatabase;
                    CONFIG.Password = projInfo.PasswordPassword;
                    CONFIG.ProjectName = projInfo.ConfigurationName;
                    CONFIG.Server = projInfo.PasswordServer;
                    CONFIG.Username = projInfo.PasswordUser;
                    CONFIG.LicenseCode = projInfo.IdSerial.ToString();
                    CONFIG.ProjectCode = projInfo.Id.ToString();
                    CONFIG.LicenseObjectId = projInfo.LicenseObjectId;
                    CONFIG.LicenseSerial = projInfo.LicenseSerial;
                    // A stored user name selects SQL authentication, e.g.
                    // "server=srv;uid=u;pwd=p;database=book". An empty one selects Windows
                    // integrated security. In both branches the three strings use the same server
                    // and differ only in database name.
                    if (!string.IsNullOrEmpty(CONFIG.Username))
                    {
                        CONFIG.SystemConnectionString = string.Format(
                            "server={0};uid={1};pwd={2};database={3}",
                            CONFIG.Server.ToString().Trim(),
                            CONFIG.Username.ToString().Trim(),
                            CONFIG.Password.ToString().Trim(),
                            CONFIG.DbSystem.ToString().Trim());

                        CONFIG.PassConnectionString = string.Format(
                            "server={0};uid={1};pwd={2};database={3}",
                            CONFIG.Server.ToString().Trim(),
                            CONFIG.Username.ToString().Trim(),
                            CONFIG.Password.ToString().Trim(),
                            CONFIG.DbPass.ToString().Trim());
                        CONFIG.EstuderConnectionString = string.Format(
                            "server={0};uid={1};pwd={2};database={3}",
                            CONFIG.Server.ToString().Trim(),
                            CONFIG.Username.ToString().Trim(),
                            CONFIG.Password.ToString().Trim(),
                            CONFIG.DbEstuder.ToString().Trim());
                    }
                    else
                    {
                        CONFIG.SystemConnectionString = string.Format(
                            "Persist Security Info=False; Integrated Security=True; Initial Catalog={0}; Server={1}",
                            CONFIG.DbSystem.ToString().Trim(),
                            CONFIG.Server.ToString().Trim());

                        CONFIG.PassConnectionString = string.Format(
                            "Persist Security Info=False; Integrated Security=True; Initial Catalog={0}; Server={1}",
                            CONFIG.DbPass.ToString().Trim(),
                            CONFIG.Server.ToString().Trim());
                        CONFIG.EstuderConnectionString = string.Format(
                            "Persist Security Info=False; Integrated Security=True; Initial Catalog={0}; Server={1}",
                            CONFIG.DbEstuder.ToString().Trim(),
                            CONFIG.Server.ToString().Trim());
                    }
                    // These keys are mapped crosswise: CONN_STRING_SIST takes the Estuder string,
                    // and CONN_STRING_BOOK takes the system string built from EbookDatabase.
                    CONFIG.CONN_STRING_SIST = CONFIG.EstuderConnectionString;
                    CONFIG.CONN_STRING_PASS = CONFIG.PassConnectionString;
                    CONFIG.CONN_STRING_BOOK = CONFIG.SystemConnectionString;
                    CONFIG.CLAVE_SISTEMA = Resources.ProgramName;
                    // Only the system connection is tested; the pass and Estuder databases are not
                    // checked here.
                    if (!SqlHelper.VerifyDatabaseConnection(CONFIG.SystemConnectionString))
                    {
                        MessageBox.Show(string.Format("No fue posible contectarse al proyecto especificado: {0}", ProjectCode));
                        System.Environment.Exit(0);
                    }

                }
            }
        }


        /// <summary>
        /// Runs the book table structure check. With no parameters, or a first parameter of "1", it
        /// asks for confirmation and reports success or errors in message boxes. Any other first
        /// value runs the check without asking and writes errors only to the console.
        /// </summary>
        public void PerformBookVerification(List<string> paramList)
        {
            bool Mostrarmsg = true;
            try
            {
                DialogResult choice = DialogResult.Yes;

                if (paramList != null && paramList.Count > 0)
                    Mostrarmsg = (paramList[0] == "1");

                if (Mostrarmsg)
                    choice = MessageBox.Show("¿Confirma que desea ejecutar el proceso de verificación de tabla?",
                                             "Pregunta",
                                             MessageBoxButtons.YesNo,
                                             MessageBoxIcon.Question);

                if (choice == DialogResult.Yes)
                {
                    BusinessLayer.ChkAuditaNET assemblyStructure = new BusinessLayer.ChkAuditaNET();

                    // The progress form is shown modelessly while ExecuteAssemblyBookStructure
                    // runs on this same thread, fed by the checker's ProgressTable. The using
                    // block disposes the form even if the check throws.
                    using (xFrmProgress progressForm = new xFrmProgress(assemblyStructure.ProgressTable))
                    {
                        progressForm.Show();
                        assemblyStructure.ExecuteAssemblyBookStructure();
                        progressForm.Close();
                    }

                    if (Mostrarmsg)
                    MessageBox.Show("Proceso de verificación de tablas terminado correctamente.",
                                    "Información",
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Information);
                }
            }
            catch (Exception exc)
            {
                if (Mostrarmsg)
                    MessageBox.Show(string.Format("PerformBookVerification: {0}", exc.Message),
                                    "Error",
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Error);
                else
                    Console.WriteLine(string.Format("PerformBookVerification: {0}", exc.Message));
            }


        }



        /// <summary>
        /// Opens the advanced search form for the principal or the satellite source. A null or
        /// empty list, or "1" as the first parameter, selects Principal, and "0" selects Satellite.
        /// Any other value leaves CurrentSatellite at the form's own default.
        /// </summary>
        private void performBusquedaAvanzadaCalmera(List<string> paramList)
        {
            try
            {
                AuditaNETCalmera.Forms.xANC740010 frm = new AuditaNETCalmera.Forms.xANC740010();
                if (paramList == null)
                    frm.CurrentSatellite = AuditaNETCoreCalmera.EntityObjects.SatelliteType.Principal;
                else if (paramList.Count == 0)
                    frm.CurrentSatellite = AuditaNETCoreCalmera.EntityObjects.SatelliteType.Principal;
                else if (paramList[0] == "1")
                    frm.CurrentSatellite = AuditaNETCoreCalmera.EntityObjects.SatelliteType.Principal;
                else if (paramList[0] == "0")
                    frm.CurrentSatellite = AuditaNETCoreCalmera.EntityObjects.SatelliteType.Satellite;
                performForm(frm);
            }
            catch (Exception exc)
            {
                MessageBox.Show(string.Format("performComprobantesImportados_Generico:{0}", exc.Message));
            }


        }

        /// <summary>
        /// Unattended check for a process listening on the pipe. It connects, forwards every
        /// progress percentage, sends a final 99 and pauses one second before exiting. Connect
        /// without a timeout waits until the server accepts the connection.
        /// </summary>
        public void ChkAuto()
        {
            try
            {
                ClientStream = new NamedPipeClientStream(Server);
                BusinessLayer.ChkAuditaNET assemblyStructure = new BusinessLayer.ChkAuditaNET();
                // The stream is connected before the handler is subscribed, so every progress
                // event has a connected stream to write to.
                ClientStream.Connect();
                assemblyStructure.ProgressPercent += ProgressPercent;
                assemblyStructure.ExecuteAssemblyBookStructure();
                ProgressPercent(99);
                Thread.Sleep(1000);
            }
            catch (Exception ex)
            {
                // Errors go over the same pipe as "[ERROR]:" followed by the exception message.
                SendMessage(string.Format("[ERROR]:{0}", ex.Message));
            }
            finally 
            {
                // Runs on success and on failure alike, so the process always ends here with exit
                // code 0.
                Environment.Exit(0);
            }
        }

        private void ProgressPercent(int Percent)
        {
            // A value of 45 is sent as "[PROGRESS]45"; no separator or terminator is added, so
            // messages are told apart only as separate writes.
            SendMessage(string.Concat("[PROGRESS]", Percent.ToString()));
        }
        private void SendMessage(string Message)
        {
            // ASCII encoding replaces any non-ASCII character, such as an accented letter in an
            // exception message, with '?'.
            byte[] messageBytes = ASCIIEncoding.ASCII.GetBytes(Message);
            ClientStream.Write(messageBytes, 0, messageBytes.Length);
        }

    }
}
