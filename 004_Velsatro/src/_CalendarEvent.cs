/*
 * Data contract for a calendar event: identifiers for the event, its display target and creator,
 * recurrence, status, text and a date range.
 */
using System;
using System.Runtime.Serialization;

namespace Velsatro
{
    [Serializable]
    [DataContract]
    public class _CalendarEvent
    {
        [DataMember]
        public Guid EventId = Guid.Empty;

        [DataMember]
        public Guid DisplayAt = Guid.Empty;

        [DataMember]
        public Guid DisplayFor = Guid.Empty;

        /// <summary>
        /// Recurring is explicitly set to BiWeekly, and the three dates below take the UTC time at
        /// which the object is built.
        /// </summary>
        [DataMember]
        public EnumRecurringTypes Recurring = EnumRecurringTypes.BiWeekly;

        [DataMember]
        public EnumItemStatusTypes Status;

        [DataMember]
        public bool IsUrgent;

        [DataMember]
        public string Title = string.Empty;

        [DataMember]
        public string Message = string.Empty;

        [DataMember]
        public Guid CreatedById = Guid.Empty;

        [DataMember]
        public string CreatedBy = string.Empty;

        [DataMember]
        public DateTime RangeStart = DateTime.UtcNow;

        [DataMember]
        public DateTime RangeEnd = DateTime.UtcNow;

        [DataMember]
        public DateTime DisplayOn = DateTime.UtcNow;
    }
}
