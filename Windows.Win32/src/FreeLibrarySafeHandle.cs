namespace Windows.Win32;

using global::System.CodeDom.Compiler;

[GeneratedCode("Microsoft.Windows.CsWin32", "0.3.217+533aa1bddf.RR")]
public class FreeLibrarySafeHandle : global::System.Runtime.InteropServices.SafeHandle
{
    public FreeLibrarySafeHandle()
        : base(INVALID_HANDLE_VALUE, ownsHandle: true)
    {
    }

    public FreeLibrarySafeHandle(nint preexistingHandle, bool ownsHandle = true)
        : base(INVALID_HANDLE_VALUE, ownsHandle)
    {
        this.SetHandle(preexistingHandle);
    }

    public override bool IsInvalid => this.handle.ToInt64() is 0L;

    protected override bool ReleaseHandle() => PInvoke.FreeLibrary((Windows.Win32.Foundation.HMODULE)this.handle);

    private static readonly nint INVALID_HANDLE_VALUE = new global::System.IntPtr(0L);
}
