/*
 * Tests the two requirement checkers, SqlServerLocalDbCheckerService and SqlServerCheckerService,
 * with their service properties replaced by doubles whose answers come from a delegate, so that
 * each case can report installed, absent or throw. Each test calls Check and then reads
 * CheckerStatus, which must be Completed after a success and Failed after an absence or an
 * exception. One test puts a generated sqllocaldb script first on PATH to drive the checker's
 * fallback to the command-line tool. Another leaves the properties unset to see which service
 * types the checkers fill them with.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Privora.Corelib.Common.HotBase;
using Privora.TRACC.Services.RequirementsChecker;
using Privora.TRACC.Services.SqlServer;
using Xunit;

namespace Privora.TRACC.Services.Requirements.Tests
{
    public class CheckerServiceTests
    {
        [Theory]
        [InlineData("installed", true, CheckerStatus.Completed)]
        [InlineData("not installed", false, CheckerStatus.Failed)]
        [InlineData("failing", false, CheckerStatus.Failed)]
        public void LocalDbChecker_Check_FollowsTheLocalDbService(string answer, bool expected, CheckerStatus status)
        {
            // Not installed falls back to the sqllocaldb tool, which this machine lacks.
            var checker = new SqlServerLocalDbCheckerService
            {
                SqlServerLocalDbService = new LocalDbDouble(() => answer == "failing" ? throw new InvalidOperationException("boom") : answer == "installed")
            };

            // Instances must be listed only after a successful check; when the service is absent
            // or throws, InstalledInstances stays null.
            Assert.Equal(expected, checker.Check());
            Assert.Equal(status, checker.CheckerStatus);
            Assert.Equal(expected, checker.InstalledInstances != null);
        }

        [Theory]
        [InlineData("Microsoft (R) SQL Server Express LocalDB Command Line Tool", true, CheckerStatus.Completed)]
        [InlineData("command not understood", false, CheckerStatus.Failed)]
        public void LocalDbChecker_ToolFallback_FollowsTheBanner(string banner, bool expected, CheckerStatus status)
        {
            // A fresh temporary folder keeps the generated tool apart from any real sqllocaldb on
            // the machine.
            var folder = Directory.CreateTempSubdirectory().FullName;
            var tool = Path.Combine(folder, "sqllocaldb");
            // The script only prints the banner, so the outcome depends on that text alone.
            File.WriteAllText(tool, $"#!/bin/sh\necho '{banner}'\n");
            // The execute bit lets the shell run the script; SetUnixFileMode throws on Windows, so
            // this theory needs a Unix host.
            File.SetUnixFileMode(tool, UnixFileMode.UserRead | UnixFileMode.UserExecute);
            var path = Environment.GetEnvironmentVariable("PATH");
            // Prepending the folder makes this script the first sqllocaldb found on PATH.
            Environment.SetEnvironmentVariable("PATH", folder + Path.PathSeparator + path);
            try
            {
                // The double reports LocalDB as not installed, which sends Check on to the tool
                // fallback.
                var checker = new SqlServerLocalDbCheckerService { SqlServerLocalDbService = new LocalDbDouble(() => false) };

                Assert.Equal(expected, checker.Check());
                Assert.Equal(status, checker.CheckerStatus);
            }
            finally
            {
                // PATH belongs to the whole process, so it is restored in finally, even when an
                // assertion fails, to keep other tests from picking up the script.
                Environment.SetEnvironmentVariable("PATH", path);
                Directory.Delete(folder, true);
            }
        }

        [Theory]
        [InlineData("installed", true, CheckerStatus.Completed)]
        [InlineData("not installed", false, CheckerStatus.Failed)]
        [InlineData("failing", false, CheckerStatus.Failed)]
        public void SqlServerChecker_Check_FollowsTheSqlServerService(string answer, bool expected, CheckerStatus status)
        {
            // "installed" yields one service name; the other cases yield an empty list, which
            // IsInstalled turns into false through Any.
            var services = answer == "installed" ? new[] { "MSSQL$SQLEXPRESS" } : new string[0];
            var checker = new SqlServerCheckerService
            {
                SqlServerService = new SqlServerDouble(() => answer == "failing" ? throw new InvalidOperationException("boom") : services)
            };

            Assert.Equal(expected, checker.Check());
            Assert.Equal(status, checker.CheckerStatus);
        }

        [Fact]
        public void Checkers_WithNothingInjected_ResolveTheServicesFromTheContainer()
        {
            // As SettingHelper uses them: LocalDB and its tool are absent here, and a blank instance
            // name makes no connection.
            var localDbChecker = new SqlServerLocalDbCheckerService();
            var sqlServerChecker = new SqlServerCheckerService();

            Assert.False(localDbChecker.Check());
            // Check must have filled the unset property with the concrete SqlServerLocalDbService
            // type.
            Assert.IsType<SqlServerLocalDbService>(localDbChecker.SqlServerLocalDbService);
            Assert.False(sqlServerChecker.IsServiceRunning("", "", ""));
            Assert.IsType<SqlServerService>(sqlServerChecker.SqlServerService);
        }

        /// <summary>
        /// Answers IsLocalDbInstalled through the service's virtual hook; the rest reaches the
        /// LocalDB stand-in (no instances, no versions).
        /// </summary>
        private class LocalDbDouble : SqlServerLocalDbService
        {
            /// <summary>
            /// Called on every IsLocalDbInstalled, so a throwing delegate throws inside Check
            /// itself.
            /// </summary>
            private readonly Func<bool> _installed;

            public LocalDbDouble(Func<bool> installed)
            {
                _installed = installed;
            }

            /// <summary>
            /// Overriding the virtual hook leaves the rest of SqlServerLocalDbService's behaviour
            /// in place.
            /// </summary>
            public override bool IsLocalDbInstalled() => _installed();
        }

        private class SqlServerDouble : HotService, ISqlServerService
        {
            private readonly Func<IEnumerable<string>> _services;

            public SqlServerDouble(Func<IEnumerable<string>> services) : base(nameof(SqlServerDouble))
            {
                _services = services;
            }

            public IEnumerable<string> GetServicesFromRegistry() => _services();

            /// <summary>
            /// IsInstalled is derived from the registry list, so one delegate decides both answers.
            /// </summary>
            public bool IsInstalled() => GetServicesFromRegistry().Any();

            /// <summary>
            /// Reports not running, and no admin rights below, whatever the arguments.
            /// </summary>
            public bool IsServiceRunning(string instanceName, string userName, string password) => false;

            public bool CheckAdminPrivilege(string instanceName, string userName, string password) => false;
        }
    }
}
