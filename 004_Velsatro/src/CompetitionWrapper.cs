/*
 * Wraps a serializable _Competition, forwarding each property to the one wrapped instance;
 * attributed properties name their columns, CompetitionID being the primary key, while the nested
 * Entity and Pricing have none. IsEmpty also looks into those nested parts, and SetDatesToLocality
 * passes its date conversion down to them.
 */
using System;

namespace Velsatro
{
    [Serializable]
    public class CompetitionWrapper : BaseWrapper
    {
        private _Competition _core;

        public CompetitionWrapper() : this(new _Competition()) { }

        public CompetitionWrapper(_Competition comp)
        {
            _core = comp ?? new _Competition();
        }

        public _Competition Core
        {
            get { return _core; }
            set { _core = value; }
        }

        [Velsatro("CompetitionID", IsPrimaryKey = true)]
        public Guid CompetitionId
        {
            get { return _core.CompetitionId; }
            set { _core.CompetitionId = value; }
        }

        [Velsatro("EntityID")]
        public Guid EntityId
        {
            get { return _core.EntityId; }
            set { _core.EntityId = value; }
        }

        [Velsatro("LocationID")]
        public Guid LocationId
        {
            get { return _core.LocationId; }
            set { _core.LocationId = value; }
        }

        public _Entity Entity
        {
            get { return _core.Entity; }
            set { _core.Entity = value; }
        }

        public _Size[] Pricing
        {
            get { return _core.Pricing; }
            set { _core.Pricing = value; }
        }

        [Velsatro("ActiveStart")]
        public DateTime ActiveStart
        {
            get { return _core.ActiveStart; }
            set { _core.ActiveStart = value; }
        }

        [Velsatro("ActiveEnd")]
        public DateTime ActiveEnd
        {
            get { return _core.ActiveEnd; }
            set { _core.ActiveEnd = value; }
        }

        public override bool IsEmpty()
        {
            // Pricing counts as blank when null or empty; whether Entity is blank is decided by
            // EntityWrapper.IsEmpty.
            bool partsBlank = (_core.Pricing == null || _core.Pricing.Length == 0) && EntityWrapper.IsEmpty(_core.Entity);
            bool idsBlank = _core.CompetitionId == Guid.Empty && _core.EntityId == Guid.Empty && _core.LocationId == Guid.Empty;

            // Empty only when the nested parts and all three Guids are blank; the two dates are
            // ignored.
            return partsBlank ? idsBlank : false;
        }

        public override void SetDatesToLocality(bool universal, TimeZoneInfo tz_info, bool azure)
        {
            // The base class handles this wrapper first, then the same arguments go to the entity
            // and to each price.
            base.SetDatesToLocality(universal, tz_info, azure);

            var ew = new EntityWrapper(_core.Entity);
            ew.SetDatesToLocality(universal, tz_info, azure);

            // The null check lets a missing Pricing array skip the loop; each _Size gets a
            // short-lived SizeWrapper only to run the conversion.
            if (_core.Pricing != null && _core.Pricing.Length > 0)
            {
                foreach (var p in _core.Pricing)
                {
                    var w = new SizeWrapper(p);
                    w.SetDatesToLocality(universal, tz_info, azure);
                }
            }
        }
    }
}
