// Stand-in for Enterprise Library's Microsoft.Practices.EnterpriseLibrary.Data.Database (not served on NuGet):
// ExecuteDataSet runs a stored procedure with positional values, its parameters derived by the provider's
// command builder (MySqlConnector's here), and returns every result set.
using System;
using System.Data;
using System.Data.Common;
using System.Reflection;
using System.Runtime.ExceptionServices;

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
                DeriveParameters(command);

                int index = 0;
                foreach (DbParameter parameter in command.Parameters)
                {
                    if (parameter.Direction != ParameterDirection.Input && parameter.Direction != ParameterDirection.InputOutput)
                    {
                        continue;
                    }
                    if (index >= parameterValues.Length)
                    {
                        throw new InvalidOperationException("The number of parameters does not match number of values for stored procedure " + storedProcedureName + ".");
                    }
                    parameter.Value = parameterValues[index++] ?? DBNull.Value;
                }
                if (index != parameterValues.Length)
                {
                    throw new InvalidOperationException("The number of parameters does not match number of values for stored procedure " + storedProcedureName + ".");
                }

                adapter.SelectCommand = command;
                DataSet dataSet = new DataSet();
                adapter.Fill(dataSet);
                return dataSet;
            }
        }

        private void DeriveParameters(DbCommand command)
        {
            DbCommandBuilder builder = factory.CreateCommandBuilder();
            MethodInfo derive = builder.GetType().GetMethod("DeriveParameters", BindingFlags.Public | BindingFlags.Static, null, new[] { command.GetType() }, null);
            if (derive == null)
            {
                throw new NotSupportedException(builder.GetType().FullName + " has no DeriveParameters(" + command.GetType().Name + ").");
            }
            try
            {
                derive.Invoke(null, new object[] { command });
            }
            catch (TargetInvocationException ex)
            {
                ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
            }
        }
    }
}
