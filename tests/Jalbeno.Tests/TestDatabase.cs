/*
 * Shared helpers for the tests: connection data from environment variables with local defaults, a
 * login that sets the program's global connection and security objects, a run of the executable
 * under Mono with its output captured, and fresh temporary folders. The assembly attribute turns
 * off parallel test runs, which these helpers depend on, because Login replaces process-wide
 * static state and every test uses one database.
 */
using System;
using System.Diagnostics;
using System.IO;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Connection;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Security;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Jalbeno.Tests
{
    /// <summary>
    /// The test database that scripts/db.sh creates, and the program's state after a login to it.
    /// </summary>
    public static class TestDatabase
    {
        /// <summary>
        /// JALBENO_TEST_SERVER and JALBENO_TEST_DATABASE override the local defaults, and an
        /// explicit database argument wins over both; the password varies only for failed-login
        /// tests.
        /// </summary>
        public static ConnectionInfo Info(string password = "jalbeno", string database = null) => new ConnectionInfo
        {
            ServerName = Environment.GetEnvironmentVariable("JALBENO_TEST_SERVER") ?? "127.0.0.1",
            DatabaseName = database ?? Environment.GetEnvironmentVariable("JALBENO_TEST_DATABASE") ?? "jalbeno_test",
            UserName = "jalbeno",
            Password = password
        };

        /// <summary>
        /// Connects and loads the user as Program.Main does before the licence check.
        /// </summary>
        public static TsDBA Login()
        {
            var db = new TsDBA(Info());
            // The connection is set before ts_Security is built, the same order as the program
            // start; the tests see that constructor load the user and throw for an inactive one.
            ts_evt.aktConnection = db;
            ts_evt.Security = new ts_Security();
            return db;
        }

        public static string BinFolder => AppDomain.CurrentDomain.BaseDirectory;

        /// <summary>
        /// Runs Jalbeno.exe with Mono and returns what it logged.
        /// </summary>
        public static string RunProgram(string arguments, string configHome)
        {
            var start = new ProcessStartInfo("mono", "Jalbeno.exe " + arguments)
            {
                WorkingDirectory = BinFolder,
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            };
            // XDG_CONFIG_HOME points the child's user settings at the given folder instead of the
            // real home.
            start.EnvironmentVariables["XDG_CONFIG_HOME"] = configHome;
            using (var process = Process.Start(start))
            {
                // Stderr is read asynchronously while stdout is read to the end, so neither pipe
                // can fill and block the child; the 60-second wait turns a hang into a failed
                // assert.
                var error = process.StandardError.ReadToEndAsync();
                var output = process.StandardOutput.ReadToEnd();
                Assert.True(process.WaitForExit(60000), "Jalbeno.exe did not end");
                return output + error.Result;
            }
        }

        public static string NewFolder()
        {
            var folder = Path.Combine(Path.GetTempPath(), "jalbeno-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }
    }
}
