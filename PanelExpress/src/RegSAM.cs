/*
 * Maps Windows registry access-right masks onto an int enum whose bit flags may be OR-ed together;
 * SectionType separately numbers read, write and delete as 0 to 2.
 */
namespace PanelExpress
{
    public enum RegSAM : int
    {
        QueryValue = 0x0001,
        SetValue = 0x0002,
        CreateSubKey = 0x0004,
        EnumerateSubKeys = 0x0008,
        Notify = 0x0010,
        CreateLink = 0x0020,
        WOW64_32Key = 0x0200,
        WOW64_64Key = 0x0100,
        WOW64_Res = 0x0300,
        Read = 0x00020019,
        Write = 0x00020006,
        Execute = 0x00020019,
        AllAccess = 0x000F003F
    }

    public enum SectionType : int
    {
        Read = 0,
        Write = 1,
        Delete = 2
    }
}
