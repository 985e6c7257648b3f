/*
 * Builds the Entity Framework model of the Spitfire context without a database, writes it out once
 * as EDMX, and checks the store schema (SSDL) part of that XML. The Lazy Edmx document is shared
 * by every test here. Columns, Key and ForeignKey read tables, key columns and foreign key columns
 * from it by name, and each throws if a name matches no element or several. One test checks the
 * composite keys and relations. Another compares each bulk-load DataTable from BulkCopyHelper with
 * its store table, column by column. A third drives the bulk copy progress handler through
 * reflection.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Data.Entity.SqlServer;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;
using System.Xml.Linq;
using Core.Data.EntityFramework.Contexts;
using Core.Data.Helper;
using Xunit;

namespace Core.Data.Tests
{
    /// <summary>
    /// SQL Server's EF provider with a fixed manifest token and no initializer, so the model is
    /// built without a database.
    /// </summary>
    public class OfflineConfiguration : DbConfiguration, IManifestTokenResolver
    {
        /// <summary>
        /// Registers the SQL Server provider under its invariant name so a context can be built
        /// from a plain connection string, and answers the manifest token query itself instead of
        /// opening the connection.
        /// </summary>
        public OfflineConfiguration()
        {
            SetProviderFactory("System.Data.SqlClient", SqlClientFactory.Instance);
            SetProviderServices("System.Data.SqlClient", SqlProviderServices.Instance);
            SetManifestTokenResolver(this);
            // A null initializer keeps EF from checking or creating the database when the context
            // is first used.
            SetDatabaseInitializer<SpitfireContext>(null);
        }

        /// <summary>
        /// Every connection gets the SQL Server 2012 token, so the model is built with that
        /// version's store types.
        /// </summary>
        public string ResolveManifestToken(DbConnection connection) => "2012";
    }

    public class ModelTests
    {
        /// <summary>
        /// Namespace of the store schema elements in the EDMX written by EF; every query below
        /// looks up elements in it.
        /// </summary>
        private static readonly XNamespace Ssdl = "http://schemas.microsoft.com/ado/2009/11/edm/ssdl";
        /// <summary>
        /// Built on first use and then reused, so the configuration is set and the model is written
        /// at most once per test run.
        /// </summary>
        private static readonly Lazy<XDocument> Edmx = new Lazy<XDocument>(WriteEdmx);

        private static XDocument WriteEdmx()
        {
            // Must run before any context is created; the Lazy above keeps it to a single call.
            DbConfiguration.SetConfiguration(new OfflineConfiguration());
            using (var context = new SpitfireContext("Data Source=(none);Initial Catalog=Spitfire"))
            using (var text = new StringWriter())
            {
                // The writer is disposed before the text is read, which flushes its buffered
                // output into the StringWriter; parsing earlier would see truncated XML.
                using (var writer = XmlWriter.Create(text))
                {
                    EdmxWriter.WriteEdmx(context, writer);
                }
                return XDocument.Parse(text.ToString());
            }
        }

        /// <summary>
        /// The store table (EntitySet Table) and its columns with their store types.
        /// </summary>
        private static Dictionary<string, string> Columns(string table)
        {
            var set = Edmx.Value.Descendants(Ssdl + "EntitySet").Single(s => (string)s.Attribute("Table") == table);
            // The EntityType attribute is qualified, so only its last dotted part names the type;
            // for example, Schema.Stop gives Stop.
            var type = ((string)set.Attribute("EntityType")).Split('.').Last();
            return Edmx.Value.Descendants(Ssdl + "EntityType").Single(t => (string)t.Attribute("Name") == type)
                .Elements(Ssdl + "Property").ToDictionary(p => (string)p.Attribute("Name"), p => (string)p.Attribute("Type"));
        }

        /// <summary>
        /// Looks up the entity type by the table's name and returns its key columns in the order of
        /// the Key element, which the ordered asserts below depend on.
        /// </summary>
        private static IEnumerable<string> Key(string table) => Edmx.Value.Descendants(Ssdl + "EntityType")
            .Single(t => (string)t.Attribute("Name") == table).Element(Ssdl + "Key").Elements().Select(k => (string)k.Attribute("Name"));

        /// <summary>
        /// The foreign key columns of the dependent table towards the principal one.
        /// </summary>
        private static IEnumerable<string> ForeignKey(string dependent, string principal) => Edmx.Value.Descendants(Ssdl + "ReferentialConstraint")
            .Single(c => (string)c.Element(Ssdl + "Principal").Attribute("Role") == principal && (string)c.Element(Ssdl + "Dependent").Attribute("Role") == dependent)
            .Element(Ssdl + "Dependent").Elements().Select(p => (string)p.Attribute("Name"));

        [Fact]
        public void ModelIsBuiltOfflineWithEveryMap()
        {
            // Counts the context's DbSet<> properties; the EDMX must hold at least one store set
            // for each of them.
            var sets = typeof(SpitfireContext).GetProperties().Count(p => p.PropertyType.IsGenericType && p.PropertyType.GetGenericTypeDefinition() == typeof(DbSet<>));
            Assert.True(Edmx.Value.Descendants(Ssdl + "EntitySet").Count() >= sets);

            // Each composite key and foreign key leads with PTNetworkId, so a row only relates to
            // rows of the same network.
            Assert.Equal(new[] { "PTNetworkId", "ServiceId" }, Key("Service"));
            Assert.Equal(new[] { "PTNetworkId", "StopId" }, Key("Stop"));
            Assert.Equal(new[] { "PTNetworkId", "RouteStopId" }, Key("RouteStop"));
            Assert.Equal(new[] { "PTNetworkId", "RouteHeaderId" }, ForeignKey("RouteStop", "RouteHeader"));
            Assert.Equal(new[] { "PTNetworkId", "StopId" }, ForeignKey("RouteStop", "Stop"));
            Assert.Equal(new[] { "PTNetworkId", "StopId" }, ForeignKey("TripTime", "Stop"));
            Assert.Equal(new[] { "PTNetworkId", "ServiceId" }, ForeignKey("AccessibilityBooking", "Service"));
        }

        /// <summary>
        /// Maps the CLR type of a bulk-load column to the store type name without its size, e.g.
        /// decimal for decimal(18,2); a type missing here makes the lookup throw and the test fail.
        /// </summary>
        private static readonly Dictionary<Type, string> StoreTypes = new Dictionary<Type, string>
        {
            { typeof(int), "int" }, { typeof(short), "smallint" }, { typeof(long), "bigint" }, { typeof(string), "nvarchar" },
            { typeof(bool), "bit" }, { typeof(double), "float" }, { typeof(DateTime), "datetime" }, { typeof(decimal), "decimal" }
        };

        /// <summary>
        /// Each bulk-load table has the columns, and the types, of its store table; a geometry
        /// column the bulk load fills (Location) is held in the model as its text (LocationString).
        /// </summary>
        [Fact]
        public void BulkLoadTablesMatchTheModelsColumns()
        {
            var helper = new BulkCopyHelper();
            var handled = 0;
            // Members with no bulk-load table make CreateTable throw ArgumentOutOfRangeException;
            // they are skipped and not counted.
            foreach (DBTables member in Enum.GetValues(typeof(DBTables)))
            {
                DataTable table;
                try
                {
                    table = helper.CreateTable(member);
                }
                catch (ArgumentOutOfRangeException)
                {
                    continue;
                }
                handled++;
                // The DataTable is named as the bracketed enum member, e.g. [Stop], while the
                // store table is looked up by the bare member name.
                Assert.Equal("[" + member + "]", table.TableName);
                var columns = Columns(member.ToString());
                foreach (DataColumn column in table.Columns)
                {
                    var geometry = column.DataType == typeof(Microsoft.SqlServer.Types.SqlGeometry);
                    var name = geometry ? column.ColumnName + "String" : column.ColumnName;
                    // Enum columns are compared by their underlying type, so an enum backed by int
                    // must be stored as int.
                    var type = geometry ? typeof(string) : column.DataType.IsEnum ? Enum.GetUnderlyingType(column.DataType) : column.DataType;
                    Assert.True(columns.ContainsKey(name), member + "." + name);
                    // Store types carry sizes such as nvarchar(50), so only the part before the
                    // parenthesis is compared; the table prefix names the failing table in the
                    // message.
                    Assert.Equal(member + "." + StoreTypes[type], member + "." + columns[name].Split('(')[0]);
                }
            }
            // Exactly 24 members have a bulk-load table; adding or removing one changes this
            // count.
            Assert.Equal(24, handled);
        }

        /// <summary>
        /// SqlBulkCopy reports the rows copied so far in the current copy (1000, 2000...), so the
        /// progress is that count, not a sum of the reports.
        /// </summary>
        [Fact]
        public void BulkCopyProgressCountsTheRowsCopiedSoFar()
        {
            var helper = new BulkCopyHelper { NumberOfRecords = 2000, NotificationProcess = false };
            // The handler is private, so it is found and called through reflection with a null
            // sender.
            var handler = typeof(BulkCopyHelper).GetMethod("SQLBulkCopySqlRowsCopied", BindingFlags.NonPublic | BindingFlags.Instance);
            handler.Invoke(helper, new object[] { null, new SqlRowsCopiedEventArgs(1000) });
            handler.Invoke(helper, new object[] { null, new SqlRowsCopiedEventArgs(2000) });
            // The expected value is a double because the field is read back boxed and must match
            // it by type; after reports of 1000 and 2000, a sum would give 3000.
            Assert.Equal(2000d, typeof(BulkCopyHelper).GetField("_rowsCopied", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(helper));
        }
    }
}
