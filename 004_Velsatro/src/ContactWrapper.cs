/*
 * Binds a _Contact to column names through Velsatro-tagged properties, each of which reads and
 * writes the wrapped object directly. Untagged properties expose the related entity, outcome, size
 * and features, and the Source, Category and Reason text; these travel with the contact but are
 * not mapped. IsEmpty and SetDatesToLocality both reach into those related objects by wrapping
 * each one in its own wrapper type. A contact therefore counts as empty only when its parts are
 * empty, and date conversion is passed down to every part.
 */
using System;
using System.ComponentModel;

namespace Velsatro
{
  /// <summary>
  /// Pairs a _Contact with the "Contacts" table; properties marked with Velsatro map to columns, the
  /// others carry related objects that are not stored in this table.
  /// </summary>
  [Serializable]
  public class ContactWrapper : BaseWrapper
  {
    private _Contact _core;

    public ContactWrapper ()
      : this ( new _Contact() )
    {
    }

    public ContactWrapper ( _Contact contact )
    {
      // A null contact is replaced by a new one so that no property dereferences null. The table
      // name is set in this same constructor, so the default constructor also ends up with
      // "Contacts".
      _core = contact ?? new _Contact();

      _table = "Contacts";
    }

    /// <summary>
    /// The setter stores whatever it is given, null included, without the constructor's
    /// substitution, and every property below then reads through that value.
    /// </summary>
    public _Contact Core
    {
      get { return _core; }
      set { _core = value; }
    }

    #region ColumnMappings

    [Velsatro ( "LocationID" )]
    public Guid LocationId
    {
      get { return _core.LocationId; }
      set { _core.LocationId = value; }
    }

    [Velsatro ( "ContactID", IsPrimaryKey = true )]
    public Guid ContactId
    {
      get { return _core.ContactId; }
      set { _core.ContactId = value; }
    }

    [Velsatro ( "EntityID" )]
    public Guid EntityId
    {
      get { return _core.EntityId; }
      set { _core.EntityId = value; }
    }

    public _Entity Contact
    {
      get { return _core.Contact; }
      set { _core.Contact = value; }
    }

    [Velsatro ( "RequestDate" )]
    public DateTime Beginning
    {
      get { return _core.Beginning; }
      set { _core.Beginning = value; }
    }

    [Velsatro ( "ExpireDate" )]
    public DateTime Expires
    {
      get { return _core.Expires; }
      set { _core.Expires = value; }
    }

    [Velsatro ( "IsExpiring" )]
    public bool IsExpiring
    {
      get { return _core.IsExpiring; }
      set { _core.IsExpiring = value; }
    }

    [Velsatro ( "FollowUpDate" )]
    public DateTime FollowUp
    {
      get { return _core.FollowUp; }
      set { _core.FollowUp = value; }
    }

    [Velsatro ( "AppointmentDate" )]
    public DateTime Appointment
    {
      get { return _core.Appointment; }
      set { _core.Appointment = value; }
    }

    public _ContactOutcome Outcome
    {
      get { return _core.Outcome; }
      set { _core.Outcome = value; }
    }

    [Velsatro ( "OutcomeID" )]
    public Guid OutcomeId
    {
      get { return _core.OutcomeId; }
      set { _core.OutcomeId = value; }
    }

    [Velsatro ( "HasAppointment" )]
    public bool HasAppointment
    {
      get { return _core.HasAppointment; }
      set { _core.HasAppointment = value; }
    }

    [Velsatro ( "ContactType" )]
    public EnumContactTypes Type
    {
      get { return _core.Type; }
      set { _core.Type = value; }
    }

    [Velsatro ( "SourceID" )]
    public Guid SourceId
    {
      get { return _core.SourceId; }
      set { _core.SourceId = value; }
    }

    public string Source
    {
      get
      {
        return _core.Source;
      }
      set
      {
        _core.Source = value;
      }
    }

    [Velsatro ( "CategoryId" )]
    public Guid CategoryId
    {
      get
      {
        return _core.CategoryId;
      }
      set
      {
        _core.CategoryId = value;
      }
    }

    public string Category
    {
      get
      {
        return _core.Category;
      }
      set
      {
        _core.Category = value;
      }
    }

    [Velsatro ( "ReasonId" )]
    public Guid ReasonId
    {
      get
      {
        return _core.ReasonId;
      }
      set
      {
        _core.ReasonId = value;
      }
    }

    public string Reason
    {
      get
      {
        return _core.Reason;
      }
      set
      {
        _core.Reason = value;
      }
    }

