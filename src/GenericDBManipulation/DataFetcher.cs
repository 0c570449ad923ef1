/*
 * Holds one ADO.NET connection, opened in the constructor from a named connection string whose
 * providerName picks the provider. ExecuteTable runs text queries on it until CloseConnection.
 * Query errors don't throw: they set nErrStatus to -1 and strErrMessage and return the table as
 * filled so far.
 */
using System;
using System.Configuration;
using System.Data;
using System.Data.Common;

namespace GenericDBManipulation
{
    public class DataFetcher
    {
        private DbProviderFactory objFactory;
        private DbConnection objConnection;

        public DataFetcher(string strConnectionName)
        {
            // An unknown name gives null here and a NullReferenceException on the next line; the
            // constructor lets this error and open failures out.
            ConnectionStringSettings objSettings = ConfigurationManager.ConnectionStrings[strConnectionName];
            objFactory = DbProviderFactories.GetFactory(objSettings.ProviderName);
            objConnection = objFactory.CreateConnection();
            objConnection.ConnectionString = objSettings.ConnectionString;
            objConnection.Open();
        }

        public DataTable ExecuteTable(string strQuery, ref int nErrStatus, ref string strErrMessage, int nCommandTimeout)
        {
            DataTable dtResult = new DataTable();
            try
            {
                using (DbCommand objCommand = objConnection.CreateCommand())
                using (DbDataAdapter objAdapter = objFactory.CreateDataAdapter())
                {
                    objCommand.CommandText = strQuery;
                    if (nCommandTimeout > 0)
                    {
                        objCommand.CommandTimeout = nCommandTimeout;
                    }
                    objAdapter.SelectCommand = objCommand;
                    objAdapter.Fill(dtResult);
                }
                // Reset on success so the values from an earlier failed call don't linger.
                nErrStatus = 0;
                strErrMessage = string.Empty;
            }
            catch (Exception ex)
            {
                nErrStatus = -1;
                strErrMessage = ex.Message;
            }
            return dtResult;
        }

        /// <summary>
        /// A second call does nothing; ExecuteTable afterwards hits a null connection and reports
        /// status -1.
        /// </summary>
        public void CloseConnection()
        {
            if (objConnection != null)
            {
                objConnection.Close();
                objConnection.Dispose();
                objConnection = null;
            }
        }
    }
}
