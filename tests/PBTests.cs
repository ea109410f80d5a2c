/*
 * Checks the logging wrappers by what they write: each test captures standard output around the
 * calls and compares the lines, stripping line numbers where they would vary. The cases cover
 * initialize and terminate results, enable flags and exclude masks, resource names, tag and copy
 * construction, scope entry and exit, thread and module defaults, and the caller's file and line.
 * Tests destroy the defaults they register, because a default left behind would show up in later
 * tests' lines.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Resources;
using System.Text.RegularExpressions;
using System.Threading;
using PrivaNo.PaulBunyan;
using Xunit;

// The tests read the messages from standard output, so they take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class PBTests
{
    // Runs the action and returns what it wrote to standard output.
    private static string Capture(Action action)
    {
        // Console.Out is restored in finally, so a failing assertion inside the action doesn't
        // leave later output going into this writer.
        TextWriter previous = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(previous);
        }
        return output.ToString();
    }

    // The lines that the action wrote, "(<line>)" left out.
    private static string[] Lines(Action action)
    {
        // For example, "Error [Payroll/] PBTests.cs(17): kept" becomes "Error [Payroll/]
        // PBTests.cs: kept". RemoveEmptyEntries drops the empty piece after the final newline.
        return Regex.Replace(Capture(action), @"\(\d+\): ", ": ").Split('\n', StringSplitOptions.RemoveEmptyEntries);
    }

    [Fact]
    public void InitializeReturnsOneAndASecondTerminateZero()
    {
        Assert.Equal(1, ManagedWrapper.minitialize());
        // Terminate is expected to return 1 after initialization and 0 when repeated, whether
        // called through ManagedWrapper or PBLogger. The last initialize leaves the library ready
        // for the other tests.
        Assert.Equal(1, PBLogger.mterminate());
        Assert.Equal(0, ManagedWrapper.mterminate());
        Assert.Equal(1, PBLogger.minitialize());
    }

    [Fact]
    public void ComponentDisabledOrExcludingATypeDropsThoseMessages()
    {
        PBComponent pcp = new PBComponent("Payroll", "PAYROLL");
        string[] lines = Lines(() =>
        {
            // Each setter returns the previous value: 0 for the new mask, then true for the flag.
            // Enable() and SetExclude() without arguments restore enabled and no exclusions,
            // returning false and the Verbose mask.
            Assert.Equal(0u, pcp.SetExclude((uint)PBMessageType.Verbose));
            PBUtil.Log(PBMessageType.Verbose, "excluded");
            PBUtil.Log(PBMessageType.Error, "kept");
            Assert.True(pcp.Enable(false));
            PBUtil.Log(PBMessageType.Error, "disabled");
            Assert.False(pcp.Enable());
            Assert.Equal((uint)PBMessageType.Verbose, pcp.SetExclude());
            PBUtil.Log(PBMessageType.Verbose, "included");
        });
        pcp.Destroy();
        // Only "kept" and "included" pass: the first Verbose message was excluded and the second
        // Error was logged while the component was disabled.
        Assert.Equal(new[] { "Error [Payroll/] PBTests.cs: kept", "Verbose [Payroll/] PBTests.cs: included" }, lines);
    }

    [Fact]
    public void ContextDisabledOrExcludingATypeDropsThoseMessages()
    {
        PBContext pcx = new PBContext("Startup", true, (uint)PBMessageType.Verbose);
        string[] lines = Lines(() =>
        {
            PBUtil.Log(PBMessageType.Verbose, "excluded");
            Assert.True(pcx.Enable(false));
            PBUtil.Log(PBMessageType.Error, "disabled");
            Assert.False(pcx.Enable());
            Assert.Equal((uint)PBMessageType.Verbose, pcx.SetExclude());
            PBUtil.Log(PBMessageType.Verbose, "included");
        });
        pcx.Destroy();
        Assert.Equal(new[] { "Verbose [/Startup] PBTests.cs: included" }, lines);
    }

    [Fact]
    public void ComponentAndContextNamedFromAResourceManager()
    {
        // The test assembly must hold a PBTests.Names resource that maps IDS_PAYROLL and
        // IDS_STARTUP to the names in the expected line.
        ResourceManager rm = new ResourceManager("PBTests.Names", typeof(PBTests).Assembly);
        PBComponent pcp = new PBComponent("IDS_PAYROLL", rm, "PAYROLL");
        PBContext pcx = new PBContext("IDS_STARTUP", rm);
        string[] lines = Lines(() => PBUtil.Log(PBMessageType.Status, "named"));
        pcp.Destroy();
        pcx.Destroy();
        Assert.Equal(new[] { "Status [Payroll/Startup] PBTests.cs: named" }, lines);
    }

    [Fact]
    public unsafe void ComponentsFromATagAndCopiedKeepNameFlagAndMask()
    {
        tagPB_COMPONENT tag = default;
        "Payroll".AsSpan().CopyTo(new Span<char>(tag.pwszName, 64));
        tag.blEnable = 0;
        tag.ulExclude = (uint)PBMessageType.Bug;
        PBComponent fromTag = new PBComponent(&tag, PBOption.NoDefault);
        PBComponent copied = new PBComponent(fromTag, PBOption.NoDefault);
        foreach (PBComponent pcp in new[] { copied, fromTag })
        {
            // The no-argument calls return the tag's Bug mask and disabled flag and also re-enable
            // the component, which is why the scope logger below still writes both lines.
            Assert.Equal((uint)PBMessageType.Bug, pcp.SetExclude());
            Assert.False(pcp.Enable());
            Assert.Equal(new[] { "Error [Payroll/] Main.cs: Entering Run", "Error [Payroll/] Main.cs: Leaving Run" },
                Lines(() => new PBScopeLogger("Main.cs", 1, PBMessageType.Error, "Run", new PBLogger(pcp)).Dispose()));
            pcp.Destroy();
        }
    }

    [Fact]
    public void LoggerDisabledOrExcludingATypeSilencesItsScopeLogger()
    {
        // The logger starts disabled, so the first scope writes nothing. After re-enabling,
        // excluding Status drops the second scope, while the Warning scope passes.
        PBLogger plgr = new PBLogger(new PBComponent("Payroll", "PAYROLL", true, 0, PBOption.NoDefault), null, false);
        string[] lines = Lines(() =>
        {
            new PBScopeLogger("Main.cs", 1, PBMessageType.Status, "disabled", plgr).Dispose();
            Assert.False(plgr.Enable());
            Assert.Equal(0u, plgr.SetExclude((uint)PBMessageType.Status));
            new PBScopeLogger("Main.cs", 2, PBMessageType.Status, "excluded", plgr).Dispose();
            new PBScopeLogger("Main.cs", 3, PBMessageType.Warning, "kept", plgr).Dispose();
        });
        plgr.Destroy();
        Assert.Equal(new[] { "Warning [Payroll/] Main.cs: Entering kept", "Warning [Payroll/] Main.cs: Leaving kept" }, lines);
    }

    [Fact]
    public void ScopeLoggerLogsEnteringAndLeavingOnceAfterDisposeThenDestroy()
    {
        PBComponent pcp = new PBComponent("Payroll", "PAYROLL");
        string[] lines = Lines(() =>
        {
            PBScopeLogger scope = new PBScopeLogger("Main.cs", 7, PBMessageType.Informational, "Run");
            scope.Dispose();
            // Destroy after Dispose must not log again, so the expected output has a single
            // Leaving line.
            scope.Destroy();
        });
        pcp.Destroy();
        Assert.Equal(new[] { "Informational [Payroll/] Main.cs: Entering Run", "Informational [Payroll/] Main.cs: Leaving Run" }, lines);
    }

    [Fact]
    public void ThreadDefaultWinsOnItsThreadOnlyAndNoDefaultLeavesTheDefault()
    {
        PBComponent module = new PBComponent("Module", "MODULE");
        // The thread default wins over the module default only on this thread, so the other thread
        // falls back to Module. None, created with NoDefault, never shows.
        PBComponent thread = new PBComponent("Thread", "THREAD", true, 0, PBOption.ThreadDefault);
        PBComponent none = new PBComponent("None", "NONE", true, 0, PBOption.NoDefault);
        string[] lines = Lines(() =>
        {
            PBUtil.Log(PBMessageType.Error, "here");
            Thread other = new Thread(() => PBUtil.Log(PBMessageType.Error, "there"));
            other.Start();
            other.Join();
        });
        module.Destroy();
        thread.Destroy();
        none.Destroy();
        Assert.Equal(new[] { "Error [Thread/] PBTests.cs: here", "Error [Module/] PBTests.cs: there" }, lines);
    }

    [Fact]
    public void LogFormatsAndNamesTheCallersFileAndLine()
    {
        // The +1 targets the next line, where the lambda calls Log, so the output must name that
        // line.
        int line = new StackFrame(0, true).GetFileLineNumber() + 1;
        string output = Capture(() => PBUtil.Log(PBMessageType.Error, "cannot open {0} ({1})", "payroll.ini", 2));
        Assert.Equal($"Error [/] PBTests.cs({line}): cannot open payroll.ini (2)\n", output);
    }

    [Fact]
    public void PBLocNamesTheCallingFile()
    {
        // PBLoc returns its caller's frame, so the file is this test's rather than the library's.
        Assert.Equal("PBTests.cs", Path.GetFileName(PBLocs.PBLoc().GetFileName()));
    }
}
