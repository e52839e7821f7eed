using System.Collections.Generic;
using System.Runtime.Serialization;

namespace FileTransferring
{
    /// <summary>
    /// What a peer asks: the action, who sends, and the file names in the order they will be sent.
    /// </summary>
    [DataContract]
    public class FilesTransfer
    {
        [DataMember]
        public Action Action { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public List<string> Files { get; set; }
    }
}
