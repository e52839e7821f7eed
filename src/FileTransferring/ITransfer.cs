/*
 * WCF contract with one operation answering a transfer request; the same interface is its callback
 * contract.
 */
using System.Collections.Generic;
using System.ServiceModel;
using System.Collections;

namespace FileTransferring
{
    [ServiceContract(CallbackContract = typeof(ITransfer))]
    public interface ITransfer
    {
        [OperationContract]
        IEnumerable<object> SendQuery(string ip, FilesTransfer transfer, int sport);
    }
}
