/*
 * Returns the caller's stack frame, with file and line, for log locations.
 */
using System.Resources;
using System.Diagnostics;

namespace PrivaNo.PaulBunyan {
    public class PBLocs 
    {
        public static StackFrame PBLoc()
        {
            return new StackFrame(1, true);
        }
    }
}
