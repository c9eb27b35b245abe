/*
 * Describes a storage unit as a serializable record and wraps it for column-mapped access. _Space
 * adds placement, clearance, walk-order and vehicle-parking fields to the list-item record it
 * extends. SpaceWrapper holds one _Space in _core and exposes each field as a property tagged with
 * its Units column name. Every property reads and writes straight through to that one object. The
 * wrapper also compares the space with another one by content, tests whether every content field
 * is blank, and passes date localisation down to the nested size and to each feature after the
 * base class has run.
 */
using System;
using System.Data;
using System.Reflection;
using System.Runtime.Serialization;

namespace Velsatro
{
    /// <summary>
    /// Inherits the ids, name, floor, type, condition, status, features and vehicle flag from
    /// _SpaceListItem; the KnownType attribute registers that base type with the data contract
    /// serializer.
    /// </summary>
    [Serializable]
    [DataContract]
    [KnownType(typeof(_SpaceListItem))]
    public class _Space : _SpaceListItem
    {
        [DataMember] public string SortOrder = String.Empty;
        [DataMember] public string Notes = String.Empty;
        [DataMember] public string Building = String.Empty;
        [DataMember] public decimal HorizontalClearance = 0.0M;
        [DataMember] public decimal VerticalClearance = 0.0M;
        [DataMember] public int WalkOrder = 0;
        /// <summary>
        /// Set from the UTC clock when the object is built, so two fresh _Space instances seldom
        /// hold equal values here.
        /// </summary>
        [DataMember] public DateTime ActiveStart = DateTime.UtcNow;
        [DataMember] public DateTime ActiveEnd = DateTime.MaxValue;
        [DataMember] public _Size Size = new _Size(); // Nested within this Space
        [DataMember] public bool IsInside = false;
        [DataMember] public bool IsCovered = false;
        [DataMember] public bool IsMarked = false;
        [DataMember] public bool IsReservedOrNumbered = false;
    } // class _Space

    /// <summary>Value-type wrapper class is for serialization. 
    /// Abstract provides IsEmpty() and SetDatesToLocality().</summary>
    [Serializable]
    public class SpaceWrapper : BaseWrapper
    {
        private _Space _core;
        private bool _qualified = false;
        public SpaceWrapper() : this(new _Space()) { }
        /// <summary>
        /// A null argument is replaced by a new blank _Space, so _core starts non-null; both
        /// constructors set the table name to Units, the parameterless one through this chain.
        /// </summary>
        public SpaceWrapper(_Space s) { _core = s ?? new _Space(); _table = "Units"; }
        public _Space Core { get { return _core; } set { _core = value; } }

