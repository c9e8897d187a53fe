/*
 * Runs a filtered yarn stock query and writes the result to an Excel report. SetUp must run before
 * Window_Loaded: SetUp builds tableUI, and Window_Loaded takes the detached filter row dwUI from
 * it and fetches the shared INTEXDataSet resource. On Query, the filter boxes go into dwUI and
 * YARNSTOCKData runs one grouped Oracle query through the proxy, then converts its text columns.
 * The result is merged into setUI, whose YARNSTOCK table feeds the grid. The report buttons reuse
 * that same setUI: a YARNSTOCKReport opens a workbook template, adds a sheet, writes one Excel row
 * per result row, and leaves printing or opening to its base class.
 */
using System;
using System.Text;
using System.Data;
using System.Data.OleDb;
using System.Data.OracleClient;
using Microsoft.Win32;
using System.ComponentModel;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media.Effects;
using ExcelX.ExcelLib;
using ReflectionStudio.Controls;
using ReflectionStudio.Components.UserControls;
using ReflectionStudio.Core.Events;
using ReflectionStudio.Core.Helpers;
using ReflectionStudio.Core.Database;
using WPFExcelReport;
using www.serviciipeweb.ro.iafblog.ExportDLL;
using Microsoft.Win32.SafeHandles;

namespace WPFExcelReport
{
    /// <summary>
    /// YARNSTOCK.xaml 的交互逻辑
    /// </summary>
    public partial class YARNSTOCK : DocumentBase
    {
        #region 全局变量

        private int ThreadCount = 0;
        /// <summary>
        /// Reset to zero at the start of each query.
        /// </summary>
        private int finishedcount = 0;
        /// <summary>
        /// Set after each query to the row count of setUI's ABPOS table.
        /// </summary>
        private int totalrecord = 0;

        public System.Data.OracleClient.OracleConnection OracleDB;
        public IntexReptServBLClient proxy;
        public OracleCommand orlReadCommand = new OracleCommand();

        /// <summary>
        /// The same dictionary handed to SetUp; GenerateReport writes "LOT" into it before passing
        /// it to the data and report constructors.
        /// </summary>
        private System.Collections.Generic.Dictionary<string, object> dicParamater;
        private DataSet setANINFOR = new DataSet();

        /// <summary>
        /// Resolved from the window resources in Window_Loaded; the grid binds to its YARNSTOCK
        /// table and the report reads it as dsSource, so both show the last query.
        /// </summary>
        public INTEXDataSet setUI;
        /// <summary>
        /// m_Data serves queries and is created once in SetUp; m_DataX is rebuilt for every report
        /// so the report gets its Excel agent.
        /// </summary>
        private YARNSTOCKData m_Data, m_DataX;
        public DataSet setResult;
        /// <summary>
        /// A detached row of tableUI that is never added to the table; it only carries the six
        /// filter values to GetRawData.
        /// </summary>
        private DataRow dwUI;
        private YARNSTOCKReport m_rpt;

        public DataRow dwVKPOS;
        /// <summary>
        /// True only while btnRegenerateLastInv_Click runs its query; copied into m_Data before
        /// each query.
        /// </summary>
        bool flagRegenerateLastMonthData;
        private DataTable tableUI;
        private string LASTINVDATE;
        private DatePicker dateChooser;
        #endregion

        #region Excel参数
        private ExcelX.ExcelLib.ExcelAgent m_exAgent;
        #endregion Excel参数

        public YARNSTOCK()
        {
            InitializeComponent();

            this.Name = "纱线总库存";
            this.Title = "纱线总库存";
        }

