namespace Windows.Win32;

using global::System.CodeDom.Compiler;

[GeneratedCode("Microsoft.Windows.CsWin32", "0.3.217+533aa1bddf.RR")]
public class DdeDisconnectSafeHandle : global::System.Runtime.InteropServices.SafeHandle
{
    public DdeDisconnectSafeHandle()
        : base(INVALID_HANDLE_VALUE, ownsHandle: true)
    {
    }

    public DdeDisconnectSafeHandle(nint preexistingHandle, bool ownsHandle = true)
        : base(INVALID_HANDLE_VALUE, ownsHandle)
    {
        this.SetHandle(preexistingHandle);
    }

    public override bool IsInvalid => this.handle.ToInt64() is -1L or 0L;

    protected override bool ReleaseHandle() => PInvoke.DdeDisconnect((Windows.Win32.System.DataExchange.HCONV)this.handle);

    private static readonly nint INVALID_HANDLE_VALUE = new global::System.IntPtr(-1L);
}
