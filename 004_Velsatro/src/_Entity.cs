/*
 * Holds a person or business record as public data contract fields. Every text field starts as
 * string.Empty and every array as empty, so a newly constructed instance can be read without null
 * checks. Employer is itself an array of _Entity, so an entity can nest others.
 */
using System;
using System.Runtime.Serialization;

namespace Velsatro
{
  [Serializable]
  [DataContract]
  public class _Entity
  {
    #region _Entity2
    [DataMember]
    public Boolean IsBusiness = false;

    [DataMember]
    public Boolean IsTaxExempt = false;

    [DataMember]
    public bool IsMilitary = false;

    /// <summary>
    /// MilitaryActiveStatus and Type have no initializer and start at their enum's zero value.
    /// </summary>
    [DataMember]
    public EnumMilitaryActiveStatuses MilitaryActiveStatus;

    [DataMember]
    public EnumEntityTypes Type;
    #endregion _Entity2

    #region _EntityBase
    [DataMember]
    public DateTime ActiveStart = DateTime.UtcNow;

    [DataMember]
    public DateTime ActiveEnd = DateTime.MaxValue;

    [DataMember]
    public _Address[] Addresses = new _Address[0];

    [DataMember]
    public String Alerts = string.Empty;

    /// <summary>
    /// Birthday and DriversLicenseExpiration default to DateTime.MinValue, unlike ActiveStart,
    /// which is stamped with the UTC creation time.
    /// </summary>
    [DataMember]
    public DateTime Birthday = DateTime.MinValue;

    [DataMember]
    public String BusinessName = string.Empty;

    [DataMember]
    public DateTime DriversLicenseExpiration = DateTime.MinValue;

    [DataMember]
    public String DriversLicenseNumber = string.Empty;

    [DataMember]
    public String DriversLicenseState = string.Empty;

    [DataMember]
    public String Email = string.Empty;

    [DataMember]
    public Guid EntityId = Guid.Empty;

    [DataMember]
    public Guid EmployerId = Guid.Empty;

    [DataMember]
    public _Entity[] Employer = new _Entity[0];

    [DataMember]
    public String FirstName = string.Empty;

    [DataMember]
    public String LastName = string.Empty;

    [DataMember]
    public String MiddleName = string.Empty;

    [DataMember]
    public _PhoneNumber[] Phones = new _PhoneNumber[0];

    [DataMember]
    public Guid PrimaryEntityId = Guid.Empty;

    [DataMember]
    public String SocialSecurityNumber = string.Empty;

    [DataMember]
    public String TaxIdNumber = string.Empty;

    [DataMember]
    public String WebPage = string.Empty;

    [DataMember]
    public String Notes = string.Empty;

    [DataMember]
    public String BranchOfMilitary = string.Empty;

    [DataMember]
    public String AccessCode = string.Empty;

    [DataMember]
    public String TimeZone = string.Empty;

    [DataMember]
    public String KeyPad = string.Empty;

    /// <summary>
    /// UserNumber starts at 1, not 0, on a newly constructed entity.
    /// </summary>
    [DataMember]
    public int UserNumber = 1;
    #endregion _EntityBase
  }
}
