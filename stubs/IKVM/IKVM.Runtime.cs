// Stand-in for IKVM.Runtime.ByteCodeHelper (IKVM.Runtime): only MapException, as com.elterel's
// THPCrypt calls it. The other stand-ins throw their Java exceptions already, so mapping is the
// type test; an exception of another type gives null, and the caller rethrows it.
namespace IKVM.Runtime
{
    public static class ByteCodeHelper
    {
        public enum MapFlags
        {
            None
        }

        public static T MapException<T>(System.Exception x, MapFlags mode) where T : System.Exception
        {
            return x as T;
        }
    }
}
