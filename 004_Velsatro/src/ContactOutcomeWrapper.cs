/*
 * Exposes a _ContactOutcome through properties tagged with Velsatro column names, with OutcomeID
 * as the primary key. Each property reads and writes the wrapped object itself, so changes made
 * through the wrapper are seen by every other holder of that object. IsEmpty reports whether the
 * description, day count and id are all still at their defaults.
 */
using System;
using System.ComponentModel;

namespace Velsatro
{
  [Serializable]
  public class ContactOutcomeWrapper : BaseWrapper
  {
    private _ContactOutcome _core;

    public ContactOutcomeWrapper ()
      : this ( new _ContactOutcome() )
    {
    }

    public ContactOutcomeWrapper ( _ContactOutcome outcome )
    {
      // Null is swapped for a fresh outcome, so the properties and IsEmpty never dereference null;
      // ContactWrapper passes its Outcome in here whether or not it is set.
      _core = outcome ?? new _ContactOutcome();
    }

    public _ContactOutcome Core
    {
      get { return _core; }
      set { _core = value; }
    }

    #region ColumnMappings

    [Velsatro ( "OutcomeID", IsPrimaryKey = true )]
    public Guid OutcomeId
    {
      get { return _core.OutcomeId; }
      set { _core.OutcomeId = value; }
    }

    [Velsatro ( "Description" )]
    public string Description
    {
      get { return _core.Description; }
      set { _core.Description = value; }
    }

    [Velsatro ( "Days" )]
    public short Days
    {
      get { return _core.Days; }
      set { _core.Days = value; }
    }

    [Velsatro ( "UpdateFollowUp" )]
    public bool UpdateFollowUpDate
    {
      get { return _core.UpdateFollowUpDate; }
      set { _core.UpdateFollowUpDate = value; }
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

    #endregion ColumnMappings

    #region BaseWrapper

    public override bool IsEmpty()
    {
      // The ternary amounts to ANDing all three tests. A new _ContactOutcome ("", 0, Guid.Empty)
      // is empty. Days = 3 returns false, and so does a null Description, since null is not equal
      // to string.Empty. The dates and UpdateFollowUpDate are not checked.
      return ( _core.Description == string.Empty &&
        _core.Days == 0 ) ? _core.OutcomeId == Guid.Empty : false;
    }

    #endregion BaseWrapper
  }
}
