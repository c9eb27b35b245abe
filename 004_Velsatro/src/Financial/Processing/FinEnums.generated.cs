/*
 * Lists the card and ACH processors as a data contract, with None = 0 as the value of any unset
 * field. Names serialize as written, so renaming a member changes its serialized text.
 */
namespace Velsatro.Financial.Processing
{
    /// <summary>
    /// Credit Card and ACH Processor enumerated types.
    /// </summary>
    [System.Runtime.Serialization.DataContract]
    public enum EnumProcessorTypes
    {
        [System.Runtime.Serialization.EnumMember]
        None = 0,

        [System.Runtime.Serialization.EnumMember]
        PayPros = 1,

        [System.Runtime.Serialization.EnumMember]
        TrustCommerce = 2,

        [System.Runtime.Serialization.EnumMember]
        PaxPOS = 3,

        [System.Runtime.Serialization.EnumMember]
        ELTEREL = 4,

        [System.Runtime.Serialization.EnumMember]
        OpenEdge = 5,

        [System.Runtime.Serialization.EnumMember]
        Cayan = 6,
    }
}
