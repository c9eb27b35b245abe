/*
 * Lists the 27 whole-hour offsets from -12 to +14, and each member's number is its offset, so a
 * TZOffset value converts by a plain cast: (GMTOffset)(-5) is Minus5 and (int)GMTOffset.Plus9 is
 * 9. An offset that is not a whole hour, such as +5:30, has no member.
 */
namespace Velsatro
{
    /// <summary>
    /// Offsets from Greenwich Mean Time in whole hours; the value is the number of hours, as held
    /// in the INT column TZOffset.
    /// </summary>
    [System.Runtime.Serialization.DataContract]
    public enum GMTOffset
    {
        /// <summary>
        /// Every member carries EnumMember because the enum is a data contract; the serializer
        /// writes a member by its name and cannot serialize a member that lacks the attribute, so a
        /// new member needs one too.
        /// </summary>
        [System.Runtime.Serialization.EnumMember]
        Minus12 = -12,

        [System.Runtime.Serialization.EnumMember]
        Minus11 = -11,

        [System.Runtime.Serialization.EnumMember]
        Minus10 = -10,

        [System.Runtime.Serialization.EnumMember]
        Minus9 = -9,

        [System.Runtime.Serialization.EnumMember]
        Minus8 = -8,

        [System.Runtime.Serialization.EnumMember]
        Minus7 = -7,

        [System.Runtime.Serialization.EnumMember]
        Minus6 = -6,

        [System.Runtime.Serialization.EnumMember]
        Minus5 = -5,

        [System.Runtime.Serialization.EnumMember]
        Minus4 = -4,

        [System.Runtime.Serialization.EnumMember]
        Minus3 = -3,

        [System.Runtime.Serialization.EnumMember]
        Minus2 = -2,

        [System.Runtime.Serialization.EnumMember]
        Minus1 = -1,

        [System.Runtime.Serialization.EnumMember]
        GMT = 0,

        [System.Runtime.Serialization.EnumMember]
        Plus1 = 1,

        [System.Runtime.Serialization.EnumMember]
        Plus2 = 2,

        [System.Runtime.Serialization.EnumMember]
        Plus3 = 3,

        [System.Runtime.Serialization.EnumMember]
        Plus4 = 4,

        [System.Runtime.Serialization.EnumMember]
        Plus5 = 5,

        [System.Runtime.Serialization.EnumMember]
        Plus6 = 6,

        [System.Runtime.Serialization.EnumMember]
        Plus7 = 7,

        [System.Runtime.Serialization.EnumMember]
        Plus8 = 8,

        [System.Runtime.Serialization.EnumMember]
        Plus9 = 9,

        [System.Runtime.Serialization.EnumMember]
        Plus10 = 10,

        [System.Runtime.Serialization.EnumMember]
        Plus11 = 11,

        [System.Runtime.Serialization.EnumMember]
        Plus12 = 12,

        [System.Runtime.Serialization.EnumMember]
        Plus13 = 13,

        /// <summary>
        /// Plus14 is the highest member; an int outside -12 to 14, such as 15, still casts to
        /// GMTOffset but matches no name, and the data contract serializer rejects such a value.
        /// </summary>
        [System.Runtime.Serialization.EnumMember]
        Plus14 = 14
    }
}
