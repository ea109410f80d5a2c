/*
 * Managed wrapper around a native CPBLogger tied to an optional component and context; missing
 * arguments become null, enabled true and exclude 0. It also exposes static hooks that run the
 * native C runtime initialization and termination.
 */
using System;
using System.Resources;

namespace PrivaNo.PaulBunyan { 
    public partial class PBLogger
    {
        private unsafe CPBLogger* m_pbLogger;

        public PBLogger(PBComponent pcp, PBContext pcx, bool blEnable, uint ulExclude)
        {
            init(pcp, pcx, blEnable, ulExclude);
        }

        public PBLogger(PBComponent pcp, PBContext pcx, bool blEnable)
        {
            init(pcp, pcx, blEnable, 0);
        }

        public PBLogger(PBComponent pcp, PBContext pcx)
        {
            init(pcp, pcx, true, 0);
        }

        public PBLogger(PBComponent pcp)
        {
            init(pcp, null, true, 0);
        }
        
        public PBLogger()
        {
            init(null, null, true, 0);
        }

        public unsafe UInt32 SetExclude(UInt32 ulExclude)
        {
            return Module1.PBSetLoggerExclude(m_pbLogger, ulExclude);
        }

        public unsafe UInt32 SetExclude()
        {
            return Module1.PBSetLoggerExclude(m_pbLogger, 0);
        }

        public unsafe bool Enable(bool blEnable)
        {
            return Module1.PBEnableLogger(m_pbLogger, blEnable? 1 : 0) != 0;
        }

        public unsafe bool Enable()
        {
            return Module1.PBEnableLogger(m_pbLogger, 1) != 0;
        }

        public static int minitialize()
        {
            // Starts at 1 but is always overwritten: by the native result, or by 0 when the call
            // throws, after the exception message is written to the console.
            int retvalue = 1;
            try {
                retvalue = Module1.__crt_dll_initialize();
            } catch (Exception e) {
                System.Console.WriteLine(e.Message);
                retvalue = 0;
            }
            return retvalue;
        }

        public static int mterminate()
        {
            int retvalue = 1;
            try {
                // Same pattern as minitialize: the native result on success, 0 and a console
                // message on any exception.
                retvalue = Module1.__crt_dll_terminate();
            } catch (Exception e) {
                System.Console.WriteLine(e.Message);
                retvalue = 0;
            }
            return retvalue;
        }

        public void Destroy()
        {
            // Suppresses finalization first, so the explicit release is not followed by finalizer
            // cleanup.
            System.GC.SuppressFinalize(this);
            release();
        }
    }
}
