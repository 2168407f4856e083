using System.CodeDom.Compiler;

namespace Windows.Win32.UI.WindowsAndMessaging
{
    [GeneratedCode("Microsoft.Windows.CsWin32", "0.3.217+533aa1bddf.RR")]
    public enum SYSTEM_CURSOR_ID : uint
    {
        OCR_APPSTARTING = 32650u,
        OCR_NORMAL = 32512u,
        OCR_CROSS = 32515u,
        OCR_HAND = 32649u,
        OCR_HELP = 32651u,
        OCR_IBEAM = 32513u,
        OCR_NO = 32648u,
        OCR_SIZEALL = 32646u,
        OCR_SIZENESW = 32643u,
        OCR_SIZENS = 32645u,
        OCR_SIZENWSE = 32642u,
        OCR_SIZEWE = 32644u,
        OCR_UP = 32516u,
        OCR_WAIT = 32514u,
    }
}
