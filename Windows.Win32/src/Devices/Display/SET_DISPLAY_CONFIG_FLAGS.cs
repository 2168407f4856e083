namespace Windows.Win32.Devices.Display
{
    [System.Flags]
    [System.CodeDom.Compiler.GeneratedCode("Microsoft.Windows.CsWin32", "0.3.217+533aa1bddf.RR")]
    public enum SET_DISPLAY_CONFIG_FLAGS : uint
    {
        SDC_USE_DATABASE_CURRENT = 0xF,
        SDC_TOPOLOGY_INTERNAL = 0x1,
        SDC_TOPOLOGY_CLONE = 0x2,
        SDC_TOPOLOGY_EXTEND = 0x4,
        SDC_TOPOLOGY_EXTERNAL = 0x8,
        SDC_TOPOLOGY_SUPPLIED = 0x10,
        SDC_USE_SUPPLIED_DISPLAY_CONFIG = 0x20,
        SDC_VALIDATE = 0x40,
        SDC_APPLY = 0x80,
        SDC_NO_OPTIMIZATION = 0x100,
        SDC_SAVE_TO_DATABASE = 0x200,
        SDC_ALLOW_CHANGES = 0x400,
        SDC_PATH_PERSIST_IF_REQUIRED = 0x800,
        SDC_FORCE_MODE_ENUMERATION = 0x1000,
        SDC_ALLOW_PATH_ORDER_CHANGES = 0x2000,
        SDC_VIRTUAL_MODE_AWARE = 0x8000,
        SDC_VIRTUAL_REFRESH_RATE_AWARE = 0x20000,
    }
}
