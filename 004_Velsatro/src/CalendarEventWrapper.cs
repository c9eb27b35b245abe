/*
 * Wraps a serializable _CalendarEvent for the "Events" table: each property forwards to the one
 * wrapped instance, and those with a Velsatro attribute name the column they map to, EventID being
 * the primary key. CreatedBy and DisplayOn have no attribute and are carried only on the object.
 * IsEmpty reports whether the event holds any text or identifiers.
 */
using System;

namespace Velsatro
{
    [Serializable]
    public class CalendarEventWrapper : BaseWrapper
    {
        private _CalendarEvent _core;

        public CalendarEventWrapper() : this(new _CalendarEvent()) { }

        public CalendarEventWrapper(_CalendarEvent ce)
        {
            // A null argument is replaced by a new _CalendarEvent, whose dates start at the
            // current UTC time.
            _core = ce ?? new _CalendarEvent();
            _table = "Events";
        }

        public _CalendarEvent Core
        {
            get { return _core; }
            set { _core = value; }
        }

        [Velsatro("EventID", IsPrimaryKey = true)]
        public Guid EventId
        {
            get { return _core.EventId; }
            set { _core.EventId = value; }
        }

        /// <summary>
        /// Several names differ from their columns: CreatedById maps to "CreatedBy", DisplayAt to
        /// "DisplayLocation" and DisplayFor to "DisplayUser".
        /// </summary>
        [Velsatro("CreatedBy")]
        public Guid CreatedById
        {
            get { return _core.CreatedById; }
            set { _core.CreatedById = value; }
        }

        [Velsatro("DisplayLocation")]
        public Guid DisplayAt
        {
            get { return _core.DisplayAt; }
            set { _core.DisplayAt = value; }
        }

        [Velsatro("DisplayUser")]
        public Guid DisplayFor
        {
            get { return _core.DisplayFor; }
            set { _core.DisplayFor = value; }
        }

        [Velsatro("Recurring")]
        public EnumRecurringTypes Recurring
        {
            get { return _core.Recurring; }
            set { _core.Recurring = value; }
        }

        [Velsatro("Status")]
        public EnumItemStatusTypes Status
        {
            get { return _core.Status; }
            set { _core.Status = value; }
        }

        [Velsatro("IsUrgent")]
        public bool IsUrgent
        {
            get { return _core.IsUrgent; }
            set { _core.IsUrgent = value; }
        }

        [Velsatro("Title")]
        public string Title
        {
            get { return _core.Title; }
            set { _core.Title = value; }
        }

        [Velsatro("Message")]
        public string Message
        {
            get { return _core.Message; }
            set { _core.Message = value; }
        }

        public string CreatedBy
        {
            get { return _core.CreatedBy; }
            set { _core.CreatedBy = value; }
        }

        /// <summary>
        /// RangeStart and RangeEnd are stored in the ActiveStart and ActiveEnd columns.
        /// </summary>
        [Velsatro("ActiveStart")]
        public DateTime RangeStart
        {
            get { return _core.RangeStart; }
            set { _core.RangeStart = value; }
        }

        [Velsatro("ActiveEnd")]
        public DateTime RangeEnd
        {
            get { return _core.RangeEnd; }
            set { _core.RangeEnd = value; }
        }

        public DateTime DisplayOn
        {
            get { return _core.DisplayOn; }
            set { _core.DisplayOn = value; }
        }

        public override bool IsEmpty()
        {
            // Strings are compared to string.Empty, so a null value counts as filled.
            bool stringsBlank = _core.CreatedBy == string.Empty && _core.Title == string.Empty && _core.Message == string.Empty;
            bool idsBlank = _core.CreatedById == Guid.Empty && _core.DisplayAt == Guid.Empty && _core.DisplayFor == Guid.Empty && _core.EventId == Guid.Empty;

            // Empty only when all three strings and all four Guids are blank; Recurring, Status,
            // IsUrgent and every date are ignored, so a new event with its BiWeekly default still
            // counts as empty.
            return stringsBlank ? idsBlank : false;
        }
    }
}
