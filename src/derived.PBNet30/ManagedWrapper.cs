/*
 * Two static methods call the Module1 runtime initialize and terminate routines and return their
 * result, or 0 after printing the message of any exception they throw.
 */
using System;

namespace PrivaNo.PaulBunyan
{
    public class ManagedWrapper
    {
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
                // The exception is swallowed, so callers see only the 0 return value and the
                // console message.
                iRetVal = 0;
            }

            return iRetVal;
        }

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
    }
}
