using System;
using System.Diagnostics;
using System.Drawing;
using System.ServiceModel;
using System.Windows.Forms;
using FileTransferring;

namespace MyRouter
{
    /// <summary>
    /// Shares a hosted network, and hosts the transfer service through which peers send files.
    /// </summary>
    public class FrmMainForm : Form
    {
        private readonly TextBox txtName = new TextBox { Location = new Point(12, 12), Width = 200 };
        private readonly TextBox txtKey = new TextBox { Location = new Point(12, 40), Width = 200, UseSystemPasswordChar = true };
        private readonly Label lblOutput = new Label { Location = new Point(12, 100), Size = new Size(300, 150) };
        private readonly ServiceHost host = new ServiceHost(typeof(TransferClass), new Uri("net.tcp://localhost:8524/"));

        public FrmMainForm()
        {
            Text = "MyRouter";
            ClientSize = new Size(324, 262);
            Button btnStart = new Button { Text = "Start", Location = new Point(12, 70) };
            Button btnStop = new Button { Text = "Stop", Location = new Point(97, 70) };
            btnStart.Click += delegate { Run(StartCommands(txtName.Text, txtKey.Text)); };
            btnStop.Click += delegate { Run(StopCommands(txtName.Text)); };
            Controls.AddRange(new Control[] { txtName, txtKey, btnStart, btnStop, lblOutput });
            HelpClass.Form = this;
            host.AddServiceEndpoint(typeof(ITransfer), new NetTcpBinding(SecurityMode.None), "Transfer");
            host.Open();
            FormClosed += delegate { host.Close(); };
        }

        /// <summary>
        /// The netsh arguments that start the network, in order.
        /// </summary>
        protected virtual string[] StartCommands(string name, string key)
        {
            return new[] { String.Format("wlan set hostednetwork mode=allow ssid=\"{0}\" key=\"{1}\"", name, key), "wlan start hostednetwork" };
        }

        /// <summary>
        /// The netsh arguments that stop the network, in order.
        /// </summary>
        protected virtual string[] StopCommands(string name)
        {
            return new[] { "wlan stop hostednetwork" };
        }

        /// <summary>
        /// Runs netsh with each command's arguments in turn and adds what it prints to the label.
        /// The first command that fails ends the list.
        /// </summary>
        private void Run(string[] commands)
        {
            foreach (string arguments in commands)
            {
                using (Process netsh = Process.Start(new ProcessStartInfo("netsh", arguments) { UseShellExecute = false, RedirectStandardOutput = true, CreateNoWindow = true }))
                {
                    lblOutput.Text += netsh.StandardOutput.ReadToEnd();
                    netsh.WaitForExit();
                    if (netsh.ExitCode != 0) break;
                }
            }
        }

        /// <summary>
        /// A second copy of the program posts WM_SHOWME: the window comes forward.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            if (m.Msg == NativeMethods.WM_SHOWME)
            {
                if (WindowState == FormWindowState.Minimized) WindowState = FormWindowState.Normal;
                Activate();
            }
            base.WndProc(ref m);
        }
    }
}
