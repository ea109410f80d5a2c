/*
 * Static helpers that set the native default component and context, log with the caller's
 * location, and supply a fallback ResourceManager.
 */
using System.Resources;
using System.Diagnostics;

namespace PrivaNo.PaulBunyan { 
    public partial class PBUtil
    {
        public static void SetDefaultComponent(PBComponent pcp, int iOption)
        {
            unsafe {
                // Converts the wrapper to its native pointer, then reinterprets it as the
                // tagPB_COMPONENT the setter takes.
                Module1.PBSetDefaultComponent((tagPB_COMPONENT*)(CPBComponent*)pcp, iOption);
            }
        }

        public static void SetDefaultContext(PBContext pcx, int iOption)
        {
            unsafe {
                Module1.PBSetDefaultContext((tagPB_CONTEXT*)(CPBContext*)pcx, iOption);
            }
        }

        public static void Log(PBMessageType msgType, string fmtString, params object[] args)
        {
            // Frame 1 is Log's caller, so the call site is what gets logged.
            Log(new StackFrame(1, true), msgType, fmtString, args);
        }

        public static ResourceManager ResolveResourceManager(ResourceManager rm)
        {
            if (rm == null)
                rm = new ResourceManager(typeof(string));
            return rm;
        }
    }
}
