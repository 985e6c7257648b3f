/*
 * Wraps another initializer: it first switches the Tocrates database to single-user mode with
 * immediate rollback, which drops other sessions, and then hands the same context to the wrapped
 * initializer.
 */
using System.Data.Entity;

namespace Core.Data.EntityFramework.Contexts
{
    public class ForceDeleteInitializer : IDatabaseInitializer<DbContext>
    {
        private readonly IDatabaseInitializer<DbContext> _initializer;

        public ForceDeleteInitializer(IDatabaseInitializer<DbContext> innerInitializer)
        {
            _initializer = innerInitializer;
        }

        public void InitializeDatabase(DbContext context)
        {
            // This runs with no transaction because SQL Server refuses ALTER DATABASE inside a
            // user transaction.
            context.Database.ExecuteSqlCommand(
                TransactionalBehavior.DoNotEnsureTransaction,
                string.Format("ALTER DATABASE Tocrates SET SINGLE_USER WITH ROLLBACK IMMEDIATE")
                );
            _initializer.InitializeDatabase(context);
        }
    }
}