        [Velsatro("UnitID", IsPrimaryKey = true)]
        public Guid UnitId { get { return _core.UnitId; } set { _core.UnitId = value; } }
        [Velsatro("LocationID")]
        public Guid LocationId { get { return _core.LocationId; } set { _core.LocationId = value; } }
        [Velsatro("SizeID")]
        public Guid SizeId { get { return _core.SizeId; } set { _core.SizeId = value; } }
        [Velsatro("UnitTypeID")]
        public Guid UnitTypeId { get { return _core.UnitTypeId; } set { _core.UnitTypeId = value; } }
        [Velsatro("UnitName")]
        public string Name { get { return _core.Name; } set { _core.Name = value; } }
        [Velsatro("UnitSort")]
        public string SortOrder { get { return _core.SortOrder; } set { _core.SortOrder = value; } }
        [Velsatro("Notes")]
        public string Notes { get { return _core.Notes; } set { _core.Notes = value; } }
        [Velsatro("Building")]
        public string Building { get { return _core.Building; } set { _core.Building = value; } }
        [Velsatro("HorizontalClearance")]
        public decimal HorizontalClearance { get { return _core.HorizontalClearance; } set { _core.HorizontalClearance = value; } }
        [Velsatro("VerticalClearance")]
        public decimal VerticalClearance { get { return _core.VerticalClearance; } set { _core.VerticalClearance = value; } }
        [Velsatro("WalkSort")]
        public int WalkOrder { get { return _core.WalkOrder; } set { _core.WalkOrder = value; } }
        [Velsatro("Floor")]
        public string Floor { get { return _core.Floor; } set { _core.Floor = value; } }
        [Velsatro("ActiveStart")]
        public DateTime ActiveStart { get { return _core.ActiveStart; } set { _core.ActiveStart = value; } }
        [Velsatro("ActiveEnd")]
        public DateTime ActiveEnd { get { return _core.ActiveEnd; } set { _core.ActiveEnd = value; } }
        [Velsatro("UnitType")]
        public string Type { get { return _core.Type; } set { _core.Type = value; } }
        [Velsatro("UnitCondition")]
        public EnumUnitConditions Condition { get { return _core.Condition; } set { _core.Condition = value; } }
        [Velsatro("UnitStatus")]
        public EnumUnitStatus Status { get { return _core.Status; } set { _core.Status = value; } }
        /// <summary>
        /// Size and Features carry no column attribute; they are nested records that IsEmpty and
        /// SetDatesToLocality handle separately.
        /// </summary>
        public _Size Size { get { return _core.Size; } set { _core.Size = value; } }
        public _UnitFeature[] Features { get { return _core.Features; } set { _core.Features = value; } }
        [Velsatro("IsVehicle")]
        public bool IsVehicle { get { return _core.IsVehicle; } set { _core.IsVehicle = value; } }
        /// <summary>
        /// The four Veh columns map onto _Space fields whose names drop the Vehicle prefix, for
        /// example VehInside to IsInside.
        /// </summary>
        [Velsatro("VehInside")]
        public bool VehicleIsInside { get { return _core.IsInside; } set { _core.IsInside = value; } }
        [Velsatro("VehCovered")]
        public bool VehicleIsCovered { get { return _core.IsCovered; } set { _core.IsCovered = value; } }
        [Velsatro("VehMarked")]
        public bool VehicleMarked { get { return _core.IsMarked; } set { _core.IsMarked = value; } }
        [Velsatro("VehResOrNbr")]
        public bool VehicleReservedOrNumbered { get { return _core.IsReservedOrNumbered; } set { _core.IsReservedOrNumbered = value; } }

        /// <summary>
        /// Stored on the wrapper rather than in _core, so it is not part of the _Space data
        /// contract, and neither CompareSpaces nor IsEmpty looks at it.
        /// </summary>
        public bool Qualified { get { return _qualified; } set { _qualified = value; } }

        /// <summary>
        /// Returns true only if every public field of the wrapped space's runtime type, inherited
        /// ones included, has the same content in unit, and stops at the first difference. unit
        /// must be non-null, because FieldInfo.GetValue throws for an instance field with a null
        /// target.
        /// </summary>
        public bool CompareSpaces(_Space unit)
        {
            bool res = true; // Result of method

            // Size and Features are compared by content. ActiveStart, in the space and in its
            // size, differs unless it was copied.
            foreach (FieldInfo field in _core.GetType().GetFields())
            {
                // A null field in unit matches only a null field in the wrapped space; otherwise
                // SameContent decides, so two separate Features arrays holding equal ids, text,
                // icons and dates still match.
                if (null == field.GetValue(unit))
                {
                    if (null == field.GetValue(_core))
                        continue;
                    else
                    {
                        res = false;
                        break;
                    }
                }
                else if (false == SameContent(field.GetValue(unit), field.GetValue(_core)))
                {
                    res = false;
                    break;
                }
            } // foreach field in the class
            return res;
        } // CompareSpaces()

