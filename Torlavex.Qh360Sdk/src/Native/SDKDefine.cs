/*
 * Callback signatures used by both bindings' pay functions, each receiving a UInt32 ticket.
 */
using System;

namespace Torlavex.Qh360Sdk.Native
{
    public delegate void SDK360_ORDERRESULT_CALLBACK(UInt32 dwTicket, ref OderResponse fpOderResponse);
    public delegate void SDK360_PAYSTATUS_CALLBACK(UInt32 dwTicket, Int32 iOderStatus, Int32 iPayChanel);
}
