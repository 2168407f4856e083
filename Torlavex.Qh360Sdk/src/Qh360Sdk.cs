/*
 * Static wrapper exposing the native 360 SDK as managed calls for initialization, QR-code payment
 * orders, payment cancellation and task queries. Init, Uninit, the pay calls and CancelPay write
 * the native result into LastResultCode. Task queries instead report failure through the errno of
 * the response they return. Payment orders are kept by ticket in a shared dictionary: the
 * order-creating calls fill it, the native status callback reads it to raise PayStatusChanged, and
 * CancelPay and Uninit clear it. Each task query obtains a native handle, reads its body pointer,
 * parses the JSON into a response, then closes the handle.
 */
using System;
using System.Threading.Tasks;
using System.Runtime.InteropServices;
using System.Collections.Generic;

namespace Torlavex.Qh360Sdk
{
    /// <summary>
    /// SDK调用方法测试标记
    /// </summary>
    class MethodTestAttribute : Attribute { }
    /// <summary>
    /// 有初始化参数
    /// </summary>
    class SaveFlagAttribute : Attribute { }

    /// <summary>
    /// SDK操作助手
    /// </summary>
    public static class Qh360SdkHelper
    {
        /// <summary>
        /// Set only by a successful Init and cleared by Uninit; while it is true, Init skips the
        /// native call.
        /// </summary>
        static bool s_IsInit = false;

        /// <summary>
        /// 返回值判断标识
        /// 0 表示成功
        /// 其余 表示错误码
        /// </summary>
        public static int LastResultCode { get; private set; }

        /// <summary>
        /// 初始化SDK
        /// </summary>
        /// <param name="envInfo"></param>
        /// <returns></returns>
        [MethodTest]
        public static bool Init([SaveFlag]Torlavex.Qh360Sdk.Models.Qh360SdkEnv envInfo)
        {
            // Once initialized, later calls return true without touching the native layer or
            // LastResultCode, so a different envInfo has no effect until Uninit runs.
            if (s_IsInit)
            {
                return true;
            }
            var nativeEnvInfo = envInfo.ToEnvInfo();
            var resCode = Torlavex.Qh360Sdk.Native.Qh360SdkWrapper.SDK360_Init(ref nativeEnvInfo);
            LastResultCode = resCode;
            // A non-zero code leaves the flag false, so the next Init call retries the native
            // initialization.
            s_IsInit = (resCode == 0);
            return s_IsInit;
        }
        /// <summary>
        /// 异步初始化SDK
        /// </summary>
        /// <param name="envInfo"></param>
        /// <returns></returns>
        [MethodTest]
        public static Task<bool> InitAsync([SaveFlag] Torlavex.Qh360Sdk.Models.Qh360SdkEnv envInfo)
        {
            return Task.Run(() =>
            {
                return Init(envInfo);

            });

        }
        /// <summary>
        /// 注销SDK
        /// </summary>
        /// <returns></returns>
        [MethodTest]
        public static bool Uninit()
        {
            // Local state is reset before the native call and regardless of its result. Tracked
            // orders are therefore dropped, and Init will call the native layer again even if
            // uninitialization reports an error.
            s_IsInit = false;
            s_r_Orders.Clear();
            var resCode = Torlavex.Qh360Sdk.Native.Qh360SdkWrapper.SDK360_UnInit();
            LastResultCode = resCode;
            return resCode == 0;
        }

        /// <summary>
        /// 生成支付二维码
        /// 可用支付渠道：微信、支付宝
        /// 
        /// 360订单状态（返回值）："10（未支付）；20（已支付（支付回调前返回））；
        /// 30（已支付（支付回调后返回））；40（已退款）；
        /// 50（支付成功（前端查询返回））；60（已取消或者超时）；70（订单已关闭）"
        /// </summary>
        /// <param name="orderRequest"></param>
        /// <returns></returns>
        [MethodTest]
        public static Torlavex.Qh360Sdk.Models.Qh360SdkOrderResponse CreateQrcodeOrder([SaveFlag]Torlavex.Qh360Sdk.Models.Qh360SdkOrderRequest orderRequest)
        {
            var res = new Torlavex.Qh360Sdk.Native.OderResponse();
            // The shared static status delegate is passed rather than a new one, so the delegate
            // the native side keeps stays referenced and is not collected by the GC.
            var ticket = Torlavex.Qh360Sdk.Native.Qh360SdkWrapper.SDK360_Pay(orderRequest.ToOderRequest(), ref res, s_r_PayStatusCallback);

            // Here LastResultCode receives the returned ticket cast to int, not a zero-on-success
            // code.
            LastResultCode = (int)ticket;
            var response = new Torlavex.Qh360Sdk.Models.Qh360SdkOrderResponse();
            response.CopyFromOderResponse(res);
            // Registering the order under its ticket lets PayStatusCallback find the request and
            // response later; an existing entry with the same ticket is replaced.
            s_r_Orders[ticket] = new Sdk360OrderContext
            {
                OrderRequest = orderRequest,
                OrderResponse = response
            };
            return response;
        }

