/*
 * Maps a _Employee onto the "Employees" table through Velsatro-tagged properties, with EmployeeID
 * as the primary key. The authorized list, location list, entity and photos are exposed untagged
 * and not mapped. Every property forwards to the wrapped employee. IsEmpty checks the collections,
 * the entity and the numeric log-on fields before the ids. SetDatesToLocality passes date
 * conversion on to the entity and each photo through their own wrappers.
 */
using System;

namespace Velsatro
{
  [Serializable]
  public class EmployeeWrapper : BaseWrapper
  {
    private _Employee _core;

    public EmployeeWrapper() : this ( new _Employee() ) { }

    public EmployeeWrapper ( _Employee e )
    {
      // Null becomes a new employee so the properties never dereference null; the default
      // constructor reaches "Employees" through this same path.
      _core = e ?? new _Employee();

      _table = "Employees";
    }

    public _Employee Core
    {
      get { return _core; }
      set { _core = value; }
    }

    #region ColumnMappings

    [Velsatro ( "EmployeeID", IsPrimaryKey = true )]
    public Guid EmployeeId
    {
      get { return _core.EmployeeId; }
      set { _core.EmployeeId = value; }
    }

    [Velsatro ( "GroupID" )]
    public Guid GroupID
    {
      get { return _core.GroupID; }
      set { _core.GroupID = value; }
    }

    public _DescriptionListItem[] AuthorizedTo
    {
      get { return _core.AuthorizedTo; }
      set { _core.AuthorizedTo = value; }
    }

    public _DescriptionListItem[] Locations
    {
      get { return _core.Locations; }
      set { _core.Locations = value; }
    }

    [Velsatro ( "EntityID" )]
    public Guid EntityID
    {
      get { return _core.EntityID; }
      set { _core.EntityID = value; }
    }

    public _Entity Entity
    {
      get { return _core.Entity; }
      set { _core.Entity = value; }
    }

    /// <summary>
    /// LogOn and Password are Int32 values mapped to the Logon and Password columns; IsEmpty treats
    /// 0 in either as unset.
    /// </summary>
    [Velsatro ( "Logon" )]
    public Int32 LogOn
    {
      get { return _core.LogOn; }
      set { _core.LogOn = value; }
    }

    [Velsatro ( "Password" )]
    public Int32 Password
    {
      get { return _core.Password; }
      set { _core.Password = value; }
    }

    public _BinaryObject[] Photos
    {
      get { return _core.Photos; }
      set { _core.Photos = value; }
    }

    [Velsatro ( "ActiveStart" )]
    public DateTime ActiveStart
    {
      get { return _core.ActiveStart; }
      set { _core.ActiveStart = value; }
    }

    [Velsatro ( "ActiveEnd" )]
    public DateTime ActiveEnd
    {
      get { return _core.ActiveEnd; }
      set { _core.ActiveEnd = value; }
    }

    [Velsatro ( "BMLogon" )]
    public string BlueMoonLogon
    {
      get { return _core.BlueMoonLogOn; }
      set { _core.BlueMoonLogOn = value; }
    }

    [Velsatro ( "BMPassword" )]
    public string BlueMoonPassword
    {
      get { return _core.BlueMoonPassword; }
      set { _core.BlueMoonPassword = value; }
    }

    /// <summary>
    /// IsFingerprintLogon and IsAdministrative carry no Velsatro attribute, so they are not mapped
    /// to columns.
    /// </summary>
    public bool IsFingerprintLogon
    {
      get { return _core.IsFingerprintLogon; }
      set { _core.IsFingerprintLogon = value; }
    }

    public bool IsAdministrative
    {
      get { return _core.IsAdministrative; }
      set { _core.IsAdministrative = value; }
    }

    #endregion ColumnMappings

    #region BaseWrapper

    public override bool IsEmpty()
    {
      // Same as ANDing every test: both lists and the photos null or zero-length, the entity
      // empty, LogOn and Password 0, and the three ids Guid.Empty. An employee with only GroupID
      // set therefore returns false. One with only the BMLogon text, a flag or changed dates
      // returns true, because those are not checked.
      return ( ( _core.AuthorizedTo == null || _core.AuthorizedTo.Length == 0 ) &&
        ( _core.Locations == null || _core.Locations.Length == 0 ) &&
        EntityWrapper.IsEmpty ( _core.Entity ) &&
        _core.LogOn == 0 &&
        _core.Password == 0 &&
        ( _core.Photos == null || _core.Photos.Length == 0 ) ) ? ( _core.EmployeeId == Guid.Empty &&
          _core.EntityID == Guid.Empty &&
          _core.GroupID == Guid.Empty ) : false;
    }

    public override void SetDatesToLocality(
      bool universal, TimeZoneInfo tz_info, bool azure )
    {
      // After the base call, only Entity and Photos are visited; the AuthorizedTo and Locations
      // items hold no DateTime members to convert.
      base.SetDatesToLocality ( universal, tz_info, azure );

      new EntityWrapper ( _core.Entity ).SetDatesToLocality ( universal, tz_info, azure );

      // Photos may be set to null through the property, hence the guard; each photo goes through
      // its own BinaryObjectWrapper.
      if ( _core.Photos != null && _core.Photos.Length > 0 )
      {
        foreach ( _BinaryObject photo in _core.Photos )
          new BinaryObjectWrapper ( photo ).SetDatesToLocality ( universal, tz_info, azure );
      }
    }

    #endregion BaseWrapper
  }
}
