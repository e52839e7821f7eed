/*
 * Checks the answers SendQuery gives without a main window. A non-Invite action gives {2, 0} at
 * once. A declined invitation gives {1, 0} once the prompt is answered. The two helpers, one
 * building a request and one answering the open prompt, are shared with MainFormTests.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using FileTransferring;
using Xunit;
using Action = FileTransferring.Action;

namespace Tests
{
    public class TransferClassTests
    {
        internal static FilesTransfer Transfer(Action action, params string[] files)
        {
            return new FilesTransfer { Action = action, Name = "Peer", Files = new List<string>(files) };
        }

        /// <summary>
        /// Answers the open PromptDialog as its user would, on the dialog's own thread.
        /// </summary>
        internal static void Answer(DialogResult result)
        {
            PromptDialog dialog = null;
            // The dialog must exist and have a handle before Invoke can post to its thread. This
            // polls for up to ten seconds.
            Assert.True(SpinWait.SpinUntil(() => (dialog = Application.OpenForms.OfType<PromptDialog>().FirstOrDefault()) != null && dialog.IsHandleCreated, 10000));
            // Setting DialogResult closes the modal dialog with that result, as clicking its
            // button would.
            dialog.Invoke((MethodInvoker)delegate { dialog.DialogResult = result; });
        }

        [Fact]
        public void AnActionOtherThanInviteGivesTwoWithoutAsking()
        {
            Assert.Equal(new object[] { 2, 0 }, new TransferClass().SendQuery("localhost", Transfer(Action.Cancel, "a.txt"), 0));
        }

        [Fact]
        public async Task AnInvitationDeclinedAtThePromptGivesOne()
        {
            // SendQuery waits on the prompt, so it runs on a pool thread while this thread
            // answers.
            var answer = Task.Run(() => new TransferClass().SendQuery("localhost", Transfer(Action.Invite, "a.txt"), 0));
            Answer(DialogResult.Cancel);
            Assert.Equal(new object[] { 1, 0 }, await answer);
        }
    }
}
