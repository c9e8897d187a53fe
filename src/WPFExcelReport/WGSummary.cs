/*
 * Holds one class with no members or behavior.
 */
namespace WPFExcelReport
{
    public class WGSummary
    {
    }
}
