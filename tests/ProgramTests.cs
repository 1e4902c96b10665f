/*
 * Starts the built assembly under mono as a separate process with chosen switches and an
 * MSIEXEC_LOG path in its environment. Each test then judges the program from outside, either by
 * whether it is still running or by what the log file holds. Root is also used by the other test
 * class to find the stubs folder.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Xunit;

namespace CalneTro.Tests
{
    public class ProgramTests
    {
        /// <summary>
        /// Four directories above the test output folder, where the stubs folder is expected.
        /// </summary>
        internal static string Root = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../.."));

        static Process Run(string args, string log)
        {
            ProcessStartInfo info = new ProcessStartInfo("mono", "\"" + typeof(SharedResources).Assembly.Location + "\" " + args);
            info.UseShellExecute = false;
            info.EnvironmentVariables["MSIEXEC_LOG"] = log;
            return Process.Start(info);
        }

        [Fact]
        public void StartKeepsTheSplashWindowOpen()
        {
            Process program = Run("", "");
            // WaitForExit returning false after five seconds means the splash is still up, which
            // is the pass condition.
            bool running = !program.WaitForExit(5000);
            if (running)
                program.Kill();
            Assert.True(running);
        }

        [Fact]
        public void UninstallSwitchStartsMsiexecOnlyForAWellFormedCode()
        {
            // Overwrites any msiexec.exe in the system folder with the stub, so the program's
            // uninstall call lands there.
            File.Copy(Path.Combine(Root, "stubs/msiexec.exe"), Environment.GetFolderPath(Environment.SpecialFolder.System) + "/msiexec.exe", true);
            string log = Path.GetTempFileName();
            Guid code = Guid.NewGuid();
            // The "B" format wraps the GUID in braces, which the switch and the expected log line
            // both use.
            string expected = "/x " + code.ToString("B") + "\n";
            Assert.True(Run("/U=" + code.ToString("B"), log).WaitForExit(10000));
            // Polls up to 50 times at 100 ms, about five seconds, until the log is non-empty.
            for (int i = 0; i < 50 && File.ReadAllText(log) == ""; i++)
                Thread.Sleep(100);
            Assert.Equal(expected, File.ReadAllText(log));
            // A lower-case switch with a malformed code; after a one-second wait the log must be
            // unchanged.
            Assert.True(Run("/u=not-a-guid", log).WaitForExit(10000));
            Thread.Sleep(1000);
            Assert.Equal(expected, File.ReadAllText(log));
            File.Delete(log);
        }
    }
}
