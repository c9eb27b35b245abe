/*
 * Data contract for a comment tied to a ContractId, with its author's ID and name, its time and an
 * active date range.
 */
using System;
using System.Runtime.Serialization;

namespace Velsatro
{
    [Serializable]
    [DataContract]
    public class _Comment
    {
        [DataMember]
        public Guid CommentId = Guid.Empty;

        [DataMember]
        public Guid ContractId = Guid.Empty;

        [DataMember]
        public string Comment = string.Empty;

        [DataMember]
        public Guid UserId = Guid.Empty;

        [DataMember]
        public string User = string.Empty;

        [DataMember]
        public DateTime Timestamp = DateTime.UtcNow;

        [DataMember]
        public DateTime ActiveStart = DateTime.UtcNow;

        /// <summary>
        /// ActiveEnd starts at DateTime.MaxValue while the other dates take the UTC time at
        /// construction.
        /// </summary>
        [DataMember]
        public DateTime ActiveEnd = DateTime.MaxValue;
    }
}
