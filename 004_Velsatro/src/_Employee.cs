/*
 * Carries an employee as public data contract fields that EmployeeWrapper exposes as properties.
 * The arrays start empty and Entity starts as a new _Entity, so a newly constructed employee
 * passes the null-or-empty tests in EmployeeWrapper.IsEmpty. DataContractSerializer does not run
 * these initializers, so members missing from a payload stay null.
 */
using System;
using System.Runtime.Serialization;

namespace Velsatro
{
  [Serializable]
  [DataContract]
  public class _Employee
  {
    [DataMember]
    public Guid EmployeeId = Guid.Empty;

    [DataMember]
    public Guid GroupID = Guid.Empty;

    [DataMember]
    public _DescriptionListItem[] AuthorizedTo = new _DescriptionListItem[0];

    [DataMember]
    public _DescriptionListItem[] Locations = new _DescriptionListItem[0];

    [DataMember]
    public Guid EntityID = Guid.Empty;

    [DataMember]
    public _Entity Entity = new _Entity();

    [DataMember]
    public _BinaryObject[] Photos = new _BinaryObject[0];

    [DataMember]
    public DateTime ActiveStart = DateTime.UtcNow;

    [DataMember]
    public DateTime ActiveEnd = DateTime.MaxValue;

    [DataMember]
    public int LogOn = 0;

    [DataMember]
    public int Password = 0;

    [DataMember]
    public string BlueMoonLogOn = string.Empty;

    [DataMember]
    public string BlueMoonPassword = string.Empty;

    [DataMember]
    public bool IsFingerprintLogon = false;

    [DataMember]
    public bool IsAdministrative = false;
  }
}
