using System;
using System.CodeDom.Compiler;

namespace Windows.Win32.Graphics.Gdi;

[Flags]
[GeneratedCode("Microsoft.Windows.CsWin32", "0.3.217+533aa1bddf.RR")]
public enum DRAW_TEXT_FORMAT : uint
{
    DT_BOTTOM = 8,
    DT_CALCRECT = 1024,
    DT_CENTER = 1,
    DT_EDITCONTROL = 8192,
    DT_END_ELLIPSIS = 32768,
    DT_EXPANDTABS = 64,
    DT_EXTERNALLEADING = 512,
    DT_HIDEPREFIX = 1048576,
    DT_INTERNAL = 4096,
    DT_LEFT = 0,
    DT_MODIFYSTRING = 65536,
    DT_NOCLIP = 256,
    DT_NOFULLWIDTHCHARBREAK = 524288,
    DT_NOPREFIX = 2048,
    DT_PATH_ELLIPSIS = 16384,
    DT_PREFIXONLY = 2097152,
    DT_RIGHT = 2,
    DT_RTLREADING = 131072,
    DT_SINGLELINE = 32,
    DT_TABSTOP = 128,
    DT_TOP = 0,
    DT_VCENTER = 4,
    DT_WORDBREAK = 16,
    DT_WORD_ELLIPSIS = 262144,
}
