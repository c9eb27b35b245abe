/*
 * Extends the description pair with a location id and a nested list of items. When the object is
 * constructed, that list starts empty rather than null.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Velsatro
{
  [Serializable]
  [DataContract]
  [KnownType ( typeof ( _DescriptionListItem ) )]
  public class _DescriptionListItemEx : _DescriptionListItem
  {
    [DataMember]
    public Guid LocationId = Guid.Empty;

    [DataMember]
    public List<_DescriptionListItem> Items = new List<_DescriptionListItem>();
  }
}
