/*
 * Declares message types and default options with fixed numeric values. Each nonzero message type
 * is a distinct single bit, and Invalid is 0.
 */
namespace PrivaNo.PaulBunyan
{
#pragma warning disable 108, 114, 628, 1591
    public enum PBMessageType
    {
        Invalid = 0,
        UserDefined = 65536,
        Comment = 16384,
        RegressionTest = 128,
        Bug = 64,
        Warning = 16,
        Informational = 4,
        Verbose = 2,
        Status = 8,
        Internal = 32768,
        Error = 32,
    }

    public enum PBOption
    {
        NoDefault = 0,
        ModuleDefault = 2,
        ThreadDefault = 1,
    }
#pragma warning restore 108, 114, 628, 1591
}
