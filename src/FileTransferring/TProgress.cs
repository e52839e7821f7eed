using System;
using System.Drawing;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;

namespace FileTransferring
{
    /// <summary>
    /// The receiving window: its bar steps once for each file that has arrived.
    /// </summary>
    public class TProgress : Form
    {
        public int sport;
        public Thread ReceiveThread;
        private readonly int port;
        private readonly ProgressBar bar = new ProgressBar { Location = new Point(12, 12), Width = 260, Step = 1 };

        public TProgress(Form owner, int port)
        {
            Owner = owner;
            this.port = port;
            Text = "Receiving files";
            ClientSize = new Size(284, 45);
            Controls.Add(bar);
        }

        /// <summary>
        /// Takes one connection on the port and reads the transfer's files from it, in order, each
        /// as an 8-byte length and then its bytes, into Received in My Documents.
        /// </summary>
        public void ReceiveFiles(object transfer)
        {
            FilesTransfer files = (FilesTransfer)transfer;
            string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "Received");
            Directory.CreateDirectory(folder);
            byte[] buffer = new byte[81920];
            TcpListener listener = new TcpListener(IPAddress.Any, port);
            listener.Start();
            Invoke((MethodInvoker)delegate { bar.Maximum = files.Files.Count; });
            using (TcpClient client = listener.AcceptTcpClient())
            using (BinaryReader reader = new BinaryReader(client.GetStream()))
            {
                foreach (string name in files.Files)
                {
                    using (FileStream file = File.Create(Path.Combine(folder, name)))
                        for (long left = reader.ReadInt64(); left > 0; )
                        {
                            int read = reader.Read(buffer, 0, (int)Math.Min(buffer.Length, left));
                            if (read == 0) throw new EndOfStreamException();
                            file.Write(buffer, 0, read);
                            left -= read;
                        }
                    Invoke((MethodInvoker)bar.PerformStep);
                }
            }
            listener.Stop();
            Invoke((MethodInvoker)Close);
        }
    }
}
