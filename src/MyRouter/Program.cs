/*
 * Entry point that allows a single instance through a named mutex and picks the main form by OS
 * version. Ad hoc mode runs on 5.1 or 6.0 or with --AdHoc, and the other form runs on 6.1 or
 * later. A second launch broadcasts WM_SHOWME instead. An INSTALLER argument only relaunches the
 * executable without arguments.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using System.Threading;

namespace MyRouter
{
    static class Program
    {
        static readonly Mutex mutex = new Mutex(true, "{f1cb797f-bf34-495c-bda9-efe098837651}");

        public static bool IsAdHoc = false;
        public static OperatingSystem os=Environment.OSVersion;
        public static Version ver=os.Version;
        [STAThread]
        static void Main(string[] args)
        {
            if (args.Length == 1 && args[0] == "INSTALLER")
            {
                Process.Start(Application.ExecutablePath);
            }
            else 
            {
                // A zero timeout returns at once, and the result is true only when this process
                // holds the mutex.
                if (Program.mutex.WaitOne(TimeSpan.Zero, true))
                {
                    Application.EnableVisualStyles();
                    Application.SetCompatibleTextRenderingDefault(false);
                    // These are string prefix checks; for example "6.1.7601" matches neither
                    // prefix and falls to the version comparison.
                    if ((args.Length == 1 && args[0] == "--AdHoc")||(os.Version.ToString().StartsWith("5.1")||os.Version.ToString().StartsWith("6.0")))
                    {
                        // Only the exact "Service Pack 2" string on 5.1 is rejected.
                        if (os.Version.ToString().StartsWith("5.1") && os.ServicePack == "Service Pack 2")
                        {
                            MessageBox.Show("WiFi HotSpot Creator requires Service Pack 3 to be compatible for AdHoc mode");
                            Application.Exit();
                            return;
                        }
                        IsAdHoc = true;
                        Application.Run(new AdHocMainForm());
                    }
                    else if(os.Version >= new Version(6, 1))
                    {
                        IsAdHoc = false;
                        Application.Run(new FrmMainForm());
                    }
                    // Versions matching neither branch, such as 5.2, run no form and reach this
                    // release immediately.
                    Program.mutex.ReleaseMutex();
                }
                else
                {
                    NativeMethods.PostMessage(
                        (IntPtr)NativeMethods.HWND_BROADCAST,
                        NativeMethods.WM_SHOWME,
                        IntPtr.Zero,
                        IntPtr.Zero);
                }

            }
         }
    }
}
