/*
 * Pairs an identifier with a description for data contract serialization; _Employee keeps its
 * authorized and location lists as arrays of these.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;


namespace Velsatro
{
  [Serializable]
  [DataContract]
  public class _DescriptionListItem
  {
    [DataMember]
    public Guid Identifier = Guid.Empty;

    [DataMember]
    public string Description = string.Empty;
  }
}
