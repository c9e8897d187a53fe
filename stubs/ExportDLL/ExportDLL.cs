// Replacement for ExportDLL (www.serviciipeweb.ro.iafblog.ExportDLL), with only what YARNSTOCK calls:
// CollectionRenderProperties.ExportTo writes a DataTable to an .xlsx through ClosedXML.
using System.Data;
using ClosedXML.Excel;

namespace www.serviciipeweb.ro.iafblog.ExportDLL
{
    public enum ExportToFormat
    {
        EXCEL2007
    }

    public static class CollectionRenderProperties
    {
        public static void ExportTo(DataTable tb, ExportToFormat format, string fileName)
        {
            using (XLWorkbook workbook = new XLWorkbook())
            {
                workbook.Worksheets.Add(tb);
                workbook.SaveAs(fileName);
            }
        }
    }
}
