// Replacement for the IntexReptServ report server: hosts IIntexReptServBL on basicHttpBinding at the address
// of its App.config and runs each query on PostgreSQL (intex.sql) in place of the INTEX Oracle database:
// Oracle's (+) outer-join marks are taken out, parameters are bound by name, and column names come back
// upper-case as Oracle gives them. Run it with mono; it serves until it is stopped.
using System;
using System.Configuration;
using System.Data;
using System.ServiceModel;
using System.Threading;
using Npgsql;
using WPFExcelReport;

namespace IntexReptServ
{
    public class IntexReptServBL : IIntexReptServBL
    {
        public DataSet GetData(string sql, string[] names, object[] values)
        {
            DataSet set = new DataSet();
            using (NpgsqlConnection connection = new NpgsqlConnection(ConfigurationManager.ConnectionStrings["intex"].ConnectionString))
            using (NpgsqlCommand command = new NpgsqlCommand(sql.Replace("(+)", ""), connection))
            {
                for (int i = 0; i < names.Length; i++)
                    command.Parameters.AddWithValue(names[i], values[i]);
                new NpgsqlDataAdapter(command).Fill(set);
            }
            foreach (DataTable table in set.Tables)
                foreach (DataColumn column in table.Columns)
                    column.ColumnName = column.ColumnName.ToUpper();
            return set;
        }

        public static void Main()
        {
            string address = ConfigurationManager.AppSettings["address"];
            ServiceHost host = new ServiceHost(typeof(IntexReptServBL));
            host.AddServiceEndpoint(typeof(IIntexReptServBL), new BasicHttpBinding(), address);
            host.Open();
            Console.WriteLine("IntexReptServ: " + address);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
