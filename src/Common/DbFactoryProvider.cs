using System.Data.Common;

namespace Common
{
    /// <summary>
    /// Makes connections and data adapters of the ADO.NET provider registered under the given
    /// invariant name, so the caller's settings choose the database.
    /// </summary>
    public class DbFactoryProvider
    {
        private readonly DbProviderFactory factory;

        public DbFactoryProvider(string providerName)
        {
            this.factory = DbProviderFactories.GetFactory(providerName);
        }

        public DbConnection GetConnection()
        {
            return this.factory.CreateConnection();
        }

        public DbDataAdapter GetDataAdapter()
        {
            return this.factory.CreateDataAdapter();
        }
    }
}
