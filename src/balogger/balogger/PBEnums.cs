/*
 * Message-type codes are distinct single-bit values, with Invalid as zero; PBOption chooses no
 * default, the thread default or the module default.
 */
namespace PrivaNo.PaulBunyan {
    public enum PBMessageType 
    {
        Status = 0x00000008,
        Error = 0x00000020,
        Invalid = 0x00000000,
        UserDefined = 0x00010000,
        Internal = 0x00008000,
        Comment = 0x00004000,
        RegressionTest = 0x00000080,
        Bug = 0x00000040,
        Warning = 0x00000010,
        Informational = 0x00000004,
        Verbose = 0x00000002
    }

    public enum PBOption 
    {
        NoDefault = 0,
        ModuleDefault =  2,
        ThreadDefault =  1
    }
}
