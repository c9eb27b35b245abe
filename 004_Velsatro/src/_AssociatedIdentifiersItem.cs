/*
 * Data contract holding three related Guids, for a location, a contract and an associated ID, each
 * defaulting to Guid.Empty.
 */
using System;
using System.Runtime.Serialization;

namespace Velsatro
{
    [Serializable]
    [DataContract]
    public class _AssociatedIdentifiersItem
    {
        [DataMember]
        public Guid LocationId = Guid.Empty;

        [DataMember]
        public Guid ContractId = Guid.Empty;

        [DataMember]
        public Guid AssociatedId = Guid.Empty;
    }
}
