namespace Windows.Win32;

using global::System.CodeDom.Compiler;

[GeneratedCode("Microsoft.Windows.CsWin32", "0.3.217+533aa1bddf.RR")]
public class DdeFreeDataHandleSafeHandle : global::System.Runtime.InteropServices.SafeHandle
{
    public DdeFreeDataHandleSafeHandle()
        : base(INVALID_HANDLE_VALUE, ownsHandle: true)
    {
    }

    public DdeFreeDataHandleSafeHandle(nint preexistingHandle, bool ownsHandle = true)
        : base(INVALID_HANDLE_VALUE, ownsHandle)
    {
        this.SetHandle(preexistingHandle);
    }

    public override bool IsInvalid => this.handle.ToInt64() is 0L;

    protected override bool ReleaseHandle() => PInvoke.DdeFreeDataHandle((Windows.Win32.System.DataExchange.HDDEDATA)this.handle);

    private static readonly nint INVALID_HANDLE_VALUE = new global::System.IntPtr(0L);
}