        /// <summary>
        /// 异步生成支付二维码
        /// </summary>
        /// <param name="orderRequest"></param>
        /// <returns></returns>
        [MethodTest]
        public static Task<Torlavex.Qh360Sdk.Models.Qh360SdkOrderResponse> CreateQrcodeOrderAsync([SaveFlag]Torlavex.Qh360Sdk.Models.Qh360SdkOrderRequest orderRequest)
        {
            var tcs = new TaskCompletionSource<Torlavex.Qh360Sdk.Models.Qh360SdkOrderResponse>();
            // Default placeholder so the local function can capture the variable before Alloc
            // assigns it. The closure captures the variable, not its value, so it sees the later
            // assignment.
            var callback_handle = new GCHandle();

            // Runs when the native side reports the created order. It stores the context under the
            // ticket from the response struct and completes the task. Freeing the handle in
            // finally means the callback must run only once.
            void callback(uint dwTicket, ref Torlavex.Qh360Sdk.Native.OderResponse fpOderResponse)
            {
                try
                {
                    var response = new Torlavex.Qh360Sdk.Models.Qh360SdkOrderResponse();
                    response.CopyFromOderResponse(fpOderResponse);
                    s_r_Orders[fpOderResponse.dwTicket] = new Sdk360OrderContext
                    {
                        OrderRequest = orderRequest,
                        OrderResponse = response
                    };
                    tcs.SetResult(response);
                }
                catch { }
                finally
                {
                    callback_handle.Free();
                }
            }
            var r_callback = new Torlavex.Qh360Sdk.Native.SDK360_ORDERRESULT_CALLBACK(callback);
            // The GCHandle keeps the delegate reachable while native code holds its pointer, since
            // nothing else references it after this method returns.
            callback_handle = GCHandle.Alloc(r_callback);
            try
            {
                LastResultCode = (int)Torlavex.Qh360Sdk.Native.Qh360SdkWrapper.SDK360_AsyncPay(orderRequest.ToOderRequest(), r_callback, s_r_PayStatusCallback);

            }
            catch
            {
                // If the native call throws, no callback will free the handle, so it is released
                // here before rethrowing.
                callback_handle.Free();
                throw;
            }
            return tcs.Task;
        }

        /// <summary>
        /// 取消支付
        /// </summary>
        /// <param name="ticket"></param>
        /// <returns></returns>
        [MethodTest]
        public static bool CancelPay(uint ticket)
        {
            var code_i = Torlavex.Qh360Sdk.Native.Qh360SdkWrapper.SDK360_CancelPay(ticket);
            LastResultCode = code_i;
            // The order is removed from tracking whatever code the native cancel returns, so later
            // status callbacks for this ticket are ignored.
            s_r_Orders.Remove(ticket);
            return code_i == 0;
        }

        /// <summary>
        /// Maps native tickets to request and response pairs. The pay methods, the status callback,
        /// CancelPay and Uninit all share it.
        /// </summary>
        static readonly Dictionary<uint, Sdk360OrderContext> s_r_Orders = new Dictionary<uint, Sdk360OrderContext>();
        /// <summary>
        /// Held in a static readonly field so a single delegate instance lives for the whole
        /// process and its function pointer stays valid for every order.
        /// </summary>
        static readonly Torlavex.Qh360Sdk.Native.SDK360_PAYSTATUS_CALLBACK s_r_PayStatusCallback = new Torlavex.Qh360Sdk.Native.SDK360_PAYSTATUS_CALLBACK(PayStatusCallback);
        /// <summary>
        /// Tickets missing from s_r_Orders, such as cancelled ones, are ignored, and the raw ints
        /// are cast to the enums without range checks. A subscriber that sets Handled cancels the
        /// payment, which also stops further notifications for that ticket. Handler exceptions are
        /// swallowed so they never propagate into the native caller.
        /// </summary>
        static void PayStatusCallback(uint dwTicket, int iOderStatus, int iPayChanel)
        {
            if (s_r_Orders.TryGetValue(dwTicket, out var context))
            {
                try
                {
                    var e = new Sdk360PayStatusChangedEventArgs
                    {
                        OrderContext = context,
                        Handled = false,
                        PayChannel = (Sdk360PayChannel)iPayChanel,
                        PayStatus = (Sdk360PayStatus)iOderStatus
                    };
                    PayStatusChanged?.Invoke(e);
                    if (e.Handled)
                    {
                        CancelPay(dwTicket);
                    }
                }
                catch { }
            }

        }

