// Stand-in for Enterprise Library's Microsoft.Practices.EnterpriseLibrary.Data.Database (not served on NuGet):
// ExecuteDataSet runs a stored procedure with positional values, its parameters derived by MySqlConnector,
// and returns every result set.
using System;
using System.Data;
using System.Data.Common;
using MySqlConnector;

namespace Microsoft.Practices.EnterpriseLibrary.Data
{
    public class Database
    {
        private readonly string connectionString;
        private readonly DbProviderFactory factory;

        public Database(string connectionString, DbProviderFactory factory)
        {
            this.connectionString = connectionString;
            this.factory = factory;
        }

        public DataSet ExecuteDataSet(string storedProcedureName, params object[] parameterValues)
        {
            using (DbConnection connection = factory.CreateConnection())
            using (DbCommand command = connection.CreateCommand())
            using (DbDataAdapter adapter = factory.CreateDataAdapter())
            {
                connection.ConnectionString = connectionString;
                connection.Open();
                command.CommandType = CommandType.StoredProcedure;
                command.CommandText = storedProcedureName;
                MySqlCommandBuilder.DeriveParameters((MySqlCommand)command);

                // Values go in by position with no count check, unlike Enterprise Library, which
                // throws when values and stored procedure parameters differ in number.
                for (int index = 0; index < parameterValues.Length; index++)
                {
                    command.Parameters[index].Value = parameterValues[index] ?? DBNull.Value;
                }

                adapter.SelectCommand = command;
                DataSet dataSet = new DataSet();
                adapter.Fill(dataSet);
                return dataSet;
            }
        }
    }
}
