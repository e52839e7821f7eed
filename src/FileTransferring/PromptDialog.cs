/*
 * Builds the window that shows who is sending and how many files, and closes with the result of
 * the button pressed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace FileTransferring
{
    /// <summary>
    /// Asks whether to take the files: Accept answers OK, Decline answers Cancel.
    /// </summary>
    public class PromptDialog : Form
    {
        public PromptDialog(string name, int count)
        {
            Text = "Receive files";
            ClientSize = new Size(300, 80);
            Button accept = new Button { Text = "Accept", DialogResult = DialogResult.OK, Location = new Point(130, 45) };
            Button decline = new Button { Text = "Decline", DialogResult = DialogResult.Cancel, Location = new Point(215, 45) };
            // With name "Peer" and count 2 the label reads "Peer wants to send you 2 file(s)."
            Controls.Add(new Label { Text = String.Format("{0} wants to send you {1} file(s).", name, count), AutoSize = true, Location = new Point(12, 15) });
            Controls.Add(accept);
            Controls.Add(decline);
            // Enter presses Accept and Escape presses Decline, so the keyboard gives the same two
            // answers as the buttons.
            AcceptButton = accept;
            CancelButton = decline;
        }
    }
}
