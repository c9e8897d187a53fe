/*
 * Runs YARNSTOCK's query and report code against a report server at a fixed local address, which
 * must be running and must hold the two yarn batches the assertions expect. Query builds the
 * one-row UI table that the data class reads and returns BuildWBBST's DataSet. The report tests
 * merge that DataSet into an INTEXDataSet, write the workbook, and read the saved file back as
 * tab-separated lines, with the sheet name in each line's first cell.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.OracleClient;
using System.IO;
using System.Linq;
using System.ServiceModel;
using ReflectionStudio.Core.Database;
using Xunit;

namespace WPFExcelReport.Tests
{
    /// <summary>
    /// 纱线总库存: 查询、报表、打印和预览, 按 YARNSTOCK 的连接方式, 对 stubs/IntexReptServ 的报表服务器
    /// </summary>
    public class YARNSTOCKTests
    {
        const string Server = "http://localhost:8733/IntexReptServ";

        /// <summary>
        /// Holds the same keys Program.Main fills, plus an empty LOT. MaxReceivedMessageSize is
        /// raised to int.MaxValue so a large DataSet isn't rejected by WCF's 65536-byte default.
        /// </summary>
        static Dictionary<string, object> Paramater(string address)
        {
            return new Dictionary<string, object>
            {
                { "OracleDB", new OracleConnection() },
                { "proxy", new IntexReptServBLClient(new BasicHttpBinding { MaxReceivedMessageSize = int.MaxValue }, new EndpointAddress(address)) },
                { "Company", "ZENVAREL" },
                { "ExcelFile", @"ZENVAREL\ZENVARELInventory.xls" },
                { "LOT", "" }
            };
        }

        // SetUp, Window_Loaded and btnQuery_Click
        static DataSet Query(string BATCH, string address = Server)
        {
            Dictionary<string, object> dicParamater = Paramater(address);
            YARNSTOCKData m_Data = new YARNSTOCKData();
            m_Data.OracleDB = (OracleConnection)dicParamater["OracleDB"];
            m_Data.proxy = (IntexReptServBLClient)dicParamater["proxy"];
            DataTable tableUI = new DataTable("UIData");
            foreach (string name in new[] { "LOT", "BATCH", "ART", "VAR", "FARBE", "BEZ" })
                tableUI.Columns.Add(name, typeof(string)).DefaultValue = "";
            // The row is never added to tableUI; its unset columns keep the "" defaults set above.
            DataRow dwUI = tableUI.NewRow();
            // Right keeps seven characters, so "" gives "0000000" and "1234" gives "0001234".
            dwUI["BATCH"] = m_Data.Right("0000000" + BATCH, 7);
            return m_Data.BuildWBBST(dwUI);
        }

        [Fact]
        public void QueryGivesStoreHLWithTextDecodedAndWeights()
        {
            DataTable tb = Query("").Tables["YARNSTOCK"];
            Assert.Equal(new[] { "0001234", "0005678" }, tb.Rows.Cast<DataRow>().Select(dw => dw["BATCH"].ToString()));
            DataRow dw0 = tb.Rows[0];
            Assert.Equal(new object[] { "涤纶纱", "纱线", "红色", "供应商", "备注" },
                new[] { "DES", "BEZ", "COLOR", "SUPPLIER", "REMARK" }.Select(name => dw0[name]));
            Assert.Equal(new[] { 12.5m, 2m, 8m, 0m }, new[] { dw0["WEI"], dw0["ALLWEI"], tb.Rows[1]["WEI"], tb.Rows[1]["ALLWEI"] }.Cast<decimal>());

            tb = Query("1234").Tables["YARNSTOCK"];
            Assert.Equal("0001234", tb.Rows.Cast<DataRow>().Single()["BATCH"]);
        }

        [Fact]
        public void QueryWithServerUnreachableGivesEmptySet()
        {
            // Nothing listens on port 1, so the call fails, and the test expects an empty DataSet
            // rather than an exception.
            Assert.Empty(Query("", "http://localhost:1/IntexReptServ").Tables);
        }

        // GenerateReport
        [Theory]
        [InlineData("JustExcel")]
        [InlineData("DirectPrint")]
        [InlineData("OpenExcel")]
        public void ReportWritesRowsFromRow3AndEndsByPrintType(string PrintType)
        {
            Dictionary<string, object> dicParamater = Paramater(Server);
            INTEXDataSet setUI = new INTEXDataSet();
            setUI.Merge(Query(""));
            YARNSTOCKData m_DataX = new YARNSTOCKData(dicParamater);
            YARNSTOCKReport m_rpt = new YARNSTOCKReport(dicParamater);
            m_rpt.dsSource = setUI;
            m_rpt.PrintType = PrintType;
            // The report writes through the ExcelAgent that the data object created from the same
            // dictionary.
            m_rpt.exAgent = m_DataX.exAgent;
            m_rpt.WriteExcelReport("EXCEL");

            string saved = m_rpt.exAgent._workbook.FullName;
            // Backslashes are turned into slashes so the check holds whichever separator the saved
            // path uses.
            Assert.Contains("ZENVAREL/Planning/纱线总库存", saved.Replace('\\', '/'));
            string[][] rows = File.ReadAllLines(saved).Select(line => line.Split('\t'))
                .Where(cells => cells[0] == m_rpt.exAgent._sheet.Name).Skip(2).ToArray();
            DataTable tb = setUI.Tables["YARNSTOCK"];
            // The expected column order of each written row; null marks a column the report leaves
            // blank, which reads back as "".
            string[] columns = { "GPEINDAT", "CODE", "GLLB", "GLLP", "ART", "VAR", "DES", "BEZ", "FARBE", "COLOR",
                "SUPPLIER", "BATCH", "SUPPLIERBATCH", "LOT", "WEI", "ALLWEI", null, "REMARK" };
            Assert.Equal(tb.Rows.Count, rows.Length);
            for (int i = 0; i < rows.Length; i++)
                Assert.Equal(columns.Select(name => name == null ? "" : tb.Rows[i][name].ToString()), rows[i].Skip(1));

            // Matches WriteExcelReport case by case: only DirectPrint prints and closes the
            // workbook, only OpenExcel previews, and every type but DirectPrint leaves Excel
            // visible.
            Assert.Equal(PrintType == "DirectPrint", m_rpt.exAgent._sheet.Printed);
            Assert.Equal(PrintType == "OpenExcel", m_rpt.exAgent._sheet.Previewed);
            Assert.Equal(PrintType != "DirectPrint", m_rpt.exAgent._app.Visible);
            Assert.Equal(PrintType == "DirectPrint", m_rpt.exAgent._workbook.Closed);
        }

        [Fact]
        public void ReportThatCannotBeSavedClosesHiddenExcel()
        {
            YARNSTOCKData m_DataX = new YARNSTOCKData(Paramater(Server));
            // Open reads no file in the Excel classes used here, so this path only has to be
            // given.
            m_DataX.exAgent.Open(@"C:\intex.w\Report\ZENVAREL\ZENVARELInventory.xls");
            m_DataX.exAgent._workbook.FullName = Directory.GetCurrentDirectory(); // a folder: Save fails
            BaseReport m_rpt = new BaseReport { exAgent = m_DataX.exAgent };
            // Save throws on the folder path; the catch traces it and closes the workbook because
            // Excel was never made visible.
            m_rpt.WriteExcelReport("EXCEL");
            Assert.True(m_rpt.exAgent._workbook.Closed);
        }
    }
}
