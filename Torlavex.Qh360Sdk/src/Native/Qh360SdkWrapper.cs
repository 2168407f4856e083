using System;
using System.Runtime.InteropServices;

namespace Torlavex.Qh360Sdk.Native
{
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct EnvInfo
    {
        /// <summary>
        /// 结构体size
        /// sizeof（EnvInfo）
        /// </summary>
        public UInt32 dwSize;

        /// <summary>
        /// 360游戏分配的游戏标识号
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
        public string wszAppId;

        /// <summary>
        /// 360通行证中用户唯一标识QID
        /// </summary>
        public UInt64 u64Qid;
    };


    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct OderRequest
    {
        /// <summary>
        /// 结构体size
        /// sizeof（OderRequest）
        /// </summary>
        public UInt32 dwSize;

        /// <summary>
        /// 厂商订单号
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 40)]
        public string wszOrderId;

        /// <summary>
        /// 支付金额，单位为分
        /// 大于等于0，小于等于600
        /// </summary>
        public UInt32 dwAmount;

        /// <summary>
        /// 厂商订单创建时间，unix时间，秒级。
        /// </summary>
        public Int64 tOrderCreateTime;

        /// <summary>
        /// 游戏用户角色ID，如果没有角色ID则传入QID。
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 40)]
        public string wszUserId;

        /// <summary>
        /// 产品ID，大于等于0小于等于40，若无传NULL指针。
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 40)]
        public string wszProductId;

        /// <summary>
        /// 产品说明，大于等于0，小于等于200，若无传NULL指针。
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 400)]
        public string wszProductDescription;

        /// <summary>
        /// 扣费开关
        /// 取值：
        /// 0（关闭模式，即不扣费）
        /// 1（开启模式，扣费）
        /// 其他（按0处理）
        /// </summary>
        public UInt32 dwDeductionOnOff;

        /// <summary>
        /// 扣费类型
        /// 0（天）
        /// 1（月）。
        /// </summary>
        public UInt32 dwDeductionType;

        /// <summary>
        /// 扣费周期
        /// </summary>
        public UInt32 dwDeductionPeriod;

        /// <summary>
        /// 每次扣费金额，单位为分，大于0，扣除单次扣费金额不能超过总充值金额。
        /// </summary>
        public UInt32 dwDeductionAmount;

        /// <summary>
        /// 第一次扣费时间，日期格式为YYYY-MM-DD，例如，2020-01-01。传NULL则代表当前日期。
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 11)]
        public string wszFirstDeductionTime;
    };


    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct OderResponse
    {
        /// <summary>
        /// 结构体size
        /// </summary>
        public UInt32 dwSize;

        /// <summary>
        /// 回调时的订单号
        /// </summary>
        public UInt32 dwTicket;
        /// <summary>
        /// 错误码，详见errno错误码表
        /// </summary>
        public UInt32 nErrno;
        /// <summary>
        /// 错误信息
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
        public string wszMsg;
        /// <summary>
        /// qrcode数据
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 2048)]
        public string wszQrCode;
        /// <summary>
        /// 支付金额，单位为分
        /// </summary>
        public UInt32 dwAmount;
        /// <summary>
        /// 订单失效时间
        /// </summary>
        public Int64 tExpireTime;
        /// <summary>
        /// 直播间合作标记（用于游戏直播间支付场景，其他请忽略）
        /// </summary>
        public UInt32 dwLive;
        /// <summary>
        /// 订单轨迹号
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 33)]
        public string wszTraceId;
    };

    public static class Qh360SdkWrapper
    {
        #region Torlavex.Qh360Sdk.Native
        //Qh360SDK_API int  SDK360_Init(IN OUT SDK360_LIB_INFO *pEnvInfo);
        public static Int32 SDK360_Init(ref EnvInfo pEnvInfo)
        {

            return Environment.Is64BitProcess ? Qh360Sdkx64.SDK360_Init(ref pEnvInfo) : Qh360Sdkx86.SDK360_Init(ref pEnvInfo);
        }

        //Qh360SDK_API int SDK360_UnInit();
        public static Int32 SDK360_UnInit()
        {
            return Environment.Is64BitProcess ? Qh360Sdkx64.SDK360_UnInit() : Qh360Sdkx86.SDK360_UnInit();
        }
        //Qh360SDK_API unsigned int SDK360_Pay(IN 			 SDK360_ORDER_REQ			*fpOrderRequest,
        //							OUT			 SDK360_ORDER_REP			*fpOrderResponse,
        //	                        IN      	 SDK360_PAYSTATUS_CALLBACK	fnPayStatusCallBack);
        public static UInt32 SDK360_Pay(OderRequest fpOrderRequest, ref OderResponse fpOrderResponse, SDK360_PAYSTATUS_CALLBACK fnPayStatusCallBack)
        {
            return Environment.Is64BitProcess ? Qh360Sdkx64.SDK360_Pay(ref fpOrderRequest, ref fpOrderResponse, fnPayStatusCallBack) : Qh360Sdkx86.SDK360_Pay(ref fpOrderRequest, ref fpOrderResponse, fnPayStatusCallBack);
        }
        //	
        //Qh360SDK_API unsigned int SDK360_AsyncPay(IN 		SDK360_ORDER_REQ			*fpOrderRequest,
        //	                             IN  		SDK360_ORDERRESULT_CALLBACK fnOrderResultCallback,
        //	                             IN			SDK360_PAYSTATUS_CALLBACK   fnPayStatusCallback);
        public static UInt32 SDK360_AsyncPay(OderRequest fpOrderRequest,
                                             SDK360_ORDERRESULT_CALLBACK fnOrderResultCallback,
                                             SDK360_PAYSTATUS_CALLBACK fnPayStatusCallback)
        {
            return Environment.Is64BitProcess ? Qh360Sdkx64.SDK360_AsyncPay(ref fpOrderRequest, fnOrderResultCallback, fnPayStatusCallback) : Qh360Sdkx86.SDK360_AsyncPay(ref fpOrderRequest, fnOrderResultCallback, fnPayStatusCallback);
        }

        //Qh360SDK_API int SDK360_CancelPay(IN unsigned int dwTicket);
        public static Int32 SDK360_CancelPay(UInt32 dwTicket)
        {
            return Environment.Is64BitProcess ? Qh360Sdkx64.SDK360_CancelPay(dwTicket) : Qh360Sdkx86.SDK360_CancelPay(dwTicket);
        }

        //Qh360SDK_API void* SDK360_GetBody(IN void* handle);
        public static IntPtr SDK360_GetBody(IntPtr handle)
        {
            return Environment.Is64BitProcess ? Qh360Sdkx64.SDK360_GetBody(handle) : Qh360Sdkx86.SDK360_GetBody(handle);
        }

        //Qh360SDK_API int SDK360_GetErrno(IN void* handle);
        public static Int32 SDK360_GetErrno(IntPtr handle)
        {
            return Environment.Is64BitProcess ? Qh360Sdkx64.SDK360_GetErrno(handle) : Qh360Sdkx86.SDK360_GetErrno(handle);
        }

        public static string SDK360_GetErrorMsg(IntPtr handle)
        {
            return string.Empty;
        }

        //Qh360SDK_API void  SDK360_CloseHandle(IN void* handle);
        public static void SDK360_CloseHandle(IntPtr handle)
        {
            if (Environment.Is64BitProcess)
            {
                Qh360Sdkx64.SDK360_CloseHandle(handle);
            }
            else
            {
                Qh360Sdkx86.SDK360_CloseHandle(handle);
            }
        }
        #endregion

        #region Torlavex.Qh360Sdk.Native.Task
        //Qh360SDK_API void* SDK360_GetTaskList(IN int iSecondTimeOut);
        /// <summary>
        /// 获取任务列表
        /// </summary>
        /// <param name="iSecondTimeOut">任务接口超时时间，大于等于5，小于等于120（秒），超时则表示task不可用</param>
        /// <returns>获取任务列表的句柄</returns>
        public static IntPtr SDK360_GetTaskList(Int32 iSecondTimeOut = 60)
        {
            return Environment.Is64BitProcess ? Qh360Sdkx64.SDK360_GetTaskList(iSecondTimeOut) : Qh360Sdkx86.SDK360_GetTaskList(iSecondTimeOut);
        }
        //Qh360SDK_API void* SDK360_GenTaskOrder(IN char* isOpenBrowser,
        //	IN wchar_t* lpcwTaskId,
        //	IN wchar_t* lpcwFactoryOrderId,
        //	IN wchar_t* lpcwUserId,
        //	IN wchar_t* lpcwProductId,
        //	IN wchar_t* lpcwProductDescription, 
        //	IN wchar_t* lpcwExt,
        //	IN int   iSecondTimeOut);
        /// <summary>
        /// 生成任务订单
        /// </summary>
        /// <param name="lpcwTaskId">任务ID</param>
        /// <param name="lpcwFactoryOrderId">游戏厂商生成的订单号</param>
        /// <param name="lpcwUserId">用户唯一标识，一般为360账号</param>
        /// <param name="lpcwProductId">商品ID，用于区分该任务下的不同商品</param>
        /// <param name="lpcwProductDescription">商品描述，用于描述商品</param>
        /// <param name="lpcwExt">透传游戏信息字段，扩展字段，生单成功后将该字段原样返回游戏，大小不可超过1KB</param>
        /// <param name="iSecondTimeOut">任务接口超时时间，取值：≥5，≤120，超时则表示task不可用</param>
        /// <returns>生成订单的句柄</returns>
        public static IntPtr SDK360_GenTaskOrder(string lpcwTaskId,
                                                 String lpcwFactoryOrderId,
                                                 String lpcwUserId,
                                                 string lpcwProductId,
                                                 String lpcwProductDescription,
                                                 String lpcwExt,
                                                 int iSecondTimeOut)
        {
            return Environment.Is64BitProcess ?
                Qh360Sdkx64.SDK360_GenTaskOrder(lpcwTaskId, lpcwFactoryOrderId, lpcwUserId,
                                                 lpcwProductId, lpcwProductDescription, lpcwExt, iSecondTimeOut) :
                Qh360Sdkx86.SDK360_GenTaskOrder(lpcwTaskId, lpcwFactoryOrderId, lpcwUserId,
                                                 lpcwProductId, lpcwProductDescription, lpcwExt, iSecondTimeOut);
        }
        //Qh360SDK_API void* SDK360_GetTaskOrderStatus(IN qint64 i64TaskOrderId,
        //	IN wchar_t* lpcwExt,
        //	IN int iSecondTimeOut);
        /// <summary>
        /// 查询生成的任务订单状态，任务订单状态为是否生单，
        /// 即用户是否真的点击领取该任务。
        /// </summary>
        /// <param name="i64TaskOrderId">任务订单ID，由生成任务订单接口返回</param>
        /// <param name="lpcwExt">透传游戏信息字段，扩展字段，生单成功后将该字段原样返回游戏，大小不可超过1KB</param>
        /// <param name="iSecondTimeOut">任务接口超时时间，取值：≥5，≤120，超时则表示task不可用</param>
        /// <returns>查询生成的任务订单的句柄</returns>
        public static IntPtr SDK360_GetTaskOrderStatus(long i64TaskOrderId,
                                                       String lpcwExt,
                                                       int iSecondTimeOut)
        {
            return Environment.Is64BitProcess ? Qh360Sdkx64.SDK360_GetTaskOrderStatus(i64TaskOrderId, lpcwExt, iSecondTimeOut) :
                Qh360Sdkx86.SDK360_GetTaskOrderStatus(i64TaskOrderId, lpcwExt, iSecondTimeOut);
        }
        //Qh360SDK_API void* SDK360_GetTaskCenterList(IN int iSecondTimeOut);
        /// <summary>
        /// 获取任务中心列表
        /// 任务订单成功后或者点击领取任务后，生成任务中心记录，任务中心状态分为：
        /// 58 用户已领取
        /// 59 游戏接口成功，任务已领取，领取人与渠道登陆账号相同
        /// 60 游戏接口成功，任务已领取，领取人与渠道登陆账号不同
        /// 61 游戏接口成功，任务已领取，领取该礼物得到礼品码
        /// 62 游戏接口成功，任务未领取
        /// 63 游戏接口成功，任务未领取，领取已达上限
        /// 64 用户已领取（不在有效时间内领取）
        /// </summary>
        /// <param name="iSecondTimeOut">任务接口超时时间，取值：≥5，≤120，超时则表示task不可用</param>
        /// <returns>查询任务中心列表的句柄</returns>
        public static IntPtr SDK360_GetTaskCenterList(int iSecondTimeOut = 60)
        {
            return Environment.Is64BitProcess ? Qh360Sdkx64.SDK360_GetTaskCenterList(iSecondTimeOut) :
                Qh360Sdkx86.SDK360_GetTaskCenterList(iSecondTimeOut);
        }
        #endregion
    }
}