        /// <summary>
        /// Raised once per status notification for a tracked ticket, carrying the stored order
        /// context.
        /// </summary>
        public static event Sdk360PayStatusChangedHandler PayStatusChanged;

        /// <summary>
        /// 获取任务列表
        /// </summary>
        /// <param name="secondTimeOut"></param>
        /// <returns></returns>
        [MethodTest]
        public static Torlavex.Qh360Sdk.Models.Qh360SdkTaskListResponse GetTaskList([SaveFlag]int secondTimeOut)
        {
            var handle = Torlavex.Qh360Sdk.Native.Qh360SdkWrapper.SDK360_GetTaskList(secondTimeOut);
            var response_ptr = Torlavex.Qh360Sdk.Native.Qh360SdkWrapper.SDK360_GetBody(handle);
            var response = new Torlavex.Qh360Sdk.Models.Qh360SdkTaskListResponse();
            response.CopyFromIntPtrResponse<Torlavex.Qh360Sdk.Models.Qh360SdkTaskListResponse>(response_ptr);
            // The handle is closed only after parsing. PtrToStringUni has already copied the text
            // into a managed string, so the response holds no native memory.
            Torlavex.Qh360Sdk.Native.Qh360SdkWrapper.SDK360_CloseHandle(handle);
            return response;
        }
        /// <summary>
        /// 异步获取任务列表
        /// </summary>
        /// <param name="secondTimeOut"></param>
        /// <returns></returns>
        [MethodTest]
        public static async Task<Torlavex.Qh360Sdk.Models.Qh360SdkTaskListResponse> GetTaskListAsync([SaveFlag]int secondTimeOut)
             => await Task.Run(() => GetTaskList(secondTimeOut)).ConfigureAwait(false);

        /// <summary>
        /// 生成任务订单
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        [MethodTest]
        public static Torlavex.Qh360Sdk.Models.Qh360SdkTaskOrderResponse GetTaskOrder([SaveFlag] Torlavex.Qh360Sdk.Models.Qh360SdkTaskOrderRequest request)
        {
            // Arguments are passed positionally, so their order must match the native signature.
            var handle = Torlavex.Qh360Sdk.Native.Qh360SdkWrapper.SDK360_GenTaskOrder(request.TaskId, request.FactoryOrderId,
                request.UserId, request.ProductId, request.ProductDescription, request.Ext, request.SecondTimeOut);
            var response_ptr = Torlavex.Qh360Sdk.Native.Qh360SdkWrapper.SDK360_GetBody(handle);
            var response = new Torlavex.Qh360Sdk.Models.Qh360SdkTaskOrderResponse();
            response.CopyFromIntPtrResponse<Torlavex.Qh360Sdk.Models.Qh360SdkTaskOrderResponse>(response_ptr);
            Torlavex.Qh360Sdk.Native.Qh360SdkWrapper.SDK360_CloseHandle(handle);
            return response;
        }
        /// <summary>
        /// 异步生成任务订单
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        [MethodTest]
        public static async Task<Torlavex.Qh360Sdk.Models.Qh360SdkTaskOrderResponse> GetTaskOrderAsync([SaveFlag] Torlavex.Qh360Sdk.Models.Qh360SdkTaskOrderRequest request)
            => await Task.Run(() => GetTaskOrder(request)).ConfigureAwait(false);

