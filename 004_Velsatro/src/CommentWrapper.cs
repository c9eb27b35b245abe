/*
 * Wraps a serializable _Comment for the "Comments" table, forwarding every property to the one
 * wrapped instance; attributed properties name their columns, with CommentID as the primary key
 * and User left unmapped. CompareComments checks field-by-field equality against another _Comment
 * by reflection, and IsEmpty tests for any stored text or identifiers.
 */
using System;
using System.Reflection;

namespace Velsatro
{
    [Serializable]
    public class CommentWrapper : BaseWrapper
    {
        private _Comment _core;

        public CommentWrapper() : this(new _Comment()) { }

        public CommentWrapper(_Comment note)
        {
            _core = note ?? new _Comment();
            _table = "Comments";
        }

        public _Comment Core
        {
            get { return _core; }
            set { _core = value; }
        }

        [Velsatro("CommentID", IsPrimaryKey = true)]
        public Guid CommentId
        {
            get { return _core.CommentId; }
            set { _core.CommentId = value; }
        }

        [Velsatro("ContractID")]
        public Guid ContractId
        {
            get { return _core.ContractId; }
            set { _core.ContractId = value; }
        }

        /// <summary>
        /// Comment maps to the "Notes" column, UserId to "CommentBy" and Timestamp to
        /// "CommentDate".
        /// </summary>
        [Velsatro("Notes")]
        public string Comment
        {
            get { return _core.Comment; }
            set { _core.Comment = value; }
        }

        [Velsatro("CommentBy")]
        public Guid UserId
        {
            get { return _core.UserId; }
            set { _core.UserId = value; }
        }

        public string User
        {
            get { return _core.User; }
            set { _core.User = value; }
        }

        [Velsatro("CommentDate")]
        public DateTime Timestamp
        {
            get { return _core.Timestamp; }
            set { _core.Timestamp = value; }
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

        public bool CompareComments(_Comment cmnt)
        {
            try
            {
                // Only public fields of the wrapped object's runtime type are compared; properties
                // are not.
                FieldInfo[] fields = _core.GetType().GetFields();
                foreach (FieldInfo p in fields)
                {
                    // Fields null on both sides match; a null on one side only, or Equals
                    // returning false, ends the loop with false, so two Timestamps a single tick
                    // apart differ.
                    if (p.GetValue(cmnt) == null && p.GetValue(_core) == null)
                        continue;

                    else if (p.GetValue(cmnt) == null || !p.GetValue(cmnt).Equals(p.GetValue(_core)))
                        return false;
                }

                return true;
            }
            catch
            {
                // Reflection errors, such as a null argument making GetValue throw for an instance
                // field, give false instead of an exception.
                return false;
            }
        }

        public override bool IsEmpty()
        {
            bool stringsBlank = _core.Comment == string.Empty && _core.User == string.Empty;
            bool idsBlank = _core.CommentId == Guid.Empty && _core.ContractId == Guid.Empty && _core.UserId == Guid.Empty;

            return stringsBlank ? idsBlank : false;
        }
    }
}
