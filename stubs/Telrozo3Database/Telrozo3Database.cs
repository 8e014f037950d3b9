/*
 * Stand-in for the TELROZO3 SQL Server database, which can't be had here. Effort, an in-memory
 * database for Entity Framework 6, does the database's work; the program's App.config joins these
 * classes to Entity Framework in place of SQL Server:
 * - EffortConnectionFactory turns the connection string built from TELROZO.INI into an Effort
 *   connection, one in-memory database per Database= name, whose PapperLeverantör table is seeded
 *   from Data/PapperLeverantör.csv.
 * - CreateSchema creates the tables the first time a database is used.
 * - SyncProcedureInterceptor answers the warehouse procedure WH_SP_SYNC_ALL_PAPER2ARTICLE, which
 *   the real database runs after an import, and lets every other command through.
 */
using System;
using System.Data.Common;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Data.Entity.Infrastructure.Interception;
using System.IO;
using Effort.DataLoaders;
using Effort.Provider;

namespace Telrozo3Database
{
    public class EffortConnectionFactory : IDbConnectionFactory
    {
        public DbConnection CreateConnection(string nameOrConnectionString)
        {
            var settings = new DbConnectionStringBuilder { ConnectionString = nameOrConnectionString };
            var effortSettings = new EffortConnectionStringBuilder
            {
                InstanceId = (string)settings["Database"],
                IsTransient = false,
                DataLoaderType = typeof(CsvDataLoader),
                DataLoaderArgument = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data")
            };
            return new EffortConnection { ConnectionString = effortSettings.ConnectionString };
        }
    }

    public class CreateSchema<TContext> : IDatabaseInitializer<TContext> where TContext : DbContext
    {
        public void InitializeDatabase(TContext context)
        {
            context.Database.CreateIfNotExists();
        }
    }

    public class SyncProcedureInterceptor : IDbCommandInterceptor
    {
        public void NonQueryExecuting(DbCommand command, DbCommandInterceptionContext<int> interceptionContext)
        {
            // Effort's own commands carry no CommandText.
            if (command.CommandText?.Trim().StartsWith("EXEC WH_SP_SYNC_ALL_PAPER2ARTICLE") == true)
            {
                interceptionContext.Result = 0;
            }
        }

        public void NonQueryExecuted(DbCommand command, DbCommandInterceptionContext<int> interceptionContext)
        {
        }

        public void ReaderExecuting(DbCommand command, DbCommandInterceptionContext<DbDataReader> interceptionContext)
        {
        }

        public void ReaderExecuted(DbCommand command, DbCommandInterceptionContext<DbDataReader> interceptionContext)
        {
        }

        public void ScalarExecuting(DbCommand command, DbCommandInterceptionContext<object> interceptionContext)
        {
        }

        public void ScalarExecuted(DbCommand command, DbCommandInterceptionContext<object> interceptionContext)
        {
        }
    }
}
