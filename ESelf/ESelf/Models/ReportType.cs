/*
 * Two report kinds, Shopping and Newsletter, with the default underlying values 0 and 1.
 */
namespace ESelf.Models
{
    public enum ReportType
    {
        Shopping,
        Newsletter
    }
}
