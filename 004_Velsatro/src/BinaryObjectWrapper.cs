/*
 * Exposes a serializable _BinaryObject through properties whose Velsatro attributes name the
 * columns they map to, with ObjectID as the primary key. Each property forwards to the single
 * wrapped instance, which Core also returns, and IsEmpty decides whether that instance carries any
 * data.
 */
using System;

namespace Velsatro
{
    [Serializable]
    public class BinaryObjectWrapper : BaseWrapper
    {
        private _BinaryObject _core;

        public BinaryObjectWrapper() : this(new _BinaryObject()) { }

        public BinaryObjectWrapper(_BinaryObject obj)
        {
            // A null argument is replaced by a new _BinaryObject, whose Content starts as an empty
            // array.
            _core = obj ?? new _BinaryObject();
        }

        public _BinaryObject Core
        {
            get { return _core; }
            set { _core = value; }
        }

        [Velsatro("ObjectID", IsPrimaryKey = true)]
        public Guid ObjectId
        {
            get { return _core.ObjectId; }
            set { _core.ObjectId = value; }
        }

        [Velsatro("OwnerID")]
        public Guid OwnerId
        {
            get { return _core.OwnerId; }
            set { _core.OwnerId = value; }
        }

        [Velsatro("Description")]
        public string Description
        {
            get { return _core.Description; }
            set { _core.Description = value; }
        }

        [Velsatro("Contents")]
        public byte[] Content
        {
            get { return _core.Content; }
            set { _core.Content = value; }
        }

        /// <summary>
        /// This property has no Velsatro attribute, so it has no mapped column.
        /// </summary>
        public EnumBinaryObjectTypes ObjectType
        {
            get { return _core.ObjectType; }
            set { _core.ObjectType = value; }
        }

        [Velsatro("DocumentType")]
        public EnumDocumentTypes DocumentType
        {
            get { return _core.DocumentType; }
            set { _core.DocumentType = value; }
        }

        /// <summary>
        /// Property and column names differ here: ImageType maps to "FormatType" and ImageCategory
        /// to "CategoryType".
        /// </summary>
        [Velsatro("FormatType")]
        public EnumImageFormatTypes ImageType
        {
            get { return _core.ImageType; }
            set { _core.ImageType = value; }
        }

        [Velsatro("CategoryType")]
        public EnumImageCategoryType ImageCategory
        {
            get { return _core.ImageCategory; }
            set { _core.ImageCategory = value; }
        }

        [Velsatro("FingerprintType")]
        public EnumFingerprintType FingerprintType
        {
            get { return _core.FingerprintType; }
            set { _core.FingerprintType = value; }
        }

        public override bool IsEmpty()
        {
            // Content counts as blank when null or zero bytes long; Description must equal
            // string.Empty exactly, so a null description makes the object non-empty.
            bool contentBlank = (_core.Content == null || _core.Content.Length == 0) && _core.Description == string.Empty;
            bool idsBlank = _core.ObjectId == Guid.Empty && _core.OwnerId == Guid.Empty;

            // Blank only when content, description and both Guids are blank; the five enum values
            // are ignored.
            return contentBlank ? idsBlank : false;
        }
    }
}
