/*
 * Configures Entity Framework code-first migrations for SpitfireContext and fills its lookup
 * tables of vehicle types and road types. Two static switches and an application setting are
 * copied into the migration options when a configuration is constructed, so callers must set the
 * switches first. Seed matches every row on its Name, inserting it or overwriting its other
 * columns, and renames one old vehicle-type name in place. It then commits all pending changes
 * with one SaveChanges call before the base seed runs. A separate factory builds the context from
 * a connection string that is read once from configuration and can be replaced at run time.
 */
using Core.Data.Contract.Entities;
using Core.Data.Helper;
using System;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Data.Entity.Migrations;
using System.Linq;

namespace Core.Data.EntityFramework.Contexts
{
    /// <summary>
    /// Migration options for SpitfireContext. They are fixed per instance in the constructor. Seed
    /// matches rows by Name instead of inserting them blindly, so running it again against a seeded
    /// database updates rows rather than adding copies.
    /// </summary>
    public class MigrationConfiguration : DbMigrationsConfiguration<SpitfireContext>
    {
        /// <summary>
        /// Process-wide switch copied into AutomaticMigrationsEnabled by the constructor. Because
        /// it is read only at construction, setting it to true after a migrator already holds an
        /// instance leaves that instance unchanged.
        /// </summary>
        public static bool AutomaticMigrations { get; set; }
        /// <summary>
        /// Copied into AutomaticMigrationDataLossAllowed at construction, with the same timing rule
        /// as AutomaticMigrations. It only has an effect when automatic migrations are applied.
        /// </summary>
        public static bool AutomaticMigrationDataLoss { get; set; }

        /// <summary>
        /// Takes a snapshot of the static switches and the configured timeout. Later changes to
        /// those values need a new instance to take effect.
        /// </summary>
        public MigrationConfiguration()
        {
            AutomaticMigrationsEnabled = AutomaticMigrations;
            AutomaticMigrationDataLossAllowed = AutomaticMigrationDataLoss;
            // The value comes from the shared application settings, so every migration command
            // uses the same timeout as the rest of the program.
            CommandTimeout = global::Core.Contract.Properties.Settings.Default.Timeout;
        }

