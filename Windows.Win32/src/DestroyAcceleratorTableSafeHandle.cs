namespace Windows.Win32;

using global::System.CodeDom.Compiler;

[GeneratedCode("Microsoft.Windows.CsWin32", "0.3.217+533aa1bddf.RR")]
public class DestroyAcceleratorTableSafeHandle : global::System.Runtime.InteropServices.SafeHandle
{
    public DestroyAcceleratorTableSafeHandle()
        : base(INVALID_HANDLE_VALUE, ownsHandle: true)
    {
    }

    public DestroyAcceleratorTableSafeHandle(nint preexistingHandle, bool ownsHandle = true)
        : base(INVALID_HANDLE_VALUE, ownsHandle)
    {
        this.SetHandle(preexistingHandle);
    }

    public override bool IsInvalid => this.handle.ToInt64() is -1L or 0L;

    protected override bool ReleaseHandle() => PInvoke.DestroyAcceleratorTable((Windows.Win32.UI.WindowsAndMessaging.HACCEL)this.handle);

    private static readonly nint INVALID_HANDLE_VALUE = new global::System.IntPtr(-1L);
}
