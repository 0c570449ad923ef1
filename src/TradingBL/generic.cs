/*
 * Runs a stored procedure on a named connection string, binding each KeyVal as a named string
 * parameter, and returns all result sets in a DataSet typed as object. Errors are not caught here,
 * so they reach the caller.
 */
using System.Configuration;
using System.Data;
using System.Data.Common;
using Modals;

namespace TradingBL
{
    public static class generic
    {
        public static object ExecuteSP(string connectionName, string procedure, KeyVal[] parameters, string returnType)
        {
            ConnectionStringSettings settings = ConfigurationManager.ConnectionStrings[connectionName];
            DbProviderFactory factory = DbProviderFactories.GetFactory(settings.ProviderName);
            using (DbConnection connection = factory.CreateConnection())
            {
                connection.ConnectionString = settings.ConnectionString;
                using (DbCommand command = connection.CreateCommand())
                {
                    command.CommandType = CommandType.StoredProcedure;
                    command.CommandText = procedure;
                    // A null array throws NullReferenceException; an empty one calls the procedure
                    // without parameters.
                    foreach (KeyVal keyVal in parameters)
                    {
                        DbParameter parameter = command.CreateParameter();
                        parameter.ParameterName = keyVal.Key;
                        parameter.Value = keyVal.Value;
                        command.Parameters.Add(parameter);
                    }
                    DataSet ds = new DataSet();
                    DbDataAdapter adapter = factory.CreateDataAdapter();
                    adapter.SelectCommand = command;
                    // Fill opens the closed connection itself and closes it again, so no Open call
                    // is needed.
                    adapter.Fill(ds);
                    return ds;
                }
            }
        }
    }
}
