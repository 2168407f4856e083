using System;
using System.CodeDom.Compiler;

namespace Windows.Win32.Graphics.Gdi;

[Flags]
[GeneratedCode("Microsoft.Windows.CsWin32", "0.3.217+533aa1bddf.RR")]
public enum DRAW_EDGE_FLAGS : uint
{
    BF_ADJUST = 8192,
    BF_BOTTOM = 8,
    BF_BOTTOMLEFT = 9,
    BF_BOTTOMRIGHT = 12,
    BF_DIAGONAL = 16,
    BF_DIAGONAL_ENDBOTTOMLEFT = 25,
    BF_DIAGONAL_ENDBOTTOMRIGHT = 28,
    BF_DIAGONAL_ENDTOPLEFT = 19,
    BF_DIAGONAL_ENDTOPRIGHT = 22,
    BF_FLAT = 16384,
    BF_LEFT = 1,
    BF_MIDDLE = 2048,
    BF_MONO = 32768,
    BF_RECT = 15,
    BF_RIGHT = 4,
    BF_SOFT = 4096,
    BF_TOP = 2,
    BF_TOPLEFT = 3,
    BF_TOPRIGHT = 6,
}
