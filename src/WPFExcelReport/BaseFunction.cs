/*
 * A shared base for report data classes. It holds the Oracle connection, the report-server client
 * and an Excel agent, and offers string, default-value and query helpers. Only the dictionary
 * constructor creates exAgent, which starts Excel. Connect2Proxy needs proxy set first.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OracleClient;
using ExcelX.ExcelLib;

namespace WPFExcelReport
{
    /// <summary>
    /// 报表数据的基类
    /// </summary>
    public class BaseFunction
    {
        public OracleConnection OracleDB;
        public IntexReptServBLClient proxy;
        public ExcelAgent exAgent;
        public string ABPOS = "";

        public BaseFunction()
        {
        }

        public BaseFunction(Dictionary<string, object> DicGlobalPara)
        {
            exAgent = new ExcelAgent();
        }

        public string Right(string value, int length)
        {
            // Keeps the last length characters, e.g. Right("00000001234", 7) gives "0001234"; it
            // throws if length exceeds value's length.
            return value.Substring(value.Length - length);
        }

        /// <summary>
        /// 各列的缺省值(文字为空, 数字为0), 并填入空值
        /// </summary>
        public void SetDefault(DataTable tb)
        {
            // Only string, primitive and decimal columns are handled; other columns, e.g.
            // DateTime, keep their nulls.
            foreach (DataColumn dc in tb.Columns)
            {
                if (dc.DataType == typeof(string))
                    dc.DefaultValue = "";
                else if (dc.DataType.IsPrimitive || dc.DataType == typeof(decimal))
                    dc.DefaultValue = Convert.ChangeType(0, dc.DataType);
                else
                    continue;
                foreach (DataRow dw in tb.Rows)
                {
                    if (dw.IsNull(dc))
                        dw[dc] = dc.DefaultValue;
                }
            }
        }

        /// <summary>
        /// 通过报表服务器执行命令
        /// </summary>
        public DataSet Connect2Proxy(OracleCommand orlCommand)
        {
            // Each parameter's name and value go into parallel arrays in the same order, because
            // the service takes plain arrays rather than OracleParameter objects.
            string[] names = new string[orlCommand.Parameters.Count];
            object[] values = new object[names.Length];
            for (int i = 0; i < names.Length; i++)
            {
                names[i] = orlCommand.Parameters[i].ParameterName;
                values[i] = orlCommand.Parameters[i].Value;
            }
            return proxy.GetData(orlCommand.CommandText, names, values);
        }
    }
}
