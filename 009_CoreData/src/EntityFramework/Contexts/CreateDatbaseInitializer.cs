/*
 * Creates the SpitfireContext database only when it is absent; seeding adds no rows.
 */
using System.Data.Entity;

namespace Core.Data.EntityFramework.Contexts
{
    public class CreateDatbaseInitializer : CreateDatabaseIfNotExists<SpitfireContext>
    {
        protected override void Seed(SpitfireContext context)
        {
        }
    }
}
