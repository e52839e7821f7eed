/*
 * Handles incoming transfer requests on the service side. An invitation reserves a free port and
 * shows a dialog. On acceptance, it opens a progress form on the UI thread and starts that form's
 * ReceiveFiles on a new thread with the transfer. The reply is a two-item list of status code and
 * port.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Threading;
using System.ServiceModel;
namespace FileTransferring
{
    [ServiceBehavior(
     InstanceContextMode = InstanceContextMode.PerSession,
     ConcurrencyMode = ConcurrencyMode.Multiple,
     UseSynchronizationContext = false,
     IncludeExceptionDetailInFaults = true
    )]
    public class TransferClass : ITransfer
    {
        private AutoResetEvent tcontinue = new AutoResetEvent(false);
        private TProgress form;
        public IEnumerable<object> SendQuery(string ip, FilesTransfer transfer,int sport)
        {
            int Port = 0;
            // Status 2 means any action other than Invite, status 1 means the user declined, and
            // status 0 returns the reserved port.
            if (transfer.Action == Action.Invite)
            {
                Port = HelpClass.GetAvailablePort();
                PromptDialog prompt = new PromptDialog(transfer.Name, transfer.Files.Count);

                if (prompt.ShowDialog() == DialogResult.OK)
                {
                    ThreadStart showProgress=delegate
                    {
                       form = new TProgress(null, Port);
                       form.sport = sport;
                       form.Show();
                       form.ReceiveThread = new Thread(form.ReceiveFiles);
                       form.ReceiveThread.Start(transfer);
                    };
                    // BeginInvoke queues the form creation on the UI thread and does not wait, so
                    // the port reply can reach the caller before the form exists.
                    HelpClass.Form.BeginInvoke(showProgress);
                }
                else return new List<object>() { 1 ,0};
            }
            else return new List<object>() { 2,0 };
            return new List<object>() { 0, Port };

        }
    }
}
