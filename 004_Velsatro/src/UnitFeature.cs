/*
 * Describes a unit feature, with its id, image id, text, icon bytes and active period, and wraps
 * it for mapping to the UnitFeatures table. The wrapper reads and writes through to one
 * _UnitFeature and judges emptiness from its content fields only.
 */
using System;
using System.Runtime.Serialization;

namespace Velsatro
{
    [Serializable]
    [DataContract]
    public class _UnitFeature
    {
        [DataMember] public Guid UnitFeatureId = Guid.Empty;
        [DataMember] public Guid ImageId = Guid.Empty;
        [DataMember] public string Description = String.Empty;
        /// <summary>
        /// Starts as a zero-length array; IsEmpty treats both that and null as no icon.
        /// </summary>
        [DataMember] public byte[] Icon = new byte[0];
        [DataMember] public DateTime ActiveStart = DateTime.UtcNow;
        [DataMember] public DateTime ActiveEnd = DateTime.MaxValue;
    }

    /// <summary>Value-type wrapper class is for serialization.
    /// Abstract provides SetDatesToLocality().</summary>
    [Serializable]
    public class UnitFeatureWrapper : BaseWrapper
    {
        private _UnitFeature _core;
        public UnitFeatureWrapper() : this(new _UnitFeature()) { }
        /// <summary>
        /// A null argument becomes a new blank feature; both constructors set the table name.
        /// </summary>
        public UnitFeatureWrapper(_UnitFeature feature) { _core = feature ?? new _UnitFeature(); _table = "UnitFeatures"; }
        public _UnitFeature Core { get { return _core; } set { _core = value; } }

        [Velsatro("UnitFeatureID", IsPrimaryKey = true)]
        public Guid UnitFeatureId { get { return _core.UnitFeatureId; } set { _core.UnitFeatureId = value; } }
        [Velsatro("ImageID")]
        public Guid ImageID { get { return _core.ImageId; } set { _core.ImageId = value; } }
        /// <summary>
        /// Icon carries no column attribute, unlike the other properties here.
        /// </summary>
        public byte[] Icon { get { return _core.Icon; } set { _core.Icon = value; } }
        [Velsatro("Description")]
        public string Description { get { return _core.Description; } set { _core.Description = value; } }
        [Velsatro("ActiveStart")]
        public DateTime ActiveStart { get { return _core.ActiveStart; } set { _core.ActiveStart = value; } }
        [Velsatro("ActiveEnd")]
        public DateTime ActiveEnd { get { return _core.ActiveEnd; } set { _core.ActiveEnd = value; } }

        public override bool IsEmpty()
        {
            // Ignores ActiveStart and ActiveEnd, so a fresh feature is empty even though its
            // ActiveStart holds the construction time; a null Description counts as filled in.
            return Description == String.Empty && (Icon == null || 0 == Icon.Length) && ImageID == Guid.Empty && UnitFeatureId == Guid.Empty;
        }
    }
}
