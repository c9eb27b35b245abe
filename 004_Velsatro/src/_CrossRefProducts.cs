/*
 * Extends _CrossRef with a product id and a location id, both Guid.Empty until set;
 * CrossRefProductWrapper exposes these as columns.
 */
using System;

namespace Velsatro
{
  [Serializable]
  public class _CrossRefProducts : _CrossRef
  {
    private Guid _prodid = Guid.Empty;
    private Guid _locid = Guid.Empty;

    public Guid ProductId
    {
      get { return _prodid; }
      set { _prodid = value; }
    }

    public Guid LocationId
    {
      get { return _locid; }
      set { _locid = value; }
    }
  }
}
