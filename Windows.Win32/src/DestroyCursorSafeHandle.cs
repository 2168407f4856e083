namespace Windows.Win32;

using global::System.CodeDom.Compiler;

[GeneratedCode("Microsoft.Windows.CsWin32", "0.3.217+533aa1bddf.RR")]
public class DestroyCursorSafeHandle : global::System.Runtime.InteropServices.SafeHandle
{
    public DestroyCursorSafeHandle()
        : base(INVALID_HANDLE_VALUE, ownsHandle: true)
    {
    }

    public DestroyCursorSafeHandle(nint preexistingHandle, bool ownsHandle = true)
        : base(INVALID_HANDLE_VALUE, ownsHandle)
    {
        this.SetHandle(preexistingHandle);
    }

    public override bool IsInvalid => this.handle.ToInt64() is -1L or 0L;

    protected override bool ReleaseHandle() => PInvoke.DestroyCursor((Windows.Win32.UI.WindowsAndMessaging.HCURSOR)this.handle);

    private static readonly nint INVALID_HANDLE_VALUE = new global::System.IntPtr(-1L);
}
