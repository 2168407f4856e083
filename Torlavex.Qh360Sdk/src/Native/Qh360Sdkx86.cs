/*
 * Declares the same StdCall P/Invoke entry points as the 64-bit class, bound to a 32-bit library
 * that loads only into a 32-bit process. The ref struct arguments are passed as pointers to caller
 * memory. The binding does not interpret the IntPtr results, which are of the same type that the
 * handle-taking functions accept.
 */
using System;
using System.Runtime.InteropServices;

namespace Torlavex.Qh360Sdk.Native
{
    public static class Qh360Sdkx86
    {
        /// <summary>
        /// This is the only line that differs from the 64-bit class, so any signature change must
        /// be made in both classes for them to stay interchangeable.
        /// </summary>
        const string SDKFileName = @"Qh360Sdk\x86\360Lysdk.dll";

        [DllImport(SDKFileName, CallingConvention = CallingConvention.StdCall)]
        public static extern int SDK360_Init(ref EnvInfo pEnvInfo);

        [DllImport(SDKFileName, CallingConvention = CallingConvention.StdCall)]
        public static extern int SDK360_UnInit();

        [DllImport(SDKFileName, CallingConvention = CallingConvention.StdCall)]
        public static extern UInt32 SDK360_Pay(ref OderRequest fpOrderRequest, ref OderResponse fpOrderResponse, SDK360_PAYSTATUS_CALLBACK fnPayStatusCallBack);

        [DllImport(SDKFileName, CallingConvention = CallingConvention.StdCall)]
        public static extern UInt32 SDK360_AsyncPay(ref OderRequest fpOrderRequest, SDK360_ORDERRESULT_CALLBACK fnOrderResultCallback, SDK360_PAYSTATUS_CALLBACK fnPayStatusCallback);

        [DllImport(SDKFileName, CallingConvention = CallingConvention.StdCall)]
        public static extern Int32 SDK360_CancelPay(UInt32 dwTicket);

        [DllImport(SDKFileName, CallingConvention = CallingConvention.StdCall)]
        public static extern IntPtr SDK360_GetBody(IntPtr handle);

        [DllImport(SDKFileName, CallingConvention = CallingConvention.StdCall)]
        public static extern Int32 SDK360_GetErrno(IntPtr handle);

        [DllImport(SDKFileName, CallingConvention = CallingConvention.StdCall)]
        public static extern string SDK360_GetErrorMsg(IntPtr handle);

        [DllImport(SDKFileName, CallingConvention = CallingConvention.StdCall)]
        public static extern void SDK360_CloseHandle(IntPtr handle);

        [DllImport(SDKFileName, CallingConvention = CallingConvention.StdCall)]
        public static extern IntPtr SDK360_GetTaskList(int iSecondTimeOut);

        /// <summary>
        /// CharSet.Unicode marshals each string argument as a null-terminated UTF-16 pointer.
        /// Imports without it use the default ANSI marshalling, as the returned string of
        /// SDK360_GetErrorMsg does.
        /// </summary>
        [DllImport(SDKFileName, CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
        public static extern IntPtr SDK360_GenTaskOrder(string lpcwTaskId, string lpcwFactoryOrderId, string lpcwUserId, string lpcwProductId, string lpcwProductDescription, string lpcwExt, int iSecondTimeOut);

        [DllImport(SDKFileName, CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
        public static extern IntPtr SDK360_GetTaskOrderStatus(Int64 i64TaskOrderId, string lpcwExt, int iSecondTimeOut);

        [DllImport(SDKFileName, CallingConvention = CallingConvention.StdCall)]
        public static extern IntPtr SDK360_GetTaskCenterList(int iSecondTimeOut);

    }
}
