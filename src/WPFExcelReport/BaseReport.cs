/*
 * A base for reports that finish an Excel workbook. The caller sets exAgent, dsSource and
 * PrintType, and WriteExcelReport saves the workbook, then prints, previews or shows it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using ExcelX.ExcelLib;
using ReflectionStudio.Core.Helpers;

namespace WPFExcelReport
{
    /// <summary>
    /// 报表的基类
    /// </summary>
    public class BaseReport
    {
        public ArrayList columns = new ArrayList();
        public DataSet dsSource;
        public string PrintType = "";
        public ExcelAgent exAgent;

        public BaseReport()
        {
        }

        public BaseReport(Dictionary<string, object> dicParamater)
        {
        }

        /// <summary>
        /// 保存, 再按PrintType打印、预览或打开Excel
        /// </summary>
        public virtual void WriteExcelReport(string fileType)
        {
            try
            {
                exAgent.Save();
                switch (PrintType)
                {
                    // DirectPrint closes Excel after printing; OpenExcel shows Excel with a print
                    // preview; any other value, including "", only shows Excel.
                    case "DirectPrint":
                        exAgent.PrintOut();
                        exAgent.Close();
                        break;
                    case "OpenExcel":
                        exAgent.Show();
                        exAgent.PrintPreview();
                        break;
                    default:
                        exAgent.Show();
                        break;
                }
            }
            catch (Exception ex)
            {
                // Any failure, including one in Save, is traced here and not rethrown, so the
                // caller is not told.
                Tracer.Error(ex.StackTrace, ex);
                //Excel未显示时关闭, 不留后台的Excel进程
                if (!exAgent._app.Visible)
                    exAgent.Close();
            }
        }
    }
}
