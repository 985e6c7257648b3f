/*
 * Checks that the connection string returned for the LocalDB database type points at the local SQL
 * Server instance and the Spitfire catalog, with integrated security.
 */
using Core.Contract;
using Core.Data.Helper;
using Xunit;

namespace Core.Data.Tests
{
    public class ConfigHelperTests
    {
        [Fact]
        public void LocalDbConnectionStringComesFromTheStartsConfiguration()
        {
            Assert.Equal(@"Data Source=(localdb)\MSSQLLocalDB;Initial Catalog=Spitfire;Integrated Security=True", ConfigHelper.GetConnectionString(DataBaseType.LocalDB));
        }
    }
}
