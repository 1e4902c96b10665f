/*
 * Starts the program either as an uninstall launcher or as a single-instance GUI. A "/u=<guid>"
 * argument hands that product code to msiexec for removal and exits; otherwise a named mutex stops
 * a second instance before the splash form runs.
 */
using System;
using System.Windows.Forms;
using System.Threading;
using System.Diagnostics;

namespace CalneTro
{
    static class Program
    {
        private static Mutex singleton = new Mutex(true, "CalneTro");
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            string[] args = Environment.GetCommandLineArgs();
            foreach (string arg in args)
            {
                // Only the part before '=' is compared, case-insensitively, so "/U={...}" also
                // triggers removal.
                if (arg.Split('=')[0].ToLower() == "/u")
                {
                    string guid = arg.Split('=').Length > 1 ? arg.Split('=')[1] : string.Empty;
                    Guid productCode;
                    // A missing or malformed GUID ends the program without opening any window.
                    if (!Guid.TryParse(guid, out productCode))
                        return;
                    string systemPath = Environment.GetFolderPath(Environment.SpecialFolder.System);
                    ProcessStartInfo info = new ProcessStartInfo(systemPath + "/msiexec.exe", "/x " + productCode.ToString("B"));
                    Process.Start(info);
                    return;
                }
            }
            // With a zero timeout, this exits at once if another process holds the named mutex.
            if (!singleton.WaitOne(TimeSpan.Zero, true))
                return;
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new Splash());
        }
    }
}