        /// <summary>
        /// Entity Framework calls this after migrating to the latest version, so it runs against
        /// databases that may already hold these rows. Every write is therefore an upsert or a
        /// guarded insert.
        /// </summary>
        protected override void Seed(SpitfireContext context)
        {
            // Each enum member becomes one VehicleType whose Name is the member's name. Adding a
            // member to the enum therefore adds a row the next time seeding runs. Renaming a
            // member adds a new row and leaves the old one in place.
            foreach (var item in Enum.GetValues(typeof(Privora.IO.Contract.CIF.Lite.VehicleType)))
            {
                // AddOrUpdate looks for an existing row with the same Name. It updates that row if
                // found and inserts a new one otherwise. Name is the only key used to decide
                // identity here.
                context.VehicleTypes.AddOrUpdate(x => x.Name, new VehicleType()
                {
                    Name = item.ToString()
                });
            }

            // An extra catch-all type that is not taken from the enum, seeded after the enum
            // members.
            context.VehicleTypes.AddOrUpdate(x => x.Name, new VehicleType()
            {
                Name = "Others"
            });

            // This query goes to the database, so rows added by the AddOrUpdate calls above are
            // not yet visible to it. Only names that were already stored are found.
            var vTypes = context.VehicleTypes.FirstOrDefault(x => x.Name == "Not Assign");
            // When the old spelling exists, the row is renamed rather than replaced. Its key, and
            // anything that references it, stays the same.
            if (vTypes != null)
            {
                // The change is only tracked here. It is written by the SaveChanges call at the
                // end of Seed, together with everything else.
                vTypes.Name = "Not Assigned";
            }
            else if (!context.VehicleTypes.Any(x => x.Name == "Not Assigned"))
            {
                // Reached only when neither spelling is stored. For example, on an empty database
                // both checks fail and this inserts "Not Assigned". On a database that already
                // holds "Not Assigned", nothing is written.
                context.VehicleTypes.AddOrUpdate(x => x.Name, new VehicleType()
                {
                    Name = "Not Assigned"
                });
            }

            // Each RoadType carries a Code, a CarSpeed and Car2 to Car6 values with a reverse
            // partner for each, and walk and cycle speeds in both directions. Since matching is on
            // Name, changing a number here overwrites the stored value on the next run. For
            // example, a stored Motorway with CarSpeed 90 becomes 100. Renaming an entry here
            // inserts a new row and keeps the old one.
            context.RoadTypes.AddOrUpdate(x => x.Name, new RoadType
            {
                Name = "Motorway",
                Code = 3000,
                CarSpeed = 100,
                ReverseCarSpeed = 100,
                Car2 = 100,
                RevCar2 = 100,
                Car3 = 100,
                RevCar3 = 100,
                Car4 = 100,
                RevCar4 = 100,
                Car5 = 100,
                RevCar5 = 100,
                Car6 = 100,
                RevCar6 = 100,
                WalkSpeed = 0.0d,
                ReverseWalkSpeed = 0.0d,
                CycleSpeed = 0.0d,
                ReverseCycleSpeed = 0.0d
            });
            // Same numbers as ARoadPrimary further down. The two differ only in Name and Code, so
            // they stay separate rows.
            context.RoadTypes.AddOrUpdate(x => x.Name, new RoadType
            {
                Name = "ARoad",
                Code = 3001,
                CarSpeed = 75,
                ReverseCarSpeed = 75,
                Car2 = 75,
                RevCar2 = 75,
                Car3 = 75,
                RevCar3 = 75,
                Car4 = 75,
                RevCar4 = 75,
                Car5 = 75,
                RevCar5 = 75,
                Car6 = 75,
                RevCar6 = 75,
                WalkSpeed = 4.8,
                ReverseWalkSpeed = 4.8,
                CycleSpeed = 16,
                ReverseCycleSpeed = 16
            });
            // Identical speeds to BRoadPrimary apart from Name and Code.
            context.RoadTypes.AddOrUpdate(x => x.Name, new RoadType
            {
                Name = "BRoad",
                Code = 3002,
                CarSpeed = 65,
                ReverseCarSpeed = 65,
                Car2 = 65,
                RevCar2 = 65,
                Car3 = 65,
                RevCar3 = 65,
                Car4 = 65,
                RevCar4 = 65,
                Car5 = 65,
                RevCar5 = 65,
                Car6 = 65,
                RevCar6 = 65,
                WalkSpeed = 4.8,
                ReverseWalkSpeed = 4.8,
                CycleSpeed = 16,
                ReverseCycleSpeed = 16
            });
            // From here on, 35 is the most common value for CarSpeed and Car2 to Car6 among the
            // rows that allow cars.
            context.RoadTypes.AddOrUpdate(x => x.Name, new RoadType
            {
                Name = "MinorRoad",
                Code = 3004,
                CarSpeed = 35,
                ReverseCarSpeed = 35,
                Car2 = 35,
                RevCar2 = 35,
                Car3 = 35,
                RevCar3 = 35,
                Car4 = 35,
                RevCar4 = 35,
                Car5 = 35,
                RevCar5 = 35,
                Car6 = 35,
                RevCar6 = 35,
                WalkSpeed = 4.8,
                ReverseWalkSpeed = 4.8,
                CycleSpeed = 16,
                ReverseCycleSpeed = 16
            });
            // Shares all speed values with PrivateRoadPubliclyAccessible, SharedUse and
            // LocalAccessRoad. All four use 30 for every car field.
            context.RoadTypes.AddOrUpdate(x => x.Name, new RoadType
            {
                Name = "PrivateRoadRestrictedAccess",
                Code = 3006,
                CarSpeed = 30,
                ReverseCarSpeed = 30,
                Car2 = 30,
                RevCar2 = 30,
                Car3 = 30,
                RevCar3 = 30,
                Car4 = 30,
                RevCar4 = 30,
                Car5 = 30,
                RevCar5 = 30,
                Car6 = 30,
                RevCar6 = 30,
                WalkSpeed = 4.8,
                ReverseWalkSpeed = 4.8,
                CycleSpeed = 16,
                ReverseCycleSpeed = 16
            });
            context.RoadTypes.AddOrUpdate(x => x.Name, new RoadType
            {
                Name = "LocalStreet",
                Code = 3007,
                CarSpeed = 35,
                ReverseCarSpeed = 35,
                Car2 = 35,
                RevCar2 = 35,
                Car3 = 35,
                RevCar3 = 35,
                Car4 = 35,
                RevCar4 = 35,
                Car5 = 35,
                RevCar5 = 35,
                Car6 = 35,
                RevCar6 = 35,
                WalkSpeed = 4.8,
                ReverseWalkSpeed = 4.8,
                CycleSpeed = 16,
                ReverseCycleSpeed = 16
            });
            // NotClassified and Unclassified are separate rows with separate Codes but the same
            // speeds.
            context.RoadTypes.AddOrUpdate(x => x.Name, new RoadType
            {
                Name = "NotClassified",
                Code = 4011,
                CarSpeed = 35,
                ReverseCarSpeed = 35,
                Car2 = 35,
                RevCar2 = 35,
                Car3 = 35,
                RevCar3 = 35,
                Car4 = 35,
                RevCar4 = 35,
                Car5 = 35,
                RevCar5 = 35,
                Car6 = 35,
                RevCar6 = 35,
                WalkSpeed = 4.8,
                ReverseWalkSpeed = 4.8,
                CycleSpeed = 16,
                ReverseCycleSpeed = 16
            });
            context.RoadTypes.AddOrUpdate(x => x.Name, new RoadType
            {
                Name = "Unclassified",
                Code = 4012,
                CarSpeed = 35,
                ReverseCarSpeed = 35,
                Car2 = 35,
                RevCar2 = 35,
                Car3 = 35,
                RevCar3 = 35,
                Car4 = 35,
                RevCar4 = 35,
                Car5 = 35,
                RevCar5 = 35,
                Car6 = 35,
                RevCar6 = 35,
                WalkSpeed = 4.8,
                ReverseWalkSpeed = 4.8,
                CycleSpeed = 16,
                ReverseCycleSpeed = 16
            });
            context.RoadTypes.AddOrUpdate(x => x.Name, new RoadType
            {
                Name = "PrivateRoadPubliclyAccessible",
                Code = 3008,
                CarSpeed = 30,
                ReverseCarSpeed = 30,
                Car2 = 30,
                RevCar2 = 30,
                Car3 = 30,
                RevCar3 = 30,
                Car4 = 30,
                RevCar4 = 30,
                Car5 = 30,
                RevCar5 = 30,
                Car6 = 30,
                RevCar6 = 30,
                WalkSpeed = 4.8,
                ReverseWalkSpeed = 4.8,
                CycleSpeed = 16,
                ReverseCycleSpeed = 16
            });
            // Like Motorway, this row sets walk and cycle speeds to zero in both directions while
            // giving all car fields a positive value.
            context.RoadTypes.AddOrUpdate(x => x.Name, new RoadType
            {
                Name = "UrbanMotorway",
                Code = 3503,
                CarSpeed = 80,
                ReverseCarSpeed = 80,
                Car2 = 80,
                RevCar2 = 80,
                Car3 = 80,
                RevCar3 = 80,
                Car4 = 80,
                RevCar4 = 80,
                Car5 = 80,
                RevCar5 = 80,
                Car6 = 80,
                RevCar6 = 80,
                WalkSpeed = 0.0d,
                ReverseWalkSpeed = 0.0d,
                CycleSpeed = 0.0d,
                ReverseCycleSpeed = 0.0d
            });
            context.RoadTypes.AddOrUpdate(x => x.Name, new RoadType
            {
                Name = "SharedUse",
                Code = 3510,
                CarSpeed = 30,
                ReverseCarSpeed = 30,
                Car2 = 30,
                RevCar2 = 30,
                Car3 = 30,
                RevCar3 = 30,
                Car4 = 30,
                RevCar4 = 30,
                Car5 = 30,
                RevCar5 = 30,
                Car6 = 30,
                RevCar6 = 30,
                WalkSpeed = 4.8,
                ReverseWalkSpeed = 4.8,
                CycleSpeed = 16,
                ReverseCycleSpeed = 16
            });
            // The 4000-range Codes start here. The Code values are seeded as given and are not
            // used for matching, so two rows could hold the same Code without any error from this
            // method.
            context.RoadTypes.AddOrUpdate(x => x.Name, new RoadType
            {
                Name = "ARoadPrimary",
                Code = 4001,
                CarSpeed = 75,
                ReverseCarSpeed = 75,
                Car2 = 75,
                RevCar2 = 75,
                Car3 = 75,
                RevCar3 = 75,
                Car4 = 75,
                RevCar4 = 75,
                Car5 = 75,
                RevCar5 = 75,
                Car6 = 75,
                RevCar6 = 75,
                WalkSpeed = 4.8,
                ReverseWalkSpeed = 4.8,
                CycleSpeed = 16,
                ReverseCycleSpeed = 16
            });
            context.RoadTypes.AddOrUpdate(x => x.Name, new RoadType
            {
                Name = "BRoadPrimary",
                Code = 4002,
                CarSpeed = 65,
                ReverseCarSpeed = 65,
                Car2 = 65,
                RevCar2 = 65,
                Car3 = 65,
                RevCar3 = 65,
                Car4 = 65,
                RevCar4 = 65,
                Car5 = 65,
                RevCar5 = 65,
                Car6 = 65,
                RevCar6 = 65,
                WalkSpeed = 4.8,
                ReverseWalkSpeed = 4.8,
                CycleSpeed = 16,
                ReverseCycleSpeed = 16
            });
            context.RoadTypes.AddOrUpdate(x => x.Name, new RoadType
            {
                Name = "ClassifiedUnnumbered",
                Code = 4004,
                CarSpeed = 35,
                ReverseCarSpeed = 35,
                Car2 = 35,
                RevCar2 = 35,
                Car3 = 35,
                RevCar3 = 35,
                Car4 = 35,
                RevCar4 = 35,
                Car5 = 35,
                RevCar5 = 35,
                Car6 = 35,
                RevCar6 = 35,
                WalkSpeed = 4.8,
                ReverseWalkSpeed = 4.8,
                CycleSpeed = 16,
                ReverseCycleSpeed = 16
            });
            context.RoadTypes.AddOrUpdate(x => x.Name, new RoadType
            {
                Name = "LocalAccessRoad",
                Code = 4006,
                CarSpeed = 30,
                ReverseCarSpeed = 30,
                Car2 = 30,
                RevCar2 = 30,
                Car3 = 30,
                RevCar3 = 30,
                Car4 = 30,
                RevCar4 = 30,
                Car5 = 30,
                RevCar5 = 30,
                Car6 = 30,
                RevCar6 = 30,
                WalkSpeed = 4.8,
                ReverseWalkSpeed = 4.8,
                CycleSpeed = 16,
                ReverseCycleSpeed = 16
            });
            context.RoadTypes.AddOrUpdate(x => x.Name, new RoadType
            {
                Name = "RestrictedLocalAccessRoad",
                Code = 4007,
                CarSpeed = 35,
                ReverseCarSpeed = 35,
                Car2 = 35,
                RevCar2 = 35,
                Car3 = 35,
                RevCar3 = 35,
                Car4 = 35,
                RevCar4 = 35,
                Car5 = 35,
                RevCar5 = 35,
                Car6 = 35,
                RevCar6 = 35,
                WalkSpeed = 4.8,
                ReverseWalkSpeed = 4.8,
                CycleSpeed = 16,
                ReverseCycleSpeed = 16
            });
            // First row where CarSpeed and ReverseCarSpeed are 0 while Car2 to Car6 are positive.
            // Code that reads these rows cannot assume CarSpeed is the largest or only car value.
            context.RoadTypes.AddOrUpdate(x => x.Name, new RoadType
            {
                Name = "SecondaryAccessRoad",
                Code = 4009,
                CarSpeed = 0,
                ReverseCarSpeed = 0,
                Car2 = 100,
                RevCar2 = 100,
                Car3 = 100,
                RevCar3 = 100,
                Car4 = 100,
                RevCar4 = 100,
                Car5 = 100,
                RevCar5 = 100,
                Car6 = 100,
                RevCar6 = 100,
                WalkSpeed = 4.8,
                ReverseWalkSpeed = 4.8,
                CycleSpeed = 16,
                ReverseCycleSpeed = 16
            });
            // Same pattern as SecondaryAccessRoad: zero CarSpeed but positive Car2 to Car6, here
            // 75.
            context.RoadTypes.AddOrUpdate(x => x.Name, new RoadType
            {
                Name = "RestrictedSecondaryAccessRoad",
                Code = 4010,
                CarSpeed = 0,
                ReverseCarSpeed = 0,
                Car2 = 75,
                RevCar2 = 75,
                Car3 = 75,
                RevCar3 = 75,
                Car4 = 75,
                RevCar4 = 75,
                Car5 = 75,
                RevCar5 = 75,
                Car6 = 75,
                RevCar6 = 75,
                WalkSpeed = 4.8,
                ReverseWalkSpeed = 4.8,
                CycleSpeed = 16,
                ReverseCycleSpeed = 16
            });
            // Zero for CarSpeed and for all walk and cycle speeds, yet 65 for Car2 to Car6 in both
            // directions.
            context.RoadTypes.AddOrUpdate(x => x.Name, new RoadType
            {
                Name = "NotAccessible",
                Code = 3511,
                CarSpeed = 0,
                ReverseCarSpeed = 0,
                Car2 = 65,
                RevCar2 = 65,
                Car3 = 65,
                RevCar3 = 65,
                Car4 = 65,
                RevCar4 = 65,
                Car5 = 65,
                RevCar5 = 65,
                Car6 = 65,
                RevCar6 = 65,
                WalkSpeed = 0.0d,
                ReverseWalkSpeed = 0.0d,
                CycleSpeed = 0.0d,
                ReverseCycleSpeed = 0.0d
            });
            // Cycle speed equals walk speed here (4.8 rather than the usual 16). Footpath and
            // Footbridge follow the same rule.
            context.RoadTypes.AddOrUpdate(x => x.Name, new RoadType
            {
                Name = "Alley",
                Code = 3009,
                CarSpeed = 0,
                ReverseCarSpeed = 0,
                Car2 = 35,
                RevCar2 = 35,
                Car3 = 35,
                RevCar3 = 35,
                Car4 = 35,
                RevCar4 = 35,
                Car5 = 35,
                RevCar5 = 35,
                Car6 = 35,
                RevCar6 = 35,
                WalkSpeed = 4.8,
                ReverseWalkSpeed = 4.8,
                CycleSpeed = 4.8,
                ReverseCycleSpeed = 4.8
            });
            // Every car field is 0, so only the walk and cycle values are positive.
            context.RoadTypes.AddOrUpdate(x => x.Name, new RoadType
            {
                Name = "Footpath",
                Code = 3010,
                CarSpeed = 0,
                ReverseCarSpeed = 0,
                Car2 = 0,
                RevCar2 = 0,
                Car3 = 0,
                RevCar3 = 0,
                Car4 = 0,
                RevCar4 = 0,
                Car5 = 0,
                RevCar5 = 0,
                Car6 = 0,
                RevCar6 = 0,
                WalkSpeed = 4.8,
                ReverseWalkSpeed = 4.8,
                CycleSpeed = 4.8,
                ReverseCycleSpeed = 4.8
            });
            context.RoadTypes.AddOrUpdate(x => x.Name, new RoadType
            {
                Name = "CanalPath",
                Code = 3011,
                CarSpeed = 0,
                ReverseCarSpeed = 0,
                Car2 = 35,
                RevCar2 = 35,
                Car3 = 35,
                RevCar3 = 35,
                Car4 = 35,
                RevCar4 = 35,
                Car5 = 35,
                RevCar5 = 35,
                Car6 = 35,
                RevCar6 = 35,
                WalkSpeed = 4.8,
                ReverseWalkSpeed = 4.8,
                CycleSpeed = 16,
                ReverseCycleSpeed = 16
            });
            context.RoadTypes.AddOrUpdate(x => x.Name, new RoadType
            {
                Name = "ConnectionSpeed",
                Code = 3502,
                CarSpeed = 0,
                ReverseCarSpeed = 0,
                Car2 = 35,
                RevCar2 = 35,
                Car3 = 35,
                RevCar3 = 35,
                Car4 = 35,
                RevCar4 = 35,
                Car5 = 35,
                RevCar5 = 35,
                Car6 = 35,
                RevCar6 = 35,
                WalkSpeed = 4.8,
                ReverseWalkSpeed = 4.8,
                CycleSpeed = 16,
                ReverseCycleSpeed = 16
            });
            context.RoadTypes.AddOrUpdate(x => x.Name, new RoadType
            {
                Name = "Bridleway",
                Code = 3504,
                CarSpeed = 0,
                ReverseCarSpeed = 0,
                Car2 = 35,
                RevCar2 = 35,
                Car3 = 35,
                RevCar3 = 35,
                Car4 = 35,
                RevCar4 = 35,
                Car5 = 35,
                RevCar5 = 35,
                Car6 = 35,
                RevCar6 = 35,
                WalkSpeed = 4.8,
                ReverseWalkSpeed = 4.8,
                CycleSpeed = 16,
                ReverseCycleSpeed = 16
            });
            // Like Footpath, every car field is 0, but the cycle speed is 16 rather than 4.8.
            context.RoadTypes.AddOrUpdate(x => x.Name, new RoadType
            {
                Name = "CyclePath",
                Code = 3505,
                CarSpeed = 0,
                ReverseCarSpeed = 0,
                Car2 = 0,
                RevCar2 = 0,
                Car3 = 0,
                RevCar3 = 0,
                Car4 = 0,
                RevCar4 = 0,
                Car5 = 0,
                RevCar5 = 0,
                Car6 = 0,
                RevCar6 = 0,
                WalkSpeed = 4.8,
                ReverseWalkSpeed = 4.8,
                CycleSpeed = 16,
                ReverseCycleSpeed = 16
            });
            // Car2 to Car6 are 80 while CarSpeed is 0, and cycle speed matches walk speed.
            context.RoadTypes.AddOrUpdate(x => x.Name, new RoadType
            {
                Name = "Footbridge",
                Code = 3507,
                CarSpeed = 0,
                ReverseCarSpeed = 0,
                Car2 = 80,
                RevCar2 = 80,
                Car3 = 80,
                RevCar3 = 80,
                Car4 = 80,
                RevCar4 = 80,
                Car5 = 80,
                RevCar5 = 80,
                Car6 = 80,
                RevCar6 = 80,
                WalkSpeed = 4.8,
                ReverseWalkSpeed = 4.8,
                CycleSpeed = 4.8,
                ReverseCycleSpeed = 4.8
            });
            // The only Code below 3000, and every speed is zero in both directions.
            context.RoadTypes.AddOrUpdate(x => x.Name, new RoadType
            {
                Name = "Ignore",
                Code = 2,
                CarSpeed = 0,
                ReverseCarSpeed = 0,
                Car2 = 0,
                RevCar2 = 0,
                Car3 = 0,
                RevCar3 = 0,
                Car4 = 0,
                RevCar4 = 0,
                Car5 = 0,
                RevCar5 = 0,
                Car6 = 0,
                RevCar6 = 0,
                WalkSpeed = 0.0d,
                ReverseWalkSpeed = 0.0d,
                CycleSpeed = 0.0d,
                ReverseCycleSpeed = 0.0d
            });

            // One call commits every vehicle-type upsert, the rename and all road-type upserts
            // together. In Entity Framework 6, SaveChanges runs in a transaction, so a failure
            // leaves none of them applied.
            context.SaveChanges();

            // Runs after the explicit save, so anything the base implementation does sees the
            // seeded rows already stored.
            base.Seed(context);
        }
    }

    /// <summary>
    /// Entity Framework design-time tools use an IDbContextFactory implementation to create the
    /// context. This one always passes the current ActiveConnectionString.
    /// </summary>
    public class MigrationsContextFactory : IDbContextFactory<SpitfireContext>
    {
        /// <summary>
        /// Static and shared by every factory instance. Assigning it changes the database that all
        /// later Create calls connect to.
        /// </summary>
        public static string ActiveConnectionString { get; set; }

        /// <summary>
        /// Runs once, before the first access to any static member of the type.
        /// </summary>
        static MigrationsContextFactory()
        {
            // Because the static constructor runs before the first static access, assigning
            // ActiveConnectionString from outside triggers this load first and then replaces its
            // result. The assigned value is the one that sticks.
            ActiveConnectionString = ConfigHelper.GetConnectionString();
        }

        /// <summary>
        /// Returns a new context on every call. The caller owns it and is responsible for disposing
        /// it.
        /// </summary>
        public SpitfireContext Create()
        {
            // The connection string is read at call time, so a value assigned between two calls
            // takes effect on the second one.
            return new SpitfireContext(ActiveConnectionString);
        }
    }
}
