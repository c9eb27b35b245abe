/*
 * Holds one unit held for a customer: the unit's ids and name, the customer and card details, a
 * comment, and the amount due as a total plus a table of amounts keyed by string.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Velsatro
{
    using FeeDictionary = Dictionary<string, Decimal>;

    [Serializable]
    [DataContract]
    public class HeldUnit
    {
        [DataMember] public Decimal TotalDue = 0.0M;
        /// <summary>
        /// FeeDictionary is an alias for Dictionary&lt;string, Decimal&gt;; TotalDue is a separate
        /// field and is not computed from ItemsDue within this class.
        /// </summary>
        [DataMember] public FeeDictionary ItemsDue = new FeeDictionary();
        [DataMember] public Guid UnitId = Guid.Empty;
        [DataMember] public Guid LocationId = Guid.Empty;
        [DataMember] public Guid SizeId = Guid.Empty;
        [DataMember] public string UnitName = String.Empty;
        [DataMember] public EntityInfo Customer = new EntityInfo();
        [DataMember] public CCInfo Payment = new CCInfo();
        [DataMember] public string Comment = String.Empty;

    }

}
