/*
 * Data contract carrying card payment details as public fields, each initialized to an empty
 * string or false. Those initializers run on construction but not when DataContractSerializer
 * deserializes, so members missing from incoming data stay at their type defaults, null for
 * strings.
 */
using System.Runtime.Serialization;

namespace Velsatro
{
    [DataContract]
    public class CCInfo
    {
        [DataMember]
        public bool SetAsAutoPay = false;

        [DataMember]
        public string ApprovalCode = string.Empty;

        [DataMember]
        public string AVSResult = string.Empty;

        [DataMember]
        public string TranID = string.Empty;

        [DataMember]
        public string Token = string.Empty;

        [DataMember]
        public string NameOnCard = string.Empty;

        [DataMember]
        public string Address = string.Empty;

        [DataMember]
        public string ZipCode = string.Empty;

        [DataMember]
        public string FirstFour = string.Empty;

        [DataMember]
        public string LastFour = string.Empty;

        [DataMember]
        public string Expiration = string.Empty;

        [DataMember]
        public string TypeOfCard = string.Empty;
    }
}
