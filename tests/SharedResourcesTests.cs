/*
 * Checks SharedResources against real outside state: preference values under
 * HKCU\Software\CalneTro, and HTTP requests to a Python stub server on a loopback port. The
 * preference test needs each property read to reflect registry values written after earlier reads.
 * The request test swaps APIURL for the stub's address, so it depends on APIURL being settable.
 */
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Microsoft.Win32;
using Xunit;

namespace CalneTro.Tests
{
    public class SharedResourcesTests
    {
        [Fact]
        public void PreferencesGiveStoredValuesElseDefaults()
        {
            string[] names = { "PlaySound", "ExpandAll", "PressingEnterInMessageBox", "MinimizeWindow", "SoundFilePath" };
            // CreateSubKey opens the key if it already exists, so user values present before the
            // test are removed.
            RegistryKey key = Registry.CurrentUser.CreateSubKey("Software\\CalneTro");
            try
            {
                // Passing false makes deleting an absent value a no-op, giving a clean start for
                // the default checks.
                foreach (string name in names)
                    key.DeleteValue(name, false);
                Assert.True(SharedResources.PLAYSOUND);
                Assert.True(SharedResources.EXPANDALL);
                Assert.Equal("send", SharedResources.SENDMESSAGE);
                Assert.Equal("minimize", SharedResources.MINIMIZEWINDOW);
                Assert.Equal("C:\\WINDOWS\\media\\notify.wav", SharedResources.SOUNDFILEPATH);
                // The values are stored with the same names the defaults were checked against, so
                // each property must switch to the stored value.
                key.SetValue("PlaySound", false);
                key.SetValue("ExpandAll", false);
                key.SetValue("PressingEnterInMessageBox", "newline");
                key.SetValue("MinimizeWindow", "close");
                key.SetValue("SoundFilePath", "/tmp/ring.wav");
                Assert.False(SharedResources.PLAYSOUND);
                Assert.False(SharedResources.EXPANDALL);
                Assert.Equal("newline", SharedResources.SENDMESSAGE);
                Assert.Equal("close", SharedResources.MINIMIZEWINDOW);
                Assert.Equal("/tmp/ring.wav", SharedResources.SOUNDFILEPATH);
            }
            finally
            {
                // Clears the values even when an assertion fails, so later runs see defaults.
                foreach (string name in names)
                    key.DeleteValue(name, false);
            }
        }

        [Fact]
        public void SendRequestToServerGivesADataSetForSigninElseText()
        {
            // Binding port 0 makes the system pick a free port. It is read, then released for the
            // stub server.
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            ProcessStartInfo info = new ProcessStartInfo("python3", "\"" + Path.Combine(ProgramTests.Root, "stubs/messenger_api.py") + "\" " + port);
            info.UseShellExecute = false;
            info.RedirectStandardOutput = true;
            Process server = Process.Start(info);
            try
            {
                // Blocks until the stub prints its first line, taken as the sign it is listening.
                server.StandardOutput.ReadLine();
                // Confirms the default URL before it is replaced.
                Assert.StartsWith("https://", SharedResources.APIURL);
                SharedResources.APIURL = "http://127.0.0.1:" + port + "/api/CalneTro.aspx";
                // For "signin" the reply is expected as a DataSet whose first table's first row
                // holds the username.
                DataSet ds = (DataSet)SharedResources.SendRequestToServer("signin", "opt=signin&username=alice&password=secret");
                Assert.Equal("alice", ds.Tables[0].Rows[0]["username"]);
                // For other operations a string comes back, here containing the posted fields as
                // XML elements.
                string text = (string)SharedResources.SendRequestToServer("quota", "opt=quota&username=alice");
                Assert.Contains("<opt>quota</opt><username>alice</username>", text);
            }
            finally
            {
                server.Kill();
            }
        }
    }
}
