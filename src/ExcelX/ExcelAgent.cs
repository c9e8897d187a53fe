/*
 * Drives one Excel instance to build a report from a template workbook. Open loads the workbook,
 * and CreateNewSheet copies a template sheet and saves the workbook under the company folder. The
 * cell, print and show methods then act on that copy through _sheet. Open must come before
 * CreateNewSheet, and CreateNewSheet before any method that uses _sheet, because both fields stay
 * null until then; Close quits Excel without saving.
 */
using System;
using Excel = Microsoft.Office.Interop.Excel;

namespace ExcelX.ExcelLib
{
    /// <summary>
    /// 通过 Excel 自动化生成报表
    /// </summary>
    public class ExcelAgent
    {
        public Excel.Application _app;
        public Excel.Workbook _workbook;
        public Excel.Worksheet _sheet;
        public string Company = "";
        /// <summary>
        /// Its length is cut off the end of path in CreateNewSheet to find the report root, so it
        /// must not be longer than path.
        /// </summary>
        public string strExcelFile = "";
        private string path = "";

        public ExcelAgent()
        {
            _app = new Excel.Application();
        }

        public void Open(string path)
        {
            this.path = path;
            _workbook = _app.Workbooks.Open(path);
        }

        /// <summary>
        /// 复制模板sheet为新sheet, 另存到报表根目录下公司的目录
        /// </summary>
        public void CreateNewSheet(string fullPath, string sheetTemp, string sheetName, string header, string footer)
        {
            Excel.Worksheet temp = (Excel.Worksheet)_workbook.Worksheets[sheetTemp];
            // With After = temp, the copy lands right after the template and becomes the active
            // sheet, which the next line picks up.
            temp.Copy(Type.Missing, temp);
            _sheet = (Excel.Worksheet)_workbook.ActiveSheet;
            _sheet.Name = sheetName;
            if (header != "")
                _sheet.PageSetup.CenterHeader = header;
            if (footer != "")
                _sheet.PageSetup.CenterFooter = footer;
            // Example: path C:\R\ZENVAREL\ZENVARELInventory.xls, strExcelFile
            // ZENVAREL\ZENVARELInventory.xls and Company ZENVAREL save to C:\R\ZENVAREL\ followed
            // by fullPath.
            _workbook.SaveAs(path.Substring(0, path.Length - strExcelFile.Length) + Company + "\\" + fullPath);
        }

        public void SetCellValue(int row, int col, string value, bool asText)
        {
            Excel.Range cell = (Excel.Range)_sheet.Cells[row, col];
            // The text format keeps a value such as 0001234 as entered, so it is not turned into
            // the number 1234.
            if (asText)
                cell.NumberFormat = "@";
            cell.Value2 = value;
        }

        public object GetCellValue(int row, int col)
        {
            return ((Excel.Range)_sheet.Cells[row, col]).Value2;
        }

        /// <summary>
        /// 区域内数字之和
        /// </summary>
        public string GetRangeValue(int row1, int row2, int col1, int col2)
        {
            double sum = 0, value;
            for (int row = row1; row <= row2; row++)
                for (int col = col1; col <= col2; col++)
                    if (double.TryParse(Convert.ToString(GetCellValue(row, col)), out value))
                        sum += value;
            return sum.ToString();
        }

        public void HideRows(int row1, int col1, int row2, int col2)
        {
            _sheet.get_Range(_sheet.Cells[row1, col1], _sheet.Cells[row2, col2]).EntireRow.Hidden = true;
        }

        public void Save()
        {
            _workbook.Save();
        }

        public void PrintOut()
        {
            _sheet.PrintOut();
        }

        public void PrintPreview()
        {
            _sheet.PrintPreview();
        }

        public void Show()
        {
            _app.Visible = true;
        }

        public void Close()
        {
            _workbook.Close(false);
            _app.Quit();
        }
    }
}
