using System.CodeDom.Compiler;
using Windows.Win32.Foundation;

namespace Windows.Win32.System.DataExchange;

[GeneratedCode("Microsoft.Windows.CsWin32", "0.3.217+533aa1bddf.RR")]
public struct CONVINFO
{
    public uint cb;

    public nuint hUser;

    public HCONV hConvPartner;

    public HSZ hszSvcPartner;

    public HSZ hszServiceReq;

    public HSZ hszTopic;

    public HSZ hszItem;

    public uint wFmt;

    public DDE_CLIENT_TRANSACTION_TYPE wType;

    public CONVINFO_STATUS wStatus;

    public CONVINFO_CONVERSATION_STATE wConvst;

    public uint wLastError;

    public HCONVLIST hConvList;

    public CONVCONTEXT ConvCtxt;

    public HWND hwnd;

    public HWND hwndPartner;
}
