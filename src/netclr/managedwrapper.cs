/*
 * Standalone static entry points that run the native C runtime initialization and termination.
 * Each returns the native result, or 0 after printing the exception message to the console if the
 * call throws.
 */
using System;
using System.Resources;

namespace PrivaNo.PaulBunyan {
    public class ManagedWrapper
    {
        public static int minitialize()
        {
            int retvalue = 1;
            try {
                retvalue = Module1.__crt_dll_initialize() ;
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
                retvalue = Module1.__crt_dll_terminate() ;
            } catch (Exception e) {
                System.Console.WriteLine(e.Message);
                retvalue = 0;
            }
            return retvalue;
        }
    }
}
