/*
 * Holds one postal address of an entity as fifteen public fields, each marked DataMember so the
 * data contract serializer reads and writes them by field name.
 */
using System;
using System.Runtime.Serialization;

namespace Velsatro
{
    /// <summary>
    /// Postal address of an entity. Strings start as string.Empty, and the active window runs from
    /// creation to DateTime.MaxValue.
    /// </summary>
    [Serializable]
    [DataContract]
    public class _Address
    {
        [DataMember]
        public Guid AddressId = Guid.Empty;

        [DataMember]
        public Guid EntityId = Guid.Empty;

        [DataMember]
        public string AddressLine1 = string.Empty;

        [DataMember]
        public string AddressLine2 = string.Empty;

        [DataMember]
        public string Attn = string.Empty;

        [DataMember]
        public string City = string.Empty;

        [DataMember]
        public string Region = string.Empty;

        [DataMember]
        public string PostalCode = string.Empty;

        [DataMember]
        public string Country = string.Empty;

        [DataMember]
        public string Description = string.Empty;

        [DataMember]
        public EnumAddressTypes Type = EnumAddressTypes.Primary;

        /// <summary>
        /// Latitude and Longitude start at 0, having no initializer.
        /// </summary>
        [DataMember]
        public decimal Latitude;

        [DataMember]
        public decimal Longitude;

        /// <summary>
        /// The data contract serializer does not run field initializers, so a deserialized address
        /// that lacks a member keeps null or the type's default there, not string.Empty, UtcNow or
        /// MaxValue.
        /// </summary>
        [DataMember]
        public DateTime ActiveStart = DateTime.UtcNow;

        [DataMember]
        public DateTime ActiveEnd = DateTime.MaxValue;
    }
}