        /// <summary>
        /// Expects "OracleDB" and "proxy" entries in the dictionary. A missing key or wrong type
        /// throws, which is caught and logged, leaving the connection, proxy and tableUI null, so
        /// later queries fail.
        /// </summary>
        public override void SetUp(Dictionary<string, object> dicParamater)
        {
            try
            {
                base.SetUp(dicParamater);
                this.InitializeComponent();

                this.dicParamater = dicParamater;
                OracleDB = (System.Data.OracleClient.OracleConnection)dicParamater["OracleDB"];
                proxy = (IntexReptServBLClient)dicParamater["proxy"];
                orlReadCommand = OracleDB.CreateCommand();
                orlReadCommand.Parameters.Add("OrdNum", OracleType.NVarChar).Value = "";

                m_Data = new YARNSTOCKData();
                m_Data.OracleDB = OracleDB;
                m_Data.proxy = proxy;

                // These column names must match the keys btnQuery_Click writes and GetRawData
                // reads from dwUI.
                tableUI = new DataTable("UIData");
                tableUI.Columns.Add("LOT", typeof(string));
                tableUI.Columns.Add("BATCH", typeof(string));
                tableUI.Columns.Add("ART", typeof(string));
                tableUI.Columns.Add("VAR", typeof(string));
                tableUI.Columns.Add("FARBE", typeof(string));
                tableUI.Columns.Add("BEZ", typeof(string));

                flagRegenerateLastMonthData = false;

            }
            catch (System.Exception ex)
            {
                Tracer.Error(ex.StackTrace, ex);
            }
        }

        #region 事件
        /// <summary>
        /// Clears the cached dataset, copies the trimmed filters into dwUI, runs the query and
        /// rebinds the grid; any failure, including a null dwUI when the window never loaded, is
        /// logged and the grid keeps its previous source.
        /// </summary>
        private void btnQuery_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                finishedcount = 0;
                this.setUI.Clear();
                this.setUI.AcceptChanges();

                string LOT = txtLOT.Text.Trim();
                // Pads the batch to seven characters, so "123" becomes "0000123" and an empty box
                // becomes "0000000", which the SQL treats as no batch filter.
                string BATCH = m_Data.Right("0000000" + txtBATCH.Text.Trim(), 7);
                string ART = txtArt.Text.Trim();
                string VAR = txtVar.Text.Trim();
                string FARBE = txtFarbe.Text.Trim();
                string BEZ = txtBEZ.Text.Trim();

                //将画面输入参数赋给dwUI的相应参数
                dwUI["LOT"] = LOT;
                dwUI["BATCH"] = BATCH;
                dwUI["ART"] = ART;
                dwUI["VAR"] = VAR;
                dwUI["FARBE"] = FARBE;
                dwUI["BEZ"] = BEZ;

