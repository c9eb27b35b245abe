/*
 * Data contract holding a stored binary object with its identifiers, description and type enums.
 * Content starts as an empty array rather than null, and the five enums start at value zero.
 */
using System;
using System.Runtime.Serialization;

namespace Velsatro
{
    [Serializable]
    [DataContract]
    public class _BinaryObject
    {
        [DataMember]
        public Guid ObjectId = Guid.Empty;

        [DataMember]
        public Guid OwnerId = Guid.Empty;

        [DataMember]
        public string Description = string.Empty;

        [DataMember]
        public byte[] Content = new byte[] { };

        [DataMember]
        public EnumBinaryObjectTypes ObjectType;

        [DataMember]
        public EnumDocumentTypes DocumentType;

        [DataMember]
        public EnumImageFormatTypes ImageType;

        [DataMember]
        public EnumImageCategoryType ImageCategory;

        [DataMember]
        public EnumFingerprintType FingerprintType;
    }
}
