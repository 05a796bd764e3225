using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Windows.Forms;

namespace JaldaFen
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // Finish a pending self-update downloaded on a previous run.
            ApplyPendingSelfUpdate();
            Application.Run(new MainForm());
        }

        // If a previous launcher run downloaded a new launcher to "<exe>.new",
        // swap it in now and relaunch
        // so the player is never running a stale launcher.
        static void ApplyPendingSelfUpdate()
        {
            try
            {
                string current = Application.ExecutablePath;
                string newPath = current + ".new";
                string oldPath = current + ".old";
                // This fails while the previous launcher is still exiting; the error is ignored
                // and deletion retried next launch.
                try { if (File.Exists(oldPath)) File.Delete(oldPath); } catch { }
                if (!File.Exists(newPath)) return;
                // Windows lets a running executable be renamed but not overwritten, so the current
                // copy moves aside first.
                File.Move(current, oldPath);   // rename the running exe out of the way
                try { File.Move(newPath, current); }
                catch { File.Delete(current); File.Move(oldPath, current); return; }   // put the running exe back
                Process.Start(new ProcessStartInfo
                {
                    FileName = current,
                    WorkingDirectory = Path.GetDirectoryName(current)
                });
                // Exit before any form opens so only the relaunched copy runs.
                Environment.Exit(0);
            }
            catch { }
        }
    }
}