                // Copied before BuildWBBST so the data object sees the flag for this one query
                // only.
                m_Data.flagRegenerateLastMonthData = flagRegenerateLastMonthData;
                using (new LongOperation(this, "读取符合条件的记录"))
                {
                    setResult = m_Data.BuildWBBST(dwUI);

                    //缓存设置        
                    this.setUI.Merge(setResult);
                    totalrecord = this.setUI.ABPOS.Rows.Count;

                    MasterDg.DataContext = this.setUI.Tables["YARNSTOCK"];
                }

            }
            catch (System.Exception ex)
            {
                Tracer.Error(ex.StackTrace, ex);
            }
        }

        /// <summary>
        /// dwUI depends on tableUI from SetUp; if SetUp failed, NewRow throws here and is logged,
        /// and every later query fails on the null dwUI.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                dateChooser = (DatePicker)this.FindName("DateChooser");

                this.setUI = (INTEXDataSet)TryFindResource("iNTEXDataSet");
                dwUI = tableUI.NewRow();
            }
            catch (System.Exception ex)
            {
                Tracer.Error(ex.StackTrace, ex);
            }
        }

        public void ItemsControls_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            DataRowView SelectItem = null;

            try
            {
                ItemsControl itemsControl = sender as ItemsControl;                           //要绑定的控件
                ICollectionView itemsView = CollectionViewSource.GetDefaultView(itemsControl.ItemsSource);   //要绑定的数据
                if (e.AddedItems.Count > 0)
                {
                    SelectItem = e.AddedItems[0] as DataRowView;

                }

            }
            catch (System.Exception ex)
            {
                Tracer.Error(ex.StackTrace, ex);
            }

        }

        private void Date_GotFocus(object sender, RoutedEventArgs e)
        {

        }

        /// <summary>
        /// Each report button passes a different mode string to GenerateReport, which stores it in
        /// the report's PrintType: "JustExcel" here, "DirectPrint" for Print and "OpenExcel" for
        /// Preview. Only this handler catches exceptions from GenerateReport.
        /// </summary>
        private void btnReport_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string FileType = "JustExcel";

                GenerateReport(FileType);
            }
            catch (System.Exception ex)
            {
                Tracer.Error(ex.StackTrace, ex);
            }
        }

        private void btnPrint_Click(object sender, RoutedEventArgs e)
        {
            string FileType = "DirectPrint";

            GenerateReport(FileType);
        }

        private void btnPrintPreview_Click(object sender, RoutedEventArgs e)
        {
            string FileType = "OpenExcel";

            GenerateReport(FileType);
        }

        /// <summary>
        /// Re-reads only the LOT box; the rows written come from setUI as left by the last query,
        /// so with no query yet the sheet gets no data rows.
        /// </summary>
        public void GenerateReport(string PrintType)
        {
            Process[] s = Process.GetProcessesByName("EXCEL");

            string LOT = txtLOT.Text.Trim();

            using (new LongOperation(this, "读取符合条件的记录"))
            {
                // The report constructor reads dicParamater["LOT"], so this key must be set before
                // it runs or a KeyNotFoundException escapes.
                dicParamater["LOT"] = LOT;
                m_DataX = new YARNSTOCKData(dicParamater);
                // The hidden agent from m_DataX is handed to the report below, so the report
                // writes into that same Excel instance.
                m_DataX.exAgent._app.Visible = false;

                m_DataX.OracleDB = OracleDB;
                m_DataX.proxy = proxy;

                m_rpt = new YARNSTOCKReport(dicParamater);

                //可直接读取记录                
                m_rpt.dsSource = setUI;
                m_rpt.PrintType = PrintType;
                m_rpt.exAgent = m_DataX.exAgent;

                // "EXCEL" becomes fileType and is forwarded to the base class; the print mode
                // travels separately in PrintType.
                m_rpt.WriteExcelReport("EXCEL");
            }
        }

        private void txt_KeyDown(object sender, KeyEventArgs e)
        {
            TextBox tb = sender as TextBox;
        }

        /// <summary>
        /// The query runs synchronously between the two assignments, and btnQuery_Click catches its
        /// own exceptions, so the flag is always reset afterwards.
        /// </summary>
        private void btnRegenerateLastInv_Click(object sender, RoutedEventArgs e)
        {
            flagRegenerateLastMonthData = true;

            this.btnQuery_Click(null, null);

            flagRegenerateLastMonthData = false;
        }

        private void SUMDataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            
        }
        #endregion
    }

    /// <summary>
    /// Query side of the report: GetRawData builds and runs the stock SQL, and BuildWBBST wraps it
    /// with progress events.
    /// </summary>
    public class YARNSTOCKData : BaseFunction
    {
        public bool flagRegenerateLastMonthData;
        List<WGSummary> ListWGSummary;

        public int ThreadCount;

        string OrderNum;
        private ArrayList ListTris = new ArrayList();
        private string TrisInclude = "";

        DataTable tbWGSummary;

        #region 表、视图结构

        /// <summary>
        /// Only this constructor builds tbWGSummary; instances made with the dictionary constructor
        /// leave it null.
        /// </summary>
        public YARNSTOCKData()
        {
            tbWGSummary = new DataTable("WGGSUM");
            tbWGSummary.Columns.Add("ARTICLE", typeof(string));
            tbWGSummary.Columns.Add("WBBDPART", typeof(string));
            tbWGSummary.Columns.Add("FACTORY", typeof(string));
            tbWGSummary.Columns.Add("WBEWMTR", typeof(double));
            tbWGSummary.Columns.Add("PCNUM", typeof(int));
        }
        #endregion

        /// <summary>
        /// GenerateReport creates instances this way and then takes exAgent from them.
        /// </summary>
        public YARNSTOCKData(Dictionary<string, object> DicGlobalPara)
            : base(DicGlobalPara)
        {
        }
        //读取订单原始数据
        public DataSet GetRawData(DataRow dwUI)
        {
            DataSet setRawData = new DataSet();
            DataSet setData = new DataSet();
            DataSet setQA = new DataSet();
            DataSet setFormTrans = new DataSet();
            DataTable tb = null;

            string LOT = dwUI["LOT"].ToString();
            string BATCH = dwUI["BATCH"].ToString();
            string ART = dwUI["ART"].ToString();
            string VAR = dwUI["VAR"].ToString();
            string FARBE = dwUI["FARBE"].ToString();
            string BEZ = dwUI["BEZ"].ToString();

            try
            {
                //读取GLLG GPDAT，注意明细与汇总
                System.Data.OracleClient.OracleCommand orlCommand = this.OracleDB.CreateCommand();
                // Each text filter is wrapped as LIKE '%value%', so an empty value matches any
                // non-null column. Batch must match exactly unless it is "0000000". Only stock
                // with GLLO 'HL' and GLLB starting with '1' or equal to 'JS' or 'EX' is kept. WEI
                // is GLBSTNET divided by 1000, and ALLWEI sums (ZUEINTKG - ZUENTNKG) * 0.001 over
                // ZUTEI rows whose ZUERLKZ is not 'J', with NVL turning no match into 0. The outer
                // query groups identical descriptive rows and sums both weights: inner rows of
                // 1500 and 500 become one row with WEI 2. Rows are sorted by ART, GLLB, GLLP.
                orlCommand.CommandText =
                    "SELECT GPEINDAT,CODE,GLLB,GLLP,ART,VAR,DES,BEZ,FARBE,COLOR,LIEFNR,  SUPPLIER,BATCH,SUPPLIERBATCH,LOT,SUM(WEI) AS WEI,SUM(NVL(ALLWEI,0)) AS ALLWEI,REMARK   FROM ( SELECT B.GPEINDAT,TRIM(C.GSAGARNNR) AS CODE,A.GLLB ,A.GLLP,  B.GPGART AS ART,B.GPGVAR AS VAR,  TRIM(C.GSHANDLNR) AS DES,TRIM(C.GSGARNBEZ) AS BEZ,  B.GPGFARBE AS FARBE,TRIM(D.GSCBEZ) AS COLOR,  B.GPLIEFNR AS LIEFNR,TRIM(E.LSNAME1) AS SUPPLIER,  B.GPPARTIE AS BATCH,B.GPSPPART AS SUPPLIERBATCH,B.GPFBPART AS LOT,  A.GLLBEHI,A.GLBSTNET/1000 AS WEI,  (SELECT SUM(T.ZUEINTKG-T.ZUENTNKG)*0.001 FROM ZUTEI T   WHERE T.ZUPARTIE = A.GLPARTIE AND T.ZUPARTIEKZ = A.GLPARTIEKZ   AND T.ZULBEHI = A.GLLBEHI AND T.ZUERLKZ<>'J') AS ALLWEI,TRIM(B.GPBEM1)||' '||TRIM(B.GPBEM2) AS REMARK    FROM GLLG A, GPDAT B, GSDAT C, GSCOLOR D, LIEFDAT E   WHERE A.GLMANDANT = B.GPMANDANT AND A.GLPARTIE = B.GPPARTIE     AND A.GLPARTIEKZ = B.GPPARTIEKZ AND B.GPMANDANT = C.GSMANDANT    AND B.GPGART = C.GSART AND B.GPGVAR = C.GSVAR     AND B.GPMANDANT = D.GSCMANDANT(+) AND B.GPGART = D.GSCART(+)     AND B.GPGVAR = D.GSCVAR(+) AND B.GPGFARBE = D.GSCFARBE(+)     AND B.GPMANDANT = E.LSMANDANT(+) AND B.GPLIEFNR = E.LSLIEFNR(+)     AND B.GPSPPART LIKE '%' || :P_LOT || '%' AND (B.GPPARTIE = :P_BATCH OR :P_BATCH = '0000000')  AND C.GSGARNBEZ LIKE '%' || :P_BEZ || '%' AND B.GPGART LIKE '%' || :P_ART || '%'  AND B.GPGVAR LIKE '%' || :P_VAR || '%' AND B.GPGFARBE LIKE '%' || :P_FARBE || '%'     AND A.GLLO = 'HL' AND (A.GLLB LIKE '1%' OR A.GLLB IN ('JS','EX'))  )T GROUP BY GPEINDAT,CODE,GLLB,GLLP,ART,VAR,DES,BEZ,FARBE,COLOR,LIEFNR,  SUPPLIER,BATCH,SUPPLIERBATCH,LOT,REMARK ORDER BY 5,3,4 ";
                // Parameters are bound by name, so :P_BATCH, used twice in the SQL, needs only
                // this one entry.
                orlCommand.Parameters.Add("P_LOT", OracleType.NVarChar).Value = LOT;
                orlCommand.Parameters.Add("P_BATCH", OracleType.NVarChar).Value = BATCH;
                orlCommand.Parameters.Add("P_BEZ", OracleType.NVarChar).Value = BEZ;
                orlCommand.Parameters.Add("P_ART", OracleType.NVarChar).Value = ART;
                orlCommand.Parameters.Add("P_VAR", OracleType.NVarChar).Value = VAR;
                orlCommand.Parameters.Add("P_FARBE", OracleType.NVarChar).Value = FARBE;

                setData = this.Connect2Proxy(orlCommand);
                // Guards against the proxy returning a DataSet with no tables.
                if (setData.Tables.Count > 0)
                {
                    tb = setData.Tables[0];
                    // FillInExcelData, the grid binding and btnQuery_Click all look the table up
                    // by this name.
                    tb.TableName = "YARNSTOCK";
                    this.SetDefault(tb);

                    string COLUMNNAME = "";
                    foreach (System.Data.DataRow dw in tb.Rows)
                    {
                        #region
                        COLUMNNAME = "DES";
                        // Maps each character back to one byte through ISO-8859-1 and reads the
                        // bytes as GB2312, turning GB2312 text that arrived as Latin-1 characters
                        // into proper Chinese; characters above U+00FF would become '?'. The same
                        // step repeats for BEZ, COLOR, SUPPLIER and REMARK, each value also
                        // trimmed.
                        byte[] bytes = System.Text.Encoding.GetEncoding("ISO-8859-1").GetBytes(dw[COLUMNNAME].ToString().Trim());
                        string text = System.Text.Encoding.GetEncoding("gb2312").GetString(bytes);
                        dw[COLUMNNAME] = text;
                        #endregion

                        #region
                        COLUMNNAME = "BEZ";
                        bytes = System.Text.Encoding.GetEncoding("ISO-8859-1").GetBytes(dw[COLUMNNAME].ToString().Trim());
                        text = System.Text.Encoding.GetEncoding("gb2312").GetString(bytes);
                        dw[COLUMNNAME] = text;
                        #endregion

                        #region
                        COLUMNNAME = "COLOR";
                        bytes = System.Text.Encoding.GetEncoding("ISO-8859-1").GetBytes(dw[COLUMNNAME].ToString().Trim());
                        text = System.Text.Encoding.GetEncoding("gb2312").GetString(bytes);
                        dw[COLUMNNAME] = text;
                        #endregion

                        #region
                        COLUMNNAME = "SUPPLIER";
                        bytes = System.Text.Encoding.GetEncoding("ISO-8859-1").GetBytes(dw[COLUMNNAME].ToString().Trim());
                        text = System.Text.Encoding.GetEncoding("gb2312").GetString(bytes);
                        dw[COLUMNNAME] = text;
                        #endregion

                        #region
                        COLUMNNAME = "REMARK";
                        bytes = System.Text.Encoding.GetEncoding("ISO-8859-1").GetBytes(dw[COLUMNNAME].ToString().Trim());
                        text = System.Text.Encoding.GetEncoding("gb2312").GetString(bytes);
                        dw[COLUMNNAME] = text;
                        #endregion
                    }

                    //合并表
                    setRawData.Merge(setData);
                }

            }
            catch (System.Exception ex)
            {
                Tracer.Error(ex.StackTrace, ex);
            }
            return setRawData;
        }

        /// <summary>
        /// Raises a progress start event, fetches the rows and copies them into a new DataSet. If
        /// an exception is thrown, the end event is not raised and an empty or partial set is
        /// returned.
        /// </summary>
        public DataSet BuildWBBST(DataRow dwUI) //初始化相关报表数据
        {
            string state = "查询完成";

            DataSet set = new DataSet();

            DataSet setRawData = new DataSet();

            try
            {
                EventDispatcher.Instance.RaiseStatus("查询开始", StatusEventType.PROGRESS_START);
                setRawData = GetRawData(dwUI);

                //merge
                set.Merge(setRawData);

                EventDispatcher.Instance.RaiseStatus(state, StatusEventType.PROGRESS_END);
            }
            catch (System.Exception ex)
            {
                Tracer.Error(ABPOS + ex.StackTrace, ex);
            }

            return set;
        }
    }

    /// <summary>
    /// 报表
    /// </summary>
    public class YARNSTOCKReport : BaseReport
    {
        string LOT;
        #region 定义全局变量

        string strCompany = "ZENVAREL";
        string strExcelFile = "";
        string sheetName = "";
        string Standard = "YARNSTOCK";
        string filePath = @"C:\intex.w\Report\" + @"ZENVAREL\" + @"ZENVARELPlanningReport.xls";
        #endregion


        public YARNSTOCKReport()
        { }

        /// <summary>
        /// Requires "LOT", "Company" and "ExcelFile" in the dictionary; a missing key throws out of
        /// GenerateReport. The column names below are added to the inherited columns list.
        /// </summary>
        public YARNSTOCKReport(Dictionary<string, object> dicParamater)
            : base(dicParamater)
        {
            LOT = dicParamater["LOT"].ToString().Trim();
            strCompany = dicParamater["Company"].ToString().Trim();
            strExcelFile = dicParamater["ExcelFile"].ToString().Trim();

            // Overrides the value just read from the dictionary; WriteExcelReport sets
            // strExcelFile again before opening.
            strExcelFile = "ZENVAREL\\ZENVARELPlanningReport.xls";

            //多个sheet 和总体sheet的基本数据开列 相同,列出
            columns.Add("BMBEM");
            columns.Add("GABART");
            columns.Add("GABVAR");
            columns.Add("GABFARBE");
            columns.Add("GPPARTIE");
            columns.Add("GPSPPART");
            columns.Add("GPFBPART");
            columns.Add("LSNAME1");
        }

        /// <summary>
        /// 将查询的数据写入Excel
        /// </summary>
        /// <param name="columns"></param>
        /// <param name="setSoruce"></param>
        public void FillInExcelData(ArrayList columns, DataSet setSoruce, int xStart = 2, int yStart = 1)
        {
            try
            {
                int startRow = xStart;
                int startColumn = yStart;

                DataTable tb = setSoruce.Tables["YARNSTOCK"];
                
                foreach (System.Data.DataRow dw in tb.Rows)
                {
                    startColumn = yStart;
                    foreach (System.Data.DataColumn dc in tb.Columns)
                    {
                        this.exAgent.SetCellValue(startRow, 1, dw["GPEINDAT"].ToString(), false);
                        this.exAgent.SetCellValue(startRow, 2, dw["CODE"].ToString(), false);
                        this.exAgent.SetCellValue(startRow, 3, dw["GLLB"].ToString(), false);
                        this.exAgent.SetCellValue(startRow, 4, dw["GLLP"].ToString(), false);
                        this.exAgent.SetCellValue(startRow, 5, dw["ART"].ToString(), false);
                        this.exAgent.SetCellValue(startRow, 6, dw["VAR"].ToString(), false);
                        this.exAgent.SetCellValue(startRow, 7, dw["DES"].ToString(), false);
                        this.exAgent.SetCellValue(startRow, 8, dw["BEZ"].ToString(), false);
                        this.exAgent.SetCellValue(startRow, 9, dw["FARBE"].ToString(), false);
                        this.exAgent.SetCellValue(startRow, 10, dw["COLOR"].ToString(), false);
                        this.exAgent.SetCellValue(startRow, 11, dw["SUPPLIER"].ToString(), false);
                        this.exAgent.SetCellValue(startRow, 12, dw["BATCH"].ToString(), false);
                        this.exAgent.SetCellValue(startRow, 13, dw["SUPPLIERBATCH"].ToString(), false);
                        this.exAgent.SetCellValue(startRow, 14, dw["LOT"].ToString(), false);
                        this.exAgent.SetCellValue(startRow, 15, dw["WEI"].ToString(), false);
                        this.exAgent.SetCellValue(startRow, 16, dw["ALLWEI"].ToString(), false);
                        this.exAgent.SetCellValue(startRow, 18, dw["REMARK"].ToString(), false);
                    }
                    // One sheet row per DataRow, whatever the column count.
                    startRow += 1;
                }
            }

            catch (System.Exception ex)
            {
                Tracer.Error(ex.StackTrace, ex);
            }
        }

        private void HideNullRows()
        {
            int NullRows;
            int FirstRow, LastRow, NullSumColumn, lineCounter, LineMax;
            object value;
            try
            {
                NullRows = 0;
                FirstRow = 3;
                LastRow = 49;
                NullSumColumn = 5;
                LineMax = 6;

                value = exAgent.GetCellValue(1, 1);
                lineCounter = FirstRow;
                while (lineCounter <= LastRow)
                {
                    value = exAgent.GetRangeValue(lineCounter, lineCounter, NullSumColumn, LineMax).Trim();
                    if ((string)value == "0")
                    {
                        NullRows++;
                        exAgent.HideRows(lineCounter, NullSumColumn, lineCounter, LineMax);
                    }

                    lineCounter++;
                }
            }
            catch (System.Exception ex)
            {
                Tracer.Error(ex.StackTrace, ex);
            }
        }
        private void ExportData(DataTable tb, string filepath)
        {
            try
            {
                CollectionRenderProperties.ExportTo(tb, ExportToFormat.EXCEL2007, filepath);
                System.Diagnostics.Process.Start("EXCEL.EXE", filepath);

            }
            catch (System.Exception ex)
            {
                Tracer.Error(ex.StackTrace, ex);
            }
        }

        /// <summary>
        /// 此处为生成报表的Excel数据，需要Etity or DataSet 供查询条件使用
        /// </summary>
        /// <param name="fileType"></param> 
        public override void WriteExcelReport(string fileType)
        {
            string fullPath = "";
            string sheetName = "";
            string sheetTemp = "YARNSTOCK";
            strExcelFile = "ZENVAREL\\ZENVARELInventory.xls";

            // This assignment decides the template opened, replacing whatever the constructor
            // stored.
            string strExcelFile1 = @"C:\intex.w\Report\" + strExcelFile;
            exAgent.Open(strExcelFile1);
            exAgent.Company = strCompany;
            exAgent.strExcelFile = strExcelFile;

            // Month and day are not zero-padded, so single-digit months or days give a shorter
            // name, and some different dates produce the same name.
            string fileTime = DateTime.Now.Year.ToString() + DateTime.Now.Month.ToString() + DateTime.Now.Day.ToString();
            fullPath = "Planning\\" + "纱线总库存" + fileTime + ".xls";
            // The current short time with colons removed, such as "1405" for 14:05, so two reports
            // in the same minute get the same sheet name; the exact format follows the current
            // culture.
            sheetName = DateTime.Now.ToShortTimeString().Replace(":", "");
            exAgent.CreateNewSheet(fullPath, sheetTemp, sheetName, "", ""); //创建新的sheet

            FillInExcelData(columns, dsSource, 3, 1);

            //打印和预览
            base.WriteExcelReport(fileType);
        }

    }
}
