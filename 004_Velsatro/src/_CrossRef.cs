/*
 * Base class for the cross-reference records, keeping an id, an XID and an active period in
 * private fields behind plain properties. A new instance is active from its creation time in UTC
 * until DateTime.MaxValue, and subclasses add the id of what is referenced.
 */
using System;

namespace Velsatro
{
  [Serializable]
  public class _CrossRef
  {
    private Guid _id = Guid.Empty;
    private Guid _xid = Guid.Empty;
    private DateTime _actStart = DateTime.UtcNow;
    private DateTime _actEnd = DateTime.MaxValue;

    public Guid CrossRefId
    {
      get { return _id; }
      set { _id = value; }
    }

    public Guid XID
    {
      get { return _xid; }
      set { _xid = value; }
    }

    public DateTime ActiveStart
    {
      get { return _actStart; }
      set { _actStart = value; }
    }

    public DateTime ActiveEnd
    {
      get { return _actEnd; }
      set { _actEnd = value; }
    }
  }
}
