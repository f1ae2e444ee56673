// Stand-in for the project record returned by the maker's licence web service
// (MinetraLicenseService.CLS_ProjectInfo). Written for this project; names kept as the callers
// spell them (EstuderDatabsase included).
namespace LORVAVEX.MINETRA.CoreFoundation.MinetraLicenseService
{
    public class CLS_ProjectInfo
    {
        public string EstuderDatabsase { get; set; }
        public string PasswordDatabase { get; set; }
        public string EbookDatabase { get; set; }
        public string PasswordPassword { get; set; }
        public string ConfigurationName { get; set; }
        public string PasswordServer { get; set; }
        public string PasswordUser { get; set; }
        public int Id { get; set; }
        public string LicenseObjectId { get; set; }
    }
}
