/*
 * Data contract for a contact record built from flags, Guids, nested objects and dates. Many
 * values come in pairs, an ID with a readable name or object, such as SourceId and Source or
 * SizeId and Size; nothing here keeps the two in step, so each must be set on its own.
 */
using System;
using System.Runtime.Serialization;

namespace Velsatro
{
    [Serializable]
    [DataContract]
    public class _Contact
    {
        [DataMember]
        public bool IsExpiring = false;

        [DataMember]
        public bool HasAppointment = false;

        [DataMember]
        public Guid LocationId = Guid.Empty;

        [DataMember]
        public Guid ContactId = Guid.Empty;

        [DataMember]
        public Guid EntityId = Guid.Empty;

        [DataMember]
        public _Entity Contact = new _Entity();

        /// <summary>
        /// These four dates start at DateTime.MinValue, unlike ActiveStart, which takes the UTC
        /// time at construction, and ActiveEnd, which starts at DateTime.MaxValue.
        /// </summary>
        [DataMember]
        public DateTime Beginning = DateTime.MinValue;

        [DataMember]
        public DateTime Expires = DateTime.MinValue;

        [DataMember]
        public DateTime FollowUp = DateTime.MinValue;

        [DataMember]
        public DateTime Appointment = DateTime.MinValue;

        /// <summary>
        /// Type is explicitly set to CallCenter and Status to Converted.
        /// </summary>
        [DataMember]
        public EnumContactTypes Type = EnumContactTypes.CallCenter;

        [DataMember]
        public Guid OutcomeId = Guid.Empty;

        [DataMember]
        public _ContactOutcome Outcome = new _ContactOutcome();

        [DataMember]
        public Guid SourceId = Guid.Empty;

        [DataMember]
        public string Source = string.Empty;

        [DataMember]
        public Guid CategoryId = Guid.Empty;

        [DataMember]
        public string Category = string.Empty;

        [DataMember]
        public Guid ReasonId = Guid.Empty;

        [DataMember]
        public string Reason = string.Empty;

        [DataMember]
        public EnumContactStatus Status = EnumContactStatus.Converted;

        [DataMember]
        public Guid UnitTypeID = Guid.Empty;

        [DataMember]
        public string UnitType = string.Empty;

        /// <summary>
        /// Features, Size, Contact and Outcome start as new empty instances, so none is null after
        /// construction.
        /// </summary>
        [DataMember]
        public _UnitFeature[] Features = new _UnitFeature[] { };

        [DataMember]
        public Guid SizeId = Guid.Empty;

        [DataMember]
        public _Size Size = new _Size();

        [DataMember]
        public DateTime ActiveStart = DateTime.UtcNow;

        [DataMember]
        public DateTime ActiveEnd = DateTime.MaxValue;
    }
}
