namespace Windows.Win32;

using global::System.CodeDom.Compiler;

[GeneratedCode("Microsoft.Windows.CsWin32", "0.3.217+533aa1bddf.RR")]
public class DestroySyntheticPointerDeviceSafeHandle : global::System.Runtime.InteropServices.SafeHandle
{
    public DestroySyntheticPointerDeviceSafeHandle()
        : base(INVALID_HANDLE_VALUE, ownsHandle: true)
    {
    }

    public DestroySyntheticPointerDeviceSafeHandle(nint preexistingHandle, bool ownsHandle = true)
        : base(INVALID_HANDLE_VALUE, ownsHandle)
    {
        this.SetHandle(preexistingHandle);
    }

    public override bool IsInvalid => this.handle.ToInt64() is -1L or 0L;

    protected override bool ReleaseHandle()
    {
        PInvoke.DestroySyntheticPointerDevice((Windows.Win32.UI.Input.Pointer.HSYNTHETICPOINTERDEVICE)this.handle);
        return true;
    }

    private static readonly nint INVALID_HANDLE_VALUE = new global::System.IntPtr(-1L);
}
