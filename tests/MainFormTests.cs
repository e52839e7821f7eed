/*
 * Drives the real main windows end to end. Each test opens a window on its own STA thread, works
 * it through Invoke, and closes it in Dispose. The static constructor puts the stubs folder first
 * on PATH, so a netsh placed there is found ahead of any other. The transfer test goes through the
 * service's TCP endpoint, answers the prompt, and then streams files to the port it was given.
 */
using System;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.ServiceModel;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using FileTransferring;
using MyRouter;
using Xunit;
using Action = FileTransferring.Action;

// The main windows share the service's fixed port, and the tests answer the one open prompt.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    public class MainFormTests : IDisposable
    {
        /// <summary>
        /// Set on the window's thread by Open and used by every test and by Dispose, so Open must
        /// run first.
        /// </summary>
        private FrmMainForm form;

        static MainFormTests()
        {
            string stubs = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../stubs");
            // The colon separator is the Unix form of PATH.
            Environment.SetEnvironmentVariable("PATH", stubs + ":" + Environment.GetEnvironmentVariable("PATH"));
        }

        /// <summary>
        /// Runs the window as Program does, on an STA thread of its own, until it is shown.
        /// </summary>
        private void Open(Func<FrmMainForm> create)
        {
            var shown = new ManualResetEventSlim();
            // Application.Run gives the window a message loop, which the test thread's Invoke
            // calls need.
            var thread = new Thread(() => { form = create(); form.Shown += delegate { shown.Set(); }; Application.Run(form); });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            // Fails the test if the window is not shown within ten seconds.
            Assert.True(shown.Wait(10000));
        }

        public void Dispose()
        {
            // Closing on the window's own thread ends Application.Run there. The FormClosed
            // handler also closes the service host, which frees port 8524 for the next test.
            form.Invoke((MethodInvoker)form.Close);
        }

        private string Start(string name, string key)
        {
            // Everything runs inside one Invoke because the controls belong to the window's
            // thread. The click runs netsh synchronously, so the label holds the full output when
            // it is returned.
            return (string)form.Invoke((Func<string>)delegate
            {
                // Run appends to the label, so clearing it first leaves only this click's output.
                form.Controls.OfType<Label>().Single().Text = "";
                // The name box comes first and the key box second, in the order the constructor
                // adds them.
                var boxes = form.Controls.OfType<TextBox>().ToList();
                boxes[0].Text = name;
                boxes[1].Text = key;
                form.Controls.OfType<Button>().First(b => b.Text == "Start").PerformClick();
                return form.Controls.OfType<Label>().Single().Text;
            });
        }

        [Fact]
        public async Task AnAcceptedInvitationReceivesTheFilesInOrder()
        {
            Open(() => new FrmMainForm());
            var factory = new DuplexChannelFactory<ITransfer>(new InstanceContext(new TransferClass()), new NetTcpBinding(SecurityMode.None), "net.tcp://localhost:8524/Transfer");
            string[] names = { Guid.NewGuid() + ".bin", Guid.NewGuid() + ".txt" };
            // SendQuery waits for the prompt's answer, so it runs on a pool thread while Answer
            // clicks OK.
            var answer = Task.Run(() => factory.CreateChannel().SendQuery("localhost", TransferClassTests.Transfer(Action.Invite, names), 0).ToList());
            TransferClassTests.Answer(DialogResult.OK);
            var reply = await answer;
            // A first element of 0 means accepted. The second is the port the receiver listens on.
            Assert.Equal(0, reply[0]);

            // Each content is a fresh 16-byte GUID plus 100000 zero bytes, 100016 in all. That is
            // more than one 81920-byte receive buffer, and the two files differ.
            var contents = names.Select(n => Guid.NewGuid().ToByteArray().Concat(new byte[100000]).ToArray()).ToList();
            TcpClient peer = null;
            // The receiver listens from its own thread, so connecting is retried for up to ten
            // seconds.
            Assert.True(SpinWait.SpinUntil(() => { try { peer = new TcpClient("localhost", (int)reply[1]); return true; } catch (SocketException) { return false; } }, 10000));
            using (var writer = new BinaryWriter(peer.GetStream()))
                foreach (byte[] content in contents)
                {
                    // Each file goes as an 8-byte length and then its bytes, in the order of the
                    // names, which is what ReceiveFiles reads.
                    writer.Write((long)content.Length);
                    writer.Write(content);
                }
            // The progress window closes itself after the last file, so its disappearance marks
            // the end of receiving.
            Assert.True(SpinWait.SpinUntil(() => !Application.OpenForms.OfType<TProgress>().Any(), 10000));
            string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "Received");
            for (int i = 0; i < names.Length; i++)
                Assert.Equal(contents[i], File.ReadAllBytes(Path.Combine(folder, names[i])));
            factory.Close();
        }

        [Fact]
        public void StartRunsTheHostedNetworkCommandsUntilOneIsRefused()
        {
            Open(() => new FrmMainForm());
            // An eight-character key lets both commands run, so the output ends with the start
            // message.
            Assert.EndsWith("The hosted network started.\n", Start("Home", "12345678"));
            // A five-character key is refused by the first command, so Run stops before the start
            // command.
            string refused = Start("Home", "12345");
            Assert.Contains("8 to 63", refused);
            Assert.DoesNotContain("started", refused);
        }

        [Fact]
        public void AdHocStartConnectsThroughItsOwnCommands()
        {
            Open(() => new AdHocMainForm());
            // The ad-hoc window runs its own add-profile and connect commands, and the connect's
            // message ends the output.
            Assert.EndsWith("Connection request was completed successfully.\n", Start("Home", "12345678"));
        }
    }
}
