/*
 * Extends _CrossRef with a size id, Guid.Empty until set.
 */
using System;

namespace Velsatro
{
  public class _CrossRefSize : _CrossRef
  {
    private Guid _sizid = Guid.Empty;

    public Guid SizeId
    {
      get { return _sizid; }
      set { _sizid = value; }
    }
  }
}