        // Values compare with Equals; arrays by their items and other records by their public fields.
        private static bool SameContent(object a, object b)
        {
            if (null == a || null == b)
                return null == a && null == b;
            // Strings and value types such as Guid, decimal, DateTime and enums compare with
            // Equals, so 1.0M and 1.00M count as equal.
            if (a is string || a.GetType().IsValueType)
                return a.Equals(b);
            // Objects of different runtime types never match, which also keeps the cast to Array
            // and the field reads on b below valid.
            if (a.GetType() != b.GetType())
                return false;
            Array items = a as Array;
            if (null != items)
            {
                Array others = (Array)b;
                // Arrays match when their lengths agree and each pair of items matches by
                // recursion; icons {1,2} and {1,3} fail at index 1.
                if (items.Length != others.Length)
                    return false;
                for (int i = 0; i < items.Length; i++)
                    if (false == SameContent(items.GetValue(i), others.GetValue(i)))
                        return false;
                return true;
            }
            // Any other object is compared through its public fields only; private fields and
            // properties take no part.
            foreach (FieldInfo field in a.GetType().GetFields())
                if (false == SameContent(field.GetValue(a), field.GetValue(b)))
                    return false;
            return true;
        } // SameContent()

        /// <summary>
        /// True only when every content field is blank; Type, Condition, Status, ActiveStart and
        /// ActiveEnd are not checked. Strings must equal String.Empty, so a null Name counts as
        /// filled in, while a null or zero-length Features array counts as empty. The clearances
        /// are tested by their sum, so 2.5 and 0 gives 2.5 and the space is not empty.
        /// </summary>
        public override bool IsEmpty()
        {
            return Building == String.Empty && Floor == String.Empty && HorizontalClearance + VerticalClearance == 0.0M && Name == String.Empty
                && Notes == String.Empty && SizeWrapper.IsEmpty(Size) && 0 == (Features == null ? 0 : Features.Length)
                && SortOrder == String.Empty && false == IsVehicle && false == VehicleIsCovered && false == VehicleIsInside
                && false == VehicleMarked && false == VehicleReservedOrNumbered && 0 == WalkOrder
                && (LocationId == Guid.Empty && SizeId == Guid.Empty && UnitId == Guid.Empty && UnitTypeId == Guid.Empty);
        } // IsEmpty()
        /// <summary>
        /// Checks a raw _Space over the same fields as the instance method and treats null as
        /// empty.
        /// </summary>
        public static bool IsEmpty(_Space s)
        {
            // Interpolation writes null strings as empty text, so the joined string is empty only
            // when all five strings are null or empty; a null Building with the rest empty still
            // passes. Because + binds tighter than ==, the clearances are again compared as a sum.
            return null == s
                ? true
                : String.IsNullOrEmpty($"{s.Building}{s.Floor}{s.Name}{s.Notes}{s.SortOrder}")
                && false == s.IsVehicle && false == s.IsCovered && false == s.IsInside
                && false == s.IsMarked && false == s.IsReservedOrNumbered && 0 == s.HorizontalClearance 
                + s.VerticalClearance && 0 == s.WalkOrder && (null == s.Features || 0 == s.Features.Length) 
                && SizeWrapper.IsEmpty(s.Size) && s.LocationId == Guid.Empty && s.SizeId == Guid.Empty 
                && s.UnitId == Guid.Empty && s.UnitTypeId == Guid.Empty;
        } // IsEmpty()

        public override void SetDatesToLocality(bool universal, TimeZoneInfo tz_info, bool azure)
        {
            // Base localisation runs before the nested records are adjusted.
            base.SetDatesToLocality(universal, tz_info, azure);
            new SizeWrapper(_core.Size).SetDatesToLocality(universal, tz_info, azure);
            // Each UnitFeatureWrapper holds the array's own _UnitFeature, not a copy; a null entry
            // is wrapped as a new blank feature, which is not stored back into the array.
            if (null != _core.Features && 0 < _core.Features.Length)
                foreach (var feature in _core.Features)
                    new UnitFeatureWrapper(feature).SetDatesToLocality(universal, tz_info, azure);
        } // SetDatesToLocality()

    } // class SpaceWrapper
} // namespace Velsatro
