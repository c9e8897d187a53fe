/*
 * A DataSet that starts with one empty ABPOS table; other tables, such as merged query results,
 * sit beside it.
 */
using System.Data;

namespace ReflectionStudio.Core.Database
{
    /// <summary>
    /// 画面缓存数据集: ABPOS 表, 查询结果并入其旁
    /// </summary>
    public class INTEXDataSet : DataSet
    {
        public INTEXDataSet()
        {
            Tables.Add("ABPOS");
        }

        public DataTable ABPOS
        {
            get { return Tables["ABPOS"]; }
        }
    }
}