    [Velsatro("ContactStatus")]
    public EnumContactStatus Status
    {
      get { return _core.Status; }
      set { _core.Status = value; }
    }

    [Velsatro ( "UnitTypeID" )]
    public Guid UnitTypeID
    {
      get
      {
        return _core.UnitTypeID;
      }
      set
      {
        _core.UnitTypeID = value;
      }
    }

    /// <summary>
    /// UnitType text is mapped to its own column, unlike the Source, Category and Reason text,
    /// which are only carried alongside their id columns.
    /// </summary>
    [Velsatro ( "UnitType" )]
    public string UnitType
    {
      get
      {
        return _core.UnitType;
      }
      set
      {
        _core.UnitType = value;
      }
    }

    public _UnitFeature[] Features
    {
      get
      {
        return _core.Features;
      }
      set
      {
        _core.Features = value;
      }
    }

    /// <summary>
    /// X and Y are not mapped. They read and write the members of the object held in Size, so they
    /// follow whatever Size is replaced by.
    /// </summary>
    public decimal X
    {
      get
      {
        return _core.Size.X;
      }
      set
      {
        _core.Size.X = value;
      }
    }

    public decimal Y
    {
      get
      {
        return _core.Size.Y;
      }
      set
      {
        _core.Size.Y = value;
      }
    }

    [Velsatro ( "SizeID" )]
    public Guid SizeId
    {
      get
      {
        return _core.SizeId;
      }
      set
      {
        _core.SizeId = value;
      }
    }

    public _Size Size
    {
      get
      {
        return _core.Size;
      }
      set
      {
        _core.Size = value;
      }
    }

    [Velsatro ( "ActiveStart" )]
    public DateTime ActiveStart
    {
      get
      {
        return _core.ActiveStart;
      }
      set
      {
        _core.ActiveStart = value;
      }
    }

    [Velsatro ( "ActiveEnd" )]
    public DateTime ActiveEnd
    {
      get
      {
        return _core.ActiveEnd;
      }
      set
      {
        _core.ActiveEnd = value;
      }
    }

    #endregion ColumnMappings

    #region BaseWrapper

    public override bool IsEmpty()
    {
      // Equivalent to ANDing every test: the related entity, outcome and size must be empty, and
      // the three texts exactly string.Empty. Features must be null or zero-length, and all seven
      // listed ids Guid.Empty. A null Outcome passes, because ContactOutcomeWrapper swaps it for a
      // default outcome, which is empty. SizeId, UnitTypeID, UnitType, the dates, the flags, Type
      // and Status are not checked, so a contact with only SizeId set still counts as empty.
      return ( EntityWrapper.IsEmpty ( _core.Contact ) &&
        new ContactOutcomeWrapper ( _core.Outcome ).IsEmpty() &&
        _core.Source == string.Empty &&
        _core.Category == string.Empty &&
        _core.Reason == string.Empty &&
        SizeWrapper.IsEmpty ( _core.Size ) &&
        ( _core.Features == null || _core.Features.Length == 0 ) ) ? ( _core.CategoryId == Guid.Empty &&
      _core.ContactId == Guid.Empty &&
      _core.EntityId == Guid.Empty &&
      _core.LocationId == Guid.Empty &&
      _core.OutcomeId == Guid.Empty &&
      _core.ReasonId == Guid.Empty &&
      _core.SourceId == Guid.Empty ) : false;
    }

    public override void SetDatesToLocality ( bool universal, TimeZoneInfo tz_info, bool azure )
    {
      // The base call runs first; then each related object is wrapped and given the same three
      // arguments.
      base.SetDatesToLocality ( universal, tz_info, azure );

      new EntityWrapper ( _core.Contact ).SetDatesToLocality ( universal, tz_info, azure );
      // A null Outcome is swapped for a default object by the wrapper's constructor, so this call
      // leaves _core.Outcome itself null.
      new ContactOutcomeWrapper ( _core.Outcome ).SetDatesToLocality ( universal, tz_info, azure );
      new SizeWrapper ( _core.Size ).SetDatesToLocality ( universal, tz_info, azure );

      // Features may be null, so it is checked before iterating; each element is converted through
      // its own UnitFeatureWrapper.
      if ( _core.Features != null && _core.Features.Length > 0 )
      {
        foreach ( _UnitFeature feature in _core.Features )
          new UnitFeatureWrapper ( feature ).SetDatesToLocality ( universal, tz_info, azure );
      }
    }

    #endregion BaseWrapper
  }
}
