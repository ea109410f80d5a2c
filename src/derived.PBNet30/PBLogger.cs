/*
 * Wraps a native logger pointer tied to an optional component and context. Overloads pass null for
 * whichever of these is omitted, and default to enabled with exclude 0. SetExclude and Enable
 * forward the pointer to Module1. The static minitialize and mterminate wrap the runtime
 * initialize and terminate calls, and Destroy suppresses finalization before calling release.
 */
using System;

namespace PrivaNo.PaulBunyan
{
    public partial class PBLogger
    {
        #region Declarations
        private unsafe CPBLogger* m_pbLogger;
        #endregion

        #region PBLogger() constructors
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

        /// <summary>
        /// With no context given, init receives null for it, and PBLogger() passes null for both.
        /// </summary>
        public PBLogger(PBComponent pcp)
        {
            init(pcp, null, true, 0);
        }

        public PBLogger()
        {
            init(null, null, true, 0);
        }
        #endregion

        public unsafe uint SetExclude(uint ulExclude)
        {
            return Module1.PBSetLoggerExclude(m_pbLogger, ulExclude);
        }

        public unsafe uint SetExclude()
        {
            return Module1.PBSetLoggerExclude(m_pbLogger, 0);
        }

        public unsafe bool Enable(bool blEnable)
        {
            return Module1.PBEnableLogger(m_pbLogger, blEnable?1:0) != 0;
        }

        public unsafe bool Enable()
        {
            return Module1.PBEnableLogger(m_pbLogger, 1) != 0;
        }

        /// <summary>
        /// Returns the initialize call's result, or 0 after writing the exception message to the
        /// console, exactly as ManagedWrapper.minitialize does.
        /// </summary>
        public static int minitialize()
        {
            int iRetVal = 1;

            try
            {
                iRetVal = Module1.__crt_dll_initialize();
            }
            catch (Exception ex)
            {
                System.Console.WriteLine(ex.Message);
                iRetVal = 0;
            }

            return iRetVal;
        }

        /// <summary>
        /// Mirrors minitialize for termination and returns 0 when an exception is caught.
        /// </summary>
        public static int mterminate()
        {
            int iRetVal = 1;

            try
            {
                iRetVal = Module1.__crt_dll_terminate();
            }
            catch (Exception ex)
            {
                System.Console.WriteLine(ex.Message);
                iRetVal = 0;
            }

            return iRetVal;
        }

        public void Destroy()
        {
            GC.SuppressFinalize(this);
            release();
        }
    }
}
