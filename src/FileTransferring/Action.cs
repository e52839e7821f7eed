/*
 * Names what a peer's transfer request asks for: an invitation or a cancellation.
 */
namespace FileTransferring
{
    public enum Action
    {
        Invite, Cancel
    }
}
