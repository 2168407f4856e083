using System.CodeDom.Compiler;
using System.Runtime.InteropServices;

namespace Windows.Win32.UI.WindowsAndMessaging
{
    [UnmanagedFunctionPointer(CallingConvention.Winapi)]
    [GeneratedCode("Microsoft.Windows.CsWin32", "0.3.217+533aa1bddf.RR")]
    public delegate global::Windows.Win32.Foundation.BOOL PROPENUMPROCEXW(global::Windows.Win32.Foundation.HWND param0, global::Windows.Win32.Foundation.PWSTR param1, global::Windows.Win32.Foundation.HANDLE param2, nuint param3);
}
