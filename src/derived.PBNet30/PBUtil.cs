/*
 * Static helpers set the default component or context through Module1, log with the caller's stack
 * frame, and supply a fallback ResourceManager.
 */
using System.Diagnostics;
using System.Resources;

namespace PrivaNo.PaulBunyan
{
    public partial class PBUtil
    {
        public static unsafe void SetDefaultComponent(PBComponent pcp, int iOption)
        {
            Module1.PBSetDefaultComponent((tagPB_COMPONENT *)(CPBComponent *)pcp, iOption);
        }

        public static unsafe void SetDefaultContext(PBContext pcx, int iOption)
        {
            Module1.PBSetDefaultContext((tagPB_CONTEXT*)(CPBContext*)pcx, iOption);
        }

        public static void Log(PBMessageType msgType, string fmtString, params object[] args)
        {
            // Frame 1 is Log's caller, so the location reported is the calling code.
            Log(new StackFrame(1, true), msgType, fmtString, args);
        }

        public static ResourceManager ResolveResourceManager(ResourceManager rm)
        {
            if (rm == null)
            {
                // A null argument is replaced by a manager for the assembly and full name of
                // System.String.
                rm = new ResourceManager(typeof(string));
            }
            return rm;
        }
    }
}
