using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;

namespace FileTransferring
{
    public static class HelpClass
    {
        /// <summary>
        /// The main window, on whose thread the service does its UI work.
        /// </summary>
        public static Form Form;

        /// <summary>
        /// A free TCP port: the one the system gives a listener started on port 0.
        /// </summary>
        public static int GetAvailablePort()
        {
            TcpListener listener = new TcpListener(IPAddress.Any, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }
    }
}
