/*
 * Builds ready-to-run start settings for several kinds of unattended installers. Each builder
 * returns null instead of settings when its input is unusable. Every non-null result uses the same
 * process options: no shell execute, redirected output and error streams, a hidden window style
 * and the runas verb. Only the program and its argument line differ between builders.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;

namespace Privora.Corelib.Services.Operations
{
    public static class SetupInstallerProcessStartInfo
    {
        // Methods

        public static ProcessStartInfo GetAccessDatabaseEngineInstallerProcessStartInfo(string filePath)
        {
            // A null, empty or whitespace path gives null. Otherwise the installer itself is
            // started with /quiet as its only argument.
            return string.IsNullOrWhiteSpace(filePath)
                ? null
                : new ProcessStartInfo(filePath)
                {
                    CreateNoWindow = false,
                    ErrorDialog = true,
                    WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden,
                    RedirectStandardError = true,
                    RedirectStandardOutput = true,
                    UseShellExecute = false,
                    Verb = "runas",
                    Arguments = "/quiet"
                };
        }

        public static ProcessStartInfo GetDotNetInstallerProcessStartInfo(string filePath)
        {
            // This has the same settings as the previous builder, but passes /q /norestart to the
            // executable.
            return string.IsNullOrWhiteSpace(filePath)
                ? null
                : new ProcessStartInfo(filePath)
                {
                    CreateNoWindow = false,
                    ErrorDialog = true,
                    WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden,
                    RedirectStandardError = true,
                    RedirectStandardOutput = true,
                    UseShellExecute = false,
                    Verb = "runas",
                    Arguments = "/q /norestart"
                };
        }

        public static ProcessStartInfo GetInstallShieldInstallerProcessStartInfo(string filePath)
        {
            // The outer /s goes to the executable, while /v forwards the quoted /qn to the wrapped
            // package; the escaped quotes keep that inner switch as one token.
            return string.IsNullOrWhiteSpace(filePath)
                ? null
                : new ProcessStartInfo(filePath)
                {
                    CreateNoWindow = false,
                    ErrorDialog = true,
                    WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden,
                    RedirectStandardError = true,
                    RedirectStandardOutput = true,
                    UseShellExecute = false,
                    Verb = "runas",
                    Arguments = "/s /v\"/qn\""
                };
        }

        public static ProcessStartInfo GetLocalDbInstallerProcessStartInfo(string filePath)
        {
            // This starts msiexec rather than the file. The path is wrapped in quotes after /i so
            // that spaces survive. The verbose log is named after the file without its extension
            // and is written to the working directory. For example, C:\Setup\SqlLocalDB.msi logs
            // to SqlLocalDB.log.
            return string.IsNullOrWhiteSpace(filePath)
                ? null
                : new ProcessStartInfo("msiexec")
                {
                    CreateNoWindow = false,
                    ErrorDialog = true,
                    WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden,
                    RedirectStandardError = true,
                    RedirectStandardOutput = true,
                    UseShellExecute = false,
                    Verb = "runas",
                    Arguments = $"/i \"{filePath}\" IACCEPTSQLLOCALDBLICENSETERMS=YES /qn /lv \"{System.IO.Path.GetFileNameWithoutExtension(filePath)}.log\""
                };
        }

        public static ProcessStartInfo GetSqlExpressInstallerProcessStartInfo(string filePath, string instance = "SQLEXPRESS")
        {
            // A blank instance name, or one containing whitespace or a double quote, also gives
            // null, because the name is spliced unquoted into the argument line where those
            // characters would split or break it. For example, the default SQLEXPRESS produces
            // /instancename=SQLEXPRESS, while "My Inst" gives null.
            return string.IsNullOrWhiteSpace(filePath) || string.IsNullOrWhiteSpace(instance)
                || instance.Any(c => char.IsWhiteSpace(c) || c == '"')
                ? null
                : new ProcessStartInfo(filePath)
                {
                    CreateNoWindow = false,
                    ErrorDialog = true,
                    WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden,
                    RedirectStandardError = true,
                    RedirectStandardOutput = true,
                    UseShellExecute = false,
                    Verb = "runas",
                    Arguments = "/qs /action=Install /features=SQL /instancename=" + instance + " /enableranu=1 /sqlsvcaccount=\"NT Authority\\Network Service\" /AddCurrentUserAsSqlAdmin /skiprules=RebootRequiredCheck /IAcceptSQLServerLicenseTerms"
                };
        }
    }
}
