using System;
using System.CodeDom.Compiler;
using System.Runtime.InteropServices;
using Windows.Win32.System.Power;

namespace Windows.Win32;

[GeneratedCode("Microsoft.Windows.CsWin32", "0.3.217+533aa1bddf.RR")]
public class UnregisterPowerSettingNotificationSafeHandle : SafeHandle
{
    public UnregisterPowerSettingNotificationSafeHandle() : base(INVALID_HANDLE_VALUE, true) { }

    public UnregisterPowerSettingNotificationSafeHandle(nint preexistingHandle, bool ownsHandle = true) : base(INVALID_HANDLE_VALUE, ownsHandle) => SetHandle(preexistingHandle);

    public override bool IsInvalid => (long)this.handle == -1L || (long)this.handle == 0L;

    protected override bool ReleaseHandle() => PInvoke.UnregisterPowerSettingNotification((HPOWERNOTIFY)this.handle);

    private static readonly nint INVALID_HANDLE_VALUE = new IntPtr(-1);
}
