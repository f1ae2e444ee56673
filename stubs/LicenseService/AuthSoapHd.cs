// Stand-in for the SOAP authentication header of the maker's licence web service
// (MinetraLicenseService.AuthSoapHd). Written for this project.
namespace LORVAVEX.MINETRA.CoreFoundation.MinetraLicenseService
{
    public class AuthSoapHd
    {
        public string UserName { get; set; }
        public string Password { get; set; }
    }
}
