/*
 * PBLoc returns its caller's stack frame, with file and line information requested.
 */
using System.Diagnostics;

namespace PrivaNo.PaulBunyan
{
#pragma warning disable 108, 114, 628, 1591

    public class PBLocs
    {
        public static StackFrame PBLoc()
        {
            return new StackFrame(1, true);
        }
    }

#pragma warning restore 108, 114, 628, 1591
}
