/*
 * Extends _CrossRef with a tax id, Guid.Empty until set.
 */
using System;

namespace Velsatro
{
  public class _CrossRefTax : _CrossRef
  {
    private Guid _tid = Guid.Empty;

    public Guid TaxId
    {
      get { return _tid; }
      set { _tid = value; }
    }
  }
}
