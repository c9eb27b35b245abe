/*
 * Data contract for a competition record: three Guids, a nested _Entity, an array of _Size prices
 * and an active date range. Entity and Pricing start as new objects, so neither is null after
 * construction.
 */
using System;
using System.Runtime.Serialization;

namespace Velsatro
{
    [Serializable]
    [DataContract]
    public class _Competition
    {
        [DataMember]
        public Guid CompetitionId = Guid.Empty;

        [DataMember]
        public Guid EntityId = Guid.Empty;

        [DataMember]
        public Guid LocationId = Guid.Empty;

        [DataMember]
        public _Entity Entity = new _Entity();

        [DataMember]
        public _Size[] Pricing = new _Size[] { };

        [DataMember]
        public DateTime ActiveStart = DateTime.UtcNow;

        [DataMember]
        public DateTime ActiveEnd = DateTime.MaxValue;
    }
}
