/*
 * Entity Framework 6 code-based configuration that wires in SQLite. Connections are created as
 * SQLite connections, and the SQLite ADO.NET and EF6 factories and provider services are
 * registered under both invariant names. A resolver maps a live connection back to its provider
 * factory.
 */
using System;
using System.Data.Common;
using System.Data.Entity;
using System.Data.Entity.Core.Common;
using System.Data.Entity.Core.EntityClient;
using System.Data.Entity.Infrastructure;
using System.Data.SQLite;
using System.Data.SQLite.EF6;
using System.Reflection;

namespace ValvaVo
{
    /// <summary>
    /// Support pour SQLite dans le modèle
    /// </summary>
    public class SQLiteConnectionFactory : IDbConnectionFactory
    {
        /// <summary>
        /// Crée une connexion à partir d'une chaîne de connexion
        /// </summary>
        /// <param name="nameOrConnectionString"></param>
        /// <returns></returns>
        public DbConnection CreateConnection(string nameOrConnectionString)
        {
            // The argument is passed straight to SQLiteConnection as its connection string.
            return new SQLiteConnection(nameOrConnectionString);
        }
    }

    /// <summary>
    /// Support pour SQLite dans le modèle
    /// </summary>
    /// <remarks>DbContext code based, SQLite</remarks>
    public class SQLiteConfiguration : DbConfiguration
    {
        /// <summary>
        /// Constructeur du support de SQLite
        /// </summary>
        public SQLiteConfiguration()
        {
            SetDefaultConnectionFactory(new SQLiteConnectionFactory());
            SetProviderFactory("System.Data.SQLite.EF6", SQLiteProviderFactory.Instance);
            SetProviderFactory("System.Data.SQLite", SQLiteFactory.Instance);

            // Tries a normal lookup first; if that returns null, the second call, case-insensitive
            // and with throwOnError set, raises an error instead of continuing with null.
            var type = Type.GetType("System.Data.SQLite.EF6.SQLiteProviderServices, System.Data.SQLite.EF6") ?? Type.GetType("System.Data.SQLite.EF6.SQLiteProviderServices, System.Data.SQLite.EF6", true, true);
            // The provider services singleton is reached through its non-public static Instance
            // field. If that field is absent, no provider services are registered and no error is
            // raised.
            var field = type.GetField("Instance", BindingFlags.NonPublic | BindingFlags.Static);
            if (field != null) SetProviderServices("System.Data.SQLite", (DbProviderServices)field.GetValue(null));
            if (field != null) SetProviderServices("System.Data.SQLite.EF6", (DbProviderServices)field.GetValue(null));
            SetProviderFactoryResolver(SQLiteDbProviderFactoryResolver.Instance);
        }
    }

    public class SQLiteDbProviderFactoryResolver : IDbProviderFactoryResolver
    {
        /// <summary>
        /// Private so that Instance is the only object of this class.
        /// </summary>
        private SQLiteDbProviderFactoryResolver()
        {
        }

        public static readonly SQLiteDbProviderFactoryResolver Instance = new SQLiteDbProviderFactoryResolver();
        public System.Data.Common.DbProviderFactory ResolveProviderFactory(System.Data.Common.DbConnection connection)
        {
            // A SQLiteConnection maps to the EF6 SQLite factory, an EntityConnection to the Entity
            // factory, and anything else to null.
            if (connection is SQLiteConnection)
                return SQLiteProviderFactory.Instance;
            else if (connection is EntityConnection)
                return EntityProviderFactory.Instance;
            else
                return null;
        }
    }
}
