/*
 * Defines the short record for a storage unit and a wrapper that maps it to database columns.
 * _SpaceListItem holds the ids, name, floor, type, condition, status, features and vehicle flag,
 * and _Space extends it. SpaceListItemWrapper keeps one instance in _core and reads and writes
 * through to it. It also tests whether that instance is still at its defaults and passes date
 * localisation on to each feature.
 */
using System;
using System.Runtime.Serialization;

namespace Velsatro
{
    [Serializable]
    [DataContract]
    public class _SpaceListItem
    {
        [DataMember] public Guid UnitId = Guid.Empty;
        [DataMember] public Guid LocationId = Guid.Empty;
        [DataMember] public Guid SizeId = Guid.Empty;
        [DataMember] public Guid UnitTypeId = Guid.Empty;
        [DataMember] public string Name = String.Empty;
        [DataMember] public string Floor = String.Empty;
        [DataMember] public string Type = String.Empty;
        /// <summary>
        /// A new record starts with Condition New and Status Available, the same values IsEmpty
        /// expects.
        /// </summary>
        [DataMember] public EnumUnitConditions Condition = EnumUnitConditions.New;
        [DataMember] public EnumUnitStatus Status = EnumUnitStatus.Available;
        /// <summary>
        /// Starts as a zero-length array rather than null; the wrapper still treats null as empty.
        /// </summary>
        [DataMember] public _UnitFeature[] Features = new _UnitFeature[0];
        [DataMember] public bool IsVehicle = false;
    }

    /// <summary>Value-type wrapper class is for XML serialization.
    /// Abstract provides SetDatesToLocality().</summary>
    [Serializable]
    public class SpaceListItemWrapper : BaseWrapper
    {
        private _SpaceListItem _core;
        public SpaceListItemWrapper() : this(new _SpaceListItem()) { }
        /// <summary>
        /// A null argument becomes a new blank record; unlike the space and feature wrappers, these
        /// constructors set no _table name.
        /// </summary>
        public SpaceListItemWrapper(_SpaceListItem s) { _core = s ?? new _SpaceListItem(); }
        public _SpaceListItem Core { get { return _core; } set { _core = value; } }

        /// <summary>
        /// The Velsatro attribute names the database column for each property. UnitID is marked as
        /// the primary key.
        /// </summary>
        [Velsatro("UnitID", IsPrimaryKey = true)]
        public Guid UnitId { get { return _core.UnitId; } set { _core.UnitId = value; } }
        [Velsatro("LocationID")]
        public Guid LocationId { get { return _core.LocationId; } set { _core.LocationId = value; } }
        [Velsatro("SizeID")]
        public Guid SizeId { get { return _core.SizeId; } set { _core.SizeId = value; } }
        [Velsatro("UnitName")]
        public string Name { get { return _core.Name; } set { _core.Name = value; } }
        [Velsatro("Floor")]
        public string Floor { get { return _core.Floor; } set { _core.Floor = value; } }
        [Velsatro("UnitTypeID")]
        public Guid UnitTypeId { get { return _core.UnitTypeId; } set { _core.UnitTypeId = value; } }
        [Velsatro("UnitType")]
        public string Type { get { return _core.Type; } set { _core.Type = value; } }
        [Velsatro("UnitCondition")]
        public EnumUnitConditions Condition { get { return _core.Condition; } set { _core.Condition = value; } }
        [Velsatro("UnitStatus")]
        public EnumUnitStatus Status { get { return _core.Status; } set { _core.Status = value; } }
        public _UnitFeature[] Features { get { return _core.Features; } set { _core.Features = value; } }
        [Velsatro("IsVehicle")]
        public bool IsVehicle { get { return _core.IsVehicle; } set { _core.IsVehicle = value; } }

        /// <summary>
        /// True only while every field equals its construction default, Condition and Status
        /// included, so changing Status away from Available makes the record non-empty. Strings
        /// must equal String.Empty, so a null one counts as set, while a null Features array counts
        /// as empty.
        /// </summary>
        public override bool IsEmpty()
        {
            return Condition == EnumUnitConditions.New && 0 == (Features == null ? 0 : Features.Length) && Floor == String.Empty && IsVehicle == false
                && Name == String.Empty && Status == EnumUnitStatus.Available && Type == String.Empty
                && LocationId == Guid.Empty && SizeId == Guid.Empty && UnitId == Guid.Empty && UnitTypeId == Guid.Empty;
        } // IsEmpty()

        public override void SetDatesToLocality(bool universal, TimeZoneInfo tz_info, bool azure)
        {
            // Base localisation runs first; each feature is then adjusted through a wrapper that
            // holds that same _UnitFeature object.
            base.SetDatesToLocality(universal, tz_info, azure);
            if (null != _core.Features && 0 < _core.Features.Length)
                foreach (var feature in _core.Features)
                    new UnitFeatureWrapper(feature).SetDatesToLocality(universal, tz_info, azure);
        } // SetDatesToLocality()

    } // class SpaceListItemWrapper

} // namespace Velsatro
