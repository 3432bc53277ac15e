/*
 * Entity Framework context over a SQLite file at DatabasePath, which is read again each time a
 * context is built. Construction opens a connection through OpenConnection, which runs the
 * embedded schema script when the file holds no tables, then closes the connection and passes it
 * to the base class, which owns it and disposes it with the context. The static constructor
 * switches off EF's initializer, so only that script ever shapes the schema.
 */
using System;
using System.Data.Entity;
using System.Data.SQLite;
using System.IO;
using System.Reflection;

namespace ValvaVo
{
    /// <summary>
    /// Contexte du catalogue (SQLite)
    /// </summary>
    [DbConfigurationType(typeof(SQLiteConfiguration))]
    public class ModelContext : DbContext
    {
        /// <summary>
        /// Fichier de la base, par défaut à côté de ValvaVo.dll
        /// </summary>
        public static string DatabasePath { get; set; } =
            Path.Combine(Path.GetDirectoryName(typeof(ModelContext).Assembly.Location) ?? string.Empty, "ValvaVo.sqlite");

        static ModelContext()
        {
            Database.SetInitializer<ModelContext>(null);
        }

        /// <summary>
        /// Ouvre la base; un nouveau fichier reçoit le schéma livré avec le code
        /// </summary>
        public ModelContext() : base(OpenConnection(), true)
        {
        }

        public DbSet<AttributeType> AttributeTypes { get; set; }
        public DbSet<Attribute> Attributes { get; set; }
        public DbSet<FeatureType> FeatureTypes { get; set; }
        public DbSet<Feature> Features { get; set; }
        public DbSet<Layer> Layers { get; set; }
        public DbSet<CableType> CableTypes { get; set; }
        public DbSet<Cable> Cables { get; set; }
        public DbSet<BimLayer> BimLayers { get; set; }
        public DbSet<BimBlock> BimBlocks { get; set; }

        private static SQLiteConnection OpenConnection()
        {
            // SQLite enforces foreign keys per connection, so the flag is set here on every
            // connection; BinaryGUID false stores Guid values as text.
            var conn = new SQLiteConnection(new SQLiteConnectionStringBuilder { DataSource = DatabasePath, ForeignKeys = true, BinaryGUID = false }.ConnectionString);
            conn.Open();
            using (var cmd = conn.CreateCommand())
            {
                cmd.CommandText = "SELECT COUNT(*) FROM sqlite_master WHERE type = 'table'";
                // Any table at all counts as an existing schema, so the script runs only on a file
                // with none; later changes to the script never reach a file that already has
                // tables.
                if (Convert.ToInt64(cmd.ExecuteScalar()) == 0)
                {
                    using (var stream = Assembly.GetExecutingAssembly().GetManifestResourceStream("ValvaVo.Schema.sql"))
                    using (var reader = new StreamReader(stream))
                        cmd.CommandText = reader.ReadToEnd();
                    cmd.ExecuteNonQuery();
                }
            }
            conn.Close();
            return conn;
        }
    }
}
