// Stand-in for Enterprise Library's Microsoft.Practices.EnterpriseLibrary.Data.DatabaseFactory (not served on NuGet):
// the database of a named connection string, whose providerName picks the ADO.NET provider.
using System.Configuration;
using System.Data.Common;

namespace Microsoft.Practices.EnterpriseLibrary.Data
{
    public static class DatabaseFactory
    {
        public static Database CreateDatabase(string name)
        {
            ConnectionStringSettings settings = ConfigurationManager.ConnectionStrings[name];
            return new Database(settings.ConnectionString, DbProviderFactories.GetFactory(settings.ProviderName));
        }
    }
}
