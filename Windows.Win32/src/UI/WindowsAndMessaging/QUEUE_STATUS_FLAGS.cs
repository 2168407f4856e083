using System;
using System.CodeDom.Compiler;

namespace Windows.Win32.UI.WindowsAndMessaging
{
    [GeneratedCode("Microsoft.Windows.CsWin32", "0.3.217+533aa1bddf.RR")]
    [Flags]
    public enum QUEUE_STATUS_FLAGS : uint
    {
        QS_ALLEVENTS = 1215u,
        QS_ALLINPUT = 1279u,
        QS_ALLPOSTMESSAGE = 256u,
        QS_HOTKEY = 128u,
        QS_INPUT = 1031u,
        QS_KEY = 1u,
        QS_MOUSE = 6u,
        QS_MOUSEBUTTON = 4u,
        QS_MOUSEMOVE = 2u,
        QS_PAINT = 32u,
        QS_POSTMESSAGE = 8u,
        QS_RAWINPUT = 1024u,
        QS_SENDMESSAGE = 64u,
        QS_TIMER = 16u,
    }
}
