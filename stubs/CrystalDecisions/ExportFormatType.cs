// Stand-in for CrystalDecisions.Shared.ExportFormatType of the Crystal Reports runtime
// (written for this project, not SAP's code). Only the format the project exports.
namespace CrystalDecisions.Shared
{
    public enum ExportFormatType
    {
        PortableDocFormat
    }
}
