/*
 * Maps the paper, paper-name and supplier tables for Entity Framework 6 on SQL Server, where each
 * paper requires one paper name and each paper name requires one supplier.
 */
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Data.Entity.SqlServer;
using Draroza.LorveDor.Telrozo3DataAccess.PersistanceModel;

namespace Draroza.LorveDor.Telrozo3DataAccess
{
    public class Telrozo3DbContext : DbContext
    {
        /// <summary>
        /// Runs once before the first context is used, registering the SQL Server configuration and
        /// turning off database initialization so Entity Framework never creates or alters the
        /// existing schema.
        /// </summary>
        static Telrozo3DbContext()
        {
            DbConfiguration.SetConfiguration(new TelrozoDbConfiguration());

            Database.SetInitializer<Telrozo3DbContext>(null);
        }

        public Telrozo3DbContext()
        {
        }

        /// <summary>
        /// Accepts either a full connection string or the name of one, as DbContext does.
        /// </summary>
        public Telrozo3DbContext(string connectionString)
            : base(connectionString)
        {
        }

        public DbSet<Papper> Papper { get; set; }
        public DbSet<PapperBenämning> PapperBenämning { get; set; }
        public DbSet<PapperLeverantör> PapperLeverantör { get; set; }

        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            base.OnModelCreating(modelBuilder);
            modelBuilder.Entity<Papper>().ToTable("Papper");
            modelBuilder.Entity<PapperBenämning>().ToTable("PapperBenämning");
            modelBuilder.Entity<PapperLeverantör>().ToTable("PapperLeverantör");
            modelBuilder.Entity<Papper>().HasKey(t => t.ID);
            modelBuilder.Entity<PapperBenämning>().HasKey(t => t.ID);
            modelBuilder.Entity<PapperLeverantör>().HasKey(t => t.ID);
            // The foreign keys rPapperBenämningID and rPapperLeverantörID link each row to its
            // parent, and the navigation collections let a paper name list its papers and a
            // supplier list its paper names.
            modelBuilder.Entity<Papper>()
                .HasRequired(t => t.PapperBenämning)
                .WithMany(t => t.Papper)
                .HasForeignKey(t => t.rPapperBenämningID);
            modelBuilder.Entity<PapperBenämning>()
                .HasRequired(t => t.PapperLeverantör)
                .WithMany(t => t.PapperBenämning)
                .HasForeignKey(t => t.rPapperLeverantörID);
        }
    }

    internal class TelrozoDbConfiguration : DbConfiguration
    {
        public TelrozoDbConfiguration()
        {
            SetDefaultConnectionFactory(new SqlConnectionFactory());
            SetProviderServices("System.Data.SqlClient", SqlProviderServices.Instance);
        }
    }
}
