/*
 * Detects locally installed SQL Server instances by scanning the Windows service registry keys
 * whose names begin with "mssql$". It also probes a named instance by connecting to its master
 * database. GenerateConnectionString supplies the connection string to both probes, using Windows
 * integrated security unless both a user name and a password are given. Both probes catch every
 * exception and return false, so a failed login, an unreachable server or a missing service all
 * look the same as a negative answer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Privora.Corelib.Common.HotBase;
using Microsoft.Data.SqlClient;
using Microsoft.Win32;

namespace Privora.TRACC.Services.SqlServer
{
    public interface ISqlServerService : IHotService
    {
        IEnumerable<string> GetServicesFromRegistry();
        bool IsInstalled();
        bool IsServiceRunning(string instanceName, string userName, string password);
        bool CheckAdminPrivilege(string instanceName, string userName, string password);
    }

    public class SqlServerService : HotService, ISqlServerService
    {
        public SqlServerService() : base("SqlServerService", true)
        {
        }

        public bool CheckAdminPrivilege(string instanceName, string userName, string password)
        {
            try
            {
                using (SqlConnection conn = new SqlConnection(GenerateConnectionString(instanceName, userName, password)))
                {
                    using (SqlCommand command = new SqlCommand("select IS_SRVROLEMEMBER ('sysadmin')", conn))
                    {
                        conn.Open();
                        var o = command.ExecuteScalar().ToString();
                        // Only the text "1" counts as membership, so a 0 result and a NULL result
                        // (which converts to empty text) both give false.
                        return o == "1";
                    }
                }
            }
            catch
            {
                return false;
            }
        }

        public IEnumerable<string> GetServicesFromRegistry()
        {
            IEnumerable<string> serviceNames = null;
            RegistryKey service_key = Registry.LocalMachine.OpenSubKey("SYSTEM");
            // The null-conditional chain stops at the first missing key, which leaves services
            // null and makes the method return an empty list.
            RegistryKey current_conf = service_key?.OpenSubKey("CurrentControlSet");
            RegistryKey services = current_conf?.OpenSubKey("Services");
            if (services != null)
            {
                // The match ignores case by lowercasing each name, so MSSQL$SQLEXPRESS is
                // included. A key named MSSQLSERVER has no dollar sign and is not included.
                serviceNames = from x in services.GetSubKeyNames()
                               where x.ToLower().StartsWith("mssql$")
                               select x;
            }

            if (serviceNames == null)
                serviceNames = new List<string>();

            // Copying into a List runs the deferred query once, while the registry key is still
            // open, and yields an empty list when nothing matched.
            return new List<string>(serviceNames);
        }

        public bool IsInstalled()
        {
            // Returns true only when at least one mssql$ service key was found. No connection to
            // SQL Server is attempted.
            return GetServicesFromRegistry().Any() ;
        }

        public bool IsServiceRunning(string instanceName, string userName, string password)
        {
            try
            {
                using (SqlConnection conn = new SqlConnection(GenerateConnectionString(instanceName, userName, password)))
                {
                    using (SqlCommand command = new SqlCommand("SELECT @@SERVICENAME", conn))
                    {
                        conn.Open();
                        var name = command.ExecuteScalar().ToString();
                        // The service name from the query is prefixed to form the Windows service
                        // name, so SQLEXPRESS is looked up as mssql$SQLEXPRESS. A service that
                        // cannot be found throws, and the catch turns that into false.
                        System.ServiceProcess.ServiceController sc = new System.ServiceProcess.ServiceController("mssql$" + name);
                        return sc.Status == System.ServiceProcess.ServiceControllerStatus.Running;
                    }
                }
            }
            catch
            {
                return false;
            }
        }

        protected string GenerateConnectionString(string instanceName, string userName, string password)
        {
            var connectionString = "";
            // An empty connection string makes conn.Open throw inside the callers' try blocks, so
            // both probes return false.
            if (string.IsNullOrWhiteSpace(instanceName))
                connectionString = string.Empty;
            else if (string.IsNullOrWhiteSpace(userName) || string.IsNullOrWhiteSpace(password))
            {
                var builder = new SqlConnectionStringBuilder
                {
                    DataSource = instanceName,
                    InitialCatalog = "master",
                    IntegratedSecurity = true,
                    ConnectTimeout = 30
                };
                connectionString = builder.ConnectionString;
            }
            else
            {
                var builder = new SqlConnectionStringBuilder
                {
                    DataSource = instanceName,
                    InitialCatalog = "master",
                    ConnectTimeout = 30,
                    UserID = userName,
                    Password = password
                };
                connectionString = builder.ConnectionString;
            }

            return connectionString;
        }
    }
}