        /// <summary>
        /// 查询生成的任务订单状态
        /// 任务订单状态为是否生单，即用户是否真的点击领取该任务。 
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        [MethodTest]
        public static Torlavex.Qh360Sdk.Models.Qh360SdkTaskOrderStatusResponse GetTaskOrderStatus([SaveFlag] Torlavex.Qh360Sdk.Models.Qh360SdkTaskOrderStatusRequest request)
        {
            // TaskOrderId is the OrderId taken from a GetTaskOrder response.
            var handle = Torlavex.Qh360Sdk.Native.Qh360SdkWrapper.SDK360_GetTaskOrderStatus(request.TaskOrderId, request.Ext, request.SecondTimeOut);
            var response_ptr = Torlavex.Qh360Sdk.Native.Qh360SdkWrapper.SDK360_GetBody(handle);
            var response = new Torlavex.Qh360Sdk.Models.Qh360SdkTaskOrderStatusResponse();
            response.CopyFromIntPtrResponse<Torlavex.Qh360Sdk.Models.Qh360SdkTaskOrderStatusResponse>(response_ptr);
            Torlavex.Qh360Sdk.Native.Qh360SdkWrapper.SDK360_CloseHandle(handle);
            return response;
        }

        /// <summary>
        /// 异步查询生成的任务订单状态
        /// 任务订单状态为是否生单，即用户是否真的点击领取该任务。
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        [MethodTest]
        public static async Task<Torlavex.Qh360Sdk.Models.Qh360SdkTaskOrderStatusResponse> GetTaskOrderStatusAsync([SaveFlag] Torlavex.Qh360Sdk.Models.Qh360SdkTaskOrderStatusRequest request)
            => await Task.Run(() => GetTaskOrderStatus(request)).ConfigureAwait(false);

        /// <summary>
        /// 获取任务中心列表
        /// 任务订单成功后或者点击领取任务后，生成任务中心记录
        /// </summary>
        /// <param name="secondTimeOut"></param>
        /// <returns></returns>
        [MethodTest]
        public static Torlavex.Qh360Sdk.Models.Qh360SdkTaskCenterListResponse GetTaskCenterList([SaveFlag] int secondTimeOut)
        {
            var handle = Torlavex.Qh360Sdk.Native.Qh360SdkWrapper.SDK360_GetTaskCenterList(secondTimeOut);
            var response_ptr = Torlavex.Qh360Sdk.Native.Qh360SdkWrapper.SDK360_GetBody(handle);
            var response = new Torlavex.Qh360Sdk.Models.Qh360SdkTaskCenterListResponse();
            response.CopyFromIntPtrResponse<Torlavex.Qh360Sdk.Models.Qh360SdkTaskCenterListResponse>(response_ptr);
            Torlavex.Qh360Sdk.Native.Qh360SdkWrapper.SDK360_CloseHandle(handle);
            return response;
        }

        /// <summary>
        /// 异步获取任务中心列表
        /// 任务订单成功后或者点击领取任务后，生成任务中心记录
        /// </summary>
        /// <param name="secondTimeOut"></param>
        /// <returns></returns>
        [MethodTest]
        public static async Task<Torlavex.Qh360Sdk.Models.Qh360SdkTaskCenterListResponse> GetTaskCenterListAsync([SaveFlag] int secondTimeOut)
            => await Task.Run(() => GetTaskCenterList(secondTimeOut)).ConfigureAwait(false);
    }


    /// <summary>
    /// Pairs the request a caller submitted with the response the SDK returned. The setters are
    /// internal, so only this assembly fills it.
    /// </summary>
    public class Sdk360OrderContext
    {
        public Torlavex.Qh360Sdk.Models.Qh360SdkOrderRequest OrderRequest { get; internal set; }
        public Torlavex.Qh360Sdk.Models.Qh360SdkOrderResponse OrderResponse { get; internal set; }

    }
    /// <summary>
    /// Handled is the only public setter. A subscriber sets it to true to make the helper cancel
    /// the payment after the event returns.
    /// </summary>
    public class Sdk360PayStatusChangedEventArgs : EventArgs
    {
        public Sdk360OrderContext OrderContext { get; internal set; }
        public Sdk360PayStatus PayStatus { get; internal set; }
        public Sdk360PayChannel PayChannel { get; internal set; }
        public bool Handled { get; set; }
    }
    /// <summary>
    /// Handlers receive the args object itself, so the helper sees any Handled change once the
    /// invocation returns.
    /// </summary>
    public delegate void Sdk360PayStatusChangedHandler(Sdk360PayStatusChangedEventArgs e);
}
