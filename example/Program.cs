/*
 * Shows the logging calls in the order the API needs: initialize, create a default component and
 * context, log and filter by type, trace a scope through its own logger, then terminate.
 */
using System.Diagnostics;
using PrivaNo.PaulBunyan;

namespace Example
{
    public class Program
    {
        public static void Main()
        {
            ManagedWrapper.minitialize();

            PBComponent payroll = new PBComponent("Payroll", "PAYROLL");
            PBContext startup = new PBContext("Startup");
            PBUtil.Log(PBMessageType.Error, "cannot open {0}", "payroll.ini");

            // With Verbose excluded on the default component, the next message is dropped.
            payroll.SetExclude((uint)PBMessageType.Verbose);
            PBUtil.Log(PBMessageType.Verbose, "reading defaults");

            PBLogger report = new PBLogger(new PBComponent("Report", "REPORT", true, 0, PBOption.NoDefault), startup);
            StackFrame loc = PBLocs.PBLoc();
            // Logs entering now and leaving when the using block disposes it.
            using (new PBScopeLogger(loc.GetFileName(), (uint)loc.GetFileLineNumber(), PBMessageType.Informational, "PrintReport", report))
            {
                PBUtil.Log(PBMessageType.Status, "{0} pages", 3);
            }

            ManagedWrapper.mterminate();
        }
    }
}
