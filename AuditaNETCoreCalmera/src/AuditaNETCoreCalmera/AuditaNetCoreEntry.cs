/*
 * Declares an empty public class with no members.
 */
namespace AuditaNETCoreCalmera
{
    public class AuditaNetCoreEntry
    {
    }
}
