/*
 * Holds a contact outcome as public fields marked for data contract serialization. The defaults
 * are an empty id and text, zero days, and an active period from creation time in UTC to
 * DateTime.MaxValue; ContactOutcomeWrapper.IsEmpty treats these defaults as empty.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace Velsatro
{
  [Serializable]
  [DataContract]
  public class _ContactOutcome
  {
    [DataMember]
    public Guid OutcomeId = Guid.Empty;

    [DataMember]
    public string Description = string.Empty;

    [DataMember]
    public short Days = 0;

    [DataMember]
    public bool UpdateFollowUpDate = false;

    [DataMember]
    public DateTime ActiveStart = DateTime.UtcNow;

    [DataMember]
    public DateTime ActiveEnd = DateTime.MaxValue;
  }
}
