/*
 * Exposes a _CrossRefProducts record through Velsatro-tagged properties: the cross-reference id
 * (XRefID, the primary key), the product, XID, location and active-period columns. All reads and
 * writes go straight to the wrapped record. Unlike ContactWrapper and EmployeeWrapper, the
 * constructor sets no _table, and the class overrides neither IsEmpty nor SetDatesToLocality.
 */
using System;

namespace Velsatro
{
  [Serializable]
  public class CrossRefProductWrapper : BaseWrapper
  {
    private _CrossRefProducts _core;

    public CrossRefProductWrapper ()
      : this ( new _CrossRefProducts() )
    {
    }

    public CrossRefProductWrapper ( _CrossRefProducts c )
    {
      // A null argument is replaced by a new record, whose ids all start as Guid.Empty.
      _core = c ?? new _CrossRefProducts();
    }

    public _CrossRefProducts Core
    {
      get { return _core; }
      set { _core = value; }
    }

    #region ColumnMappings

    [Velsatro ( "XRefID", IsPrimaryKey = true )]
    public Guid CrossRefId
    {
      get { return _core.CrossRefId; }
      set { _core.CrossRefId = value; }
    }

    [Velsatro ( "ProductID" )]
    public Guid ProductId
    {
      get { return _core.ProductId; }
      set { _core.ProductId = value; }
    }

    [Velsatro ( "XID" )]
    public Guid XID
    {
      get { return _core.XID; }
      set { _core.XID = value; }
    }

    [Velsatro ( "LocationID" )]
    public Guid LocationId
    {
      get { return _core.LocationId; }
      set { _core.LocationId = value; }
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

    #endregion ColumnMappings
  }
}
