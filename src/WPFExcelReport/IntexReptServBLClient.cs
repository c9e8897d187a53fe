/*
 * A WCF contract with one operation, which takes SQL text with parallel arrays of parameter names
 * and values and returns a DataSet, plus its client proxy.
 */
using System.Data;
using System.ServiceModel;
using System.ServiceModel.Channels;

namespace WPFExcelReport
{
    /// <summary>
    /// IntexReptServ 报表服务器: 执行SQL, 返回结果
    /// </summary>
    [ServiceContract]
    public interface IIntexReptServBL
    {
        [OperationContract]
        DataSet GetData(string sql, string[] names, object[] values);
    }

    public class IntexReptServBLClient : ClientBase<IIntexReptServBL>, IIntexReptServBL
    {
        /// <summary>
        /// Without arguments, ClientBase takes its binding and address from the application
        /// configuration file.
        /// </summary>
        public IntexReptServBLClient()
        {
        }

        public IntexReptServBLClient(Binding binding, EndpointAddress remoteAddress)
            : base(binding, remoteAddress)
        {
        }

        public DataSet GetData(string sql, string[] names, object[] values)
        {
            return Channel.GetData(sql, names, values);
        }
    }
}
