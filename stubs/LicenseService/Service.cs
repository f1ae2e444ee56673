// Stand-in for the maker's licence web service client (MinetraLicenseService.Service, a SOAP
// proxy in the original). Written for this project: no service is reachable here, so it always
// refuses — GetProject finds no project.
using System;

namespace LORVAVEX.MINETRA.CoreFoundation.MinetraLicenseService
{
    public class Service : IDisposable
    {
        public AuthSoapHd AuthSoapHdValue { get; set; }

        // Siempre rechaza: ningún proyecto se obtiene del servicio.
        public CLS_ProjectInfo GetProject(int id)
        {
            return null;
        }

        public void Dispose()
        {
        }
    }
}
