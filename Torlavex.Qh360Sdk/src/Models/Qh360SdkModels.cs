/*
 * Plain settable classes carry the SDK's environment, payment order and task data between callers
 * and the native layer. The environment, order request and order response classes each convert to
 * and from a matching Native struct field by field, setting dwSize to that struct's marshalled
 * size on the way out. Task API responses arrive as a UTF-16 JSON string behind a native pointer.
 * CopyFromIntPtrResponse deserializes that string into the concrete response type and copies the
 * result onto the instance it is called on. The nested task records use DataMember names to map
 * snake_case JSON keys onto their properties.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Text;


namespace Torlavex.Qh360Sdk.Models
{
    /// <summary>
    /// 360支付SDK初始化环境参数
    /// </summary>
    public class Qh360SdkEnv
    {
        /// <summary>
        /// 360游戏分配的游戏标识号
        /// </summary>
        public string AppId { get; set; }
        /// <summary>
        /// 360通行证中用户唯一标识QID
        /// </summary>
        public UInt64 Qid { get; set; }

        /// <summary>
        /// Overwrites both properties from the native struct; its dwSize is not read.
        /// </summary>
        internal void CopyFromEnvInfo(Native.EnvInfo envInfo)
        {
            AppId = envInfo.wszAppId;
            Qid = envInfo.u64Qid;
        }
        /// <summary>
        /// Builds a new native struct on each call. dwSize comes from Marshal.SizeOf, the unmanaged
        /// size after marshalling, so it follows any change to the Native.EnvInfo layout without
        /// this line being edited.
        /// </summary>
        internal Native.EnvInfo ToEnvInfo()
        {
            return new Native.EnvInfo
            {
                dwSize = (UInt32)Marshal.SizeOf(typeof(Native.EnvInfo)),
                wszAppId = AppId,
                u64Qid = Qid
            };
        }
    }

    /// <summary>
    /// Payment order parameters, turned into the native struct by ToOderRequest. The range limits
    /// in the property comments are not checked here; values reach the native struct as given.
    /// </summary>
    public class Qh360SdkOrderRequest
    {
        /// <summary>
        /// 厂商订单号
        /// </summary>
        public string OrderId { get; set; }
        /// <summary>
        /// 支付金额，单位为分
        /// 大于等于0，小于等于600
        /// </summary>
        public UInt32 Amount { get; set; }
        /// <summary>
        /// 厂商订单创建时间，unix时间，秒级。
        /// </summary>
        public Int64 OrderCreateTime { get; set; }
        /// <summary>
        /// 游戏用户角色ID，如果没有角色ID则传入QID。
        /// </summary>
        public string UserId { get; set; }

        /// <summary>
        /// 产品ID，大于等于0小于等于40，若无传NULL指针。
        /// </summary>
        public string ProductId { get; set; }
        /// <summary>
        /// 产品说明，大于等于0，小于等于200，若无传NULL指针。
        /// </summary>
        public string ProductDescription { get; set; }
        /// <summary>
        /// 扣费开关
        /// 取值：
        /// 0（关闭模式，即不扣费）
        /// 1（开启模式，扣费）
        /// 其他（按0处理）
        /// </summary>
        public bool DeductionOnOff { get; set; }

        /// <summary>
        /// 扣费类型
        /// 0（天）
        /// 1（月）。
        /// </summary>
        public Qh360DeductionType DeductionType { get; set; }

        /// <summary>
        /// 扣费周期
        /// </summary>
        public UInt32 DeductionPeriod { get; set; }

        /// <summary>
        /// 每次扣费金额，单位为分，大于0，
        /// 扣除单次扣费金额不能超过总充值金额。
        /// </summary>
        public UInt32 DeductionAmount { get; set; }

        /// <summary>
        /// 第一次扣费时间，日期格式为YYYY-MM-DD，
        /// 例如，2020-01-01。传NULL则代表当前日期。
        /// </summary>
        public string FirstDeductionTime { get; set; }
        internal void CopyFromOderRequest(Native.OderRequest oderRequest)
        {
            Amount = oderRequest.dwAmount;
            OrderCreateTime = oderRequest.tOrderCreateTime;
            OrderId = oderRequest.wszOrderId;
            ProductDescription = oderRequest.wszProductDescription;
            ProductId = oderRequest.wszProductId;
            UserId = oderRequest.wszUserId;
            // Only a native value of exactly 1 maps to true. A value of 0, 2 or anything else
            // becomes false, so a native 2 comes back out of ToOderRequest as 0.
            DeductionOnOff = oderRequest.dwDeductionOnOff == 1;
            // Unchecked cast: 0 and 1 become Days and Months, while any other number is kept as an
            // unnamed Qh360DeductionType value rather than rejected.
            DeductionType = (Qh360DeductionType)oderRequest.dwDeductionType;
            DeductionPeriod = oderRequest.dwDeductionPeriod;
            DeductionAmount = oderRequest.dwDeductionAmount;
            FirstDeductionTime = oderRequest.wszFirstDeductionTime;
        }

        /// <summary>
        /// The helper's pay methods call this to produce the struct they pass to the native layer.
        /// </summary>
        internal Native.OderRequest ToOderRequest()
        {
            // The bool is written as 1 or 0 and the enum as its underlying number, the exact
            // inverse of the mapping in CopyFromOderRequest.
            return new Native.OderRequest
            {
                dwSize = (UInt32)Marshal.SizeOf(typeof(Native.OderRequest)),
                dwAmount = Amount,
                tOrderCreateTime = OrderCreateTime,
                wszOrderId = OrderId,
                wszProductDescription = ProductDescription,
                wszProductId = ProductId,
                wszUserId = UserId,
                dwDeductionOnOff = (uint)(DeductionOnOff ? 1 : 0),
                dwDeductionType = (uint)DeductionType,
                dwDeductionPeriod = DeductionPeriod,
                dwDeductionAmount = DeductionAmount,
                wszFirstDeductionTime = FirstDeductionTime
            };
        }
    }

    /// <summary>
    /// Result of creating a payment order. It is filled from the native struct returned by
    /// reference for synchronous pay, or from the one handed to the completion callback for
    /// asynchronous pay.
    /// </summary>
    public class Qh360SdkOrderResponse
    {
        /// <summary>
        /// 回调时的订单号
        /// </summary>
        public UInt32 Ticket { get; set; }
        /// <summary>
        /// 错误码，详见errno错误码表
        /// </summary>
        public UInt32 Errno { get; set; }
        /// <summary>
        /// 错误信息
        /// </summary>
        public string Msg { get; set; }
        /// <summary>
        /// qrcode数据
        /// </summary>
        public string Qrcode { get; set; }
        /// <summary>
        /// 支付金额，单位为分
        /// </summary>
        public UInt32 Amount { get; set; }
        /// <summary>
        /// 订单失效时间
        /// </summary>
        public Int64 ExpireTime { get; set; }
        /// <summary>
        /// 直播间合作标记（用于游戏直播间支付场景，其他请忽略）
        /// </summary>
        public UInt32 Live { get; set; }
        /// <summary>
        /// 订单轨迹号
        /// </summary>
        public string TraceId { get; set; }

        internal void CopyFromOderResponse(Native.OderResponse oderResponse)
        {
            Amount = oderResponse.dwAmount;
            Live = oderResponse.dwLive;
            Ticket = oderResponse.dwTicket;
            Errno = oderResponse.nErrno;
            ExpireTime = oderResponse.tExpireTime;
            Msg = oderResponse.wszMsg;
            Qrcode = oderResponse.wszQrCode;
            TraceId = oderResponse.wszTraceId;
        }
        /// <summary>
        /// Inverse of CopyFromOderResponse, with dwSize recomputed from the marshalled size of
        /// Native.OderResponse rather than copied.
        /// </summary>
        internal Native.OderResponse ToOderResponse()
        {
            return new Native.OderResponse
            {
                dwSize = (UInt32)Marshal.SizeOf(typeof(Native.OderResponse)),
                dwAmount = Amount,
                dwLive = Live,
                dwTicket = Ticket,
                nErrno = Errno,
                tExpireTime = ExpireTime,
                wszMsg = Msg,
                wszQrCode = Qrcode,
                wszTraceId = TraceId
            };
        }
    }

    /// <summary>
    /// These numbers are what travel in the native dwDeductionType field, so they must not be
    /// renumbered.
    /// </summary>
    public enum Qh360DeductionType
    {
        Days = 0,
        Months = 1
    }


    /// <summary>
    /// 201任务
    /// </summary>
    public class Qh360SdkTaskOrderRequest
    {
        /// <summary>
        /// 任务ID
        /// </summary>
        public string TaskId { get; set; }
        /// <summary>
        /// 游戏厂商生成的订单号
        /// </summary>
        public string FactoryOrderId { get; set; }
        /// <summary>
        /// 厂商订单创建时间，unix时间，秒级。
        /// </summary>
        public Int64 OrderCreateTime { get; set; }
        /// <summary>
        /// 用户唯一标识，一般为360账号
        /// </summary>
        public string UserId { get; set; }
        /// <summary>
        /// 商品ID，用于区分该任务下的不同商品；
        /// </summary>
        public string ProductId { get; set; }
        /// <summary>
        /// 商品描述，用于描述商品
        /// </summary>
        public string ProductDescription { get; set; }
        /// <summary>
        /// 透传游戏信息字段，扩展字段，生单成功后将该字段原样返回游戏；
        /// 大小不可超过1KB
        /// </summary>
        public string Ext { get; set; } = string.Empty;
        /// <summary>
        /// 任务接口超时时间，取值：≥5，≤120，超时则表示task不可用
        /// </summary>
        public int SecondTimeOut { get; set; }
    }
    /// <summary>
    /// The helper passes all three properties of this input straight to the native status call.
    /// Because Ext starts as an empty string, an unset value is sent as empty rather than null.
    /// </summary>
    public class Qh360SdkTaskOrderStatusRequest
    {
        /// <summary>
        /// 任务订单ID，由生成任务订单接口返回
        /// </summary>
        public Int64 TaskOrderId { get; set; }
        /// <summary>
        /// 透传游戏信息字段，扩展字段，生单成功后将该字段原样返回游戏，
        /// 大小不可超过1KB
        /// </summary>
        public string Ext { get; set; } = string.Empty;
        /// <summary>
        /// 任务接口超时时间，取值：≥5，≤120，超时则表示task不可用
        /// </summary>
        public int SecondTimeOut { get; set; }
    }
    /// <summary>
    /// Common base for task API responses. errno and errmsg keep lower-case names because the class
    /// has no DataContract attribute, so DataContractJsonSerializer matches JSON keys to public
    /// property names directly.
    /// </summary>
    public class Qh360SdkResponse
    {
        /// <summary>
        /// 状态码; 
        /// 0 正常。其他错误参照360控制台
        /// </summary>
        public int errno { get; set; }
        /// <summary>
        /// 错误信息
        /// </summary>
        public string errmsg { get; set; }

        /// <summary>
        /// Fills this object from a native pointer to a JSON string. T must be the runtime type of
        /// this instance, as in every helper call, because the properties found on T are set onto
        /// this. A mismatch throws inside the try and ends in the error branch.
        /// </summary>
        public void CopyFromIntPtrResponse<T>(IntPtr response) where T : Qh360SdkResponse
        {
            if (response == IntPtr.Zero)
            {
                // A null pointer leaves every property untouched, so a freshly created response
                // keeps errno 0, errmsg null and data null.
                return;
            }
            try
            {
                // The native text is read as a null-terminated UTF-16 string and re-encoded to
                // UTF-8 bytes, the encoding DataContractJsonSerializer reads from a plain stream.
                var rs = Marshal.PtrToStringUni(response);
                var serializer = new System.Runtime.Serialization.Json.DataContractJsonSerializer(typeof(T));
                using (var ms = new System.IO.MemoryStream(System.Text.Encoding.UTF8.GetBytes(rs)))
                {
                    var obj = (T)serializer.ReadObject(ms);
                    // Copies each writable public property from the deserialized instance onto
                    // this one, including the inherited errno and errmsg and the derived data. The
                    // deserialized object is then discarded.
                    foreach (var pi in typeof(T).GetProperties())
                    {
                        if (pi.CanWrite)
                        {
                            var v = pi.GetValue(obj);
                            pi.SetValue(this, v);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure, such as malformed JSON, sets errno to -1 and errmsg to a prefixed
                // exception message. Properties copied before the failure stay set.
                this.errno = -1;
                this.errmsg = "反序列化失败: " + ex.Message;
            }
        }
    }

    /// <summary>
    /// data is filled from the JSON key named data by property name, like errno and errmsg in the
    /// base class.
    /// </summary>
    public class Qh360SdkTaskListResponse : Qh360SdkResponse
    {
        public List<Qh360SdkTask> data { get; set; }
    }
    /// <summary>
    /// With DataContract present, only DataMember properties are read, each from the snake_case key
    /// named in its attribute.
    /// </summary>
    [DataContract]
    public class Qh360SdkTask
    {
        /// <summary>
        /// 任务金额
        /// </summary>
        [DataMember(Name = "task_amount")]
        public UInt32 TaskAmount { get; set; }
        /// <summary>
        /// 任务描述
        /// </summary>
        [DataMember(Name = "task_desc")]
        public string TaskDesc { get; set; }
        /// <summary>
        /// 任务图标
        /// </summary>
        [DataMember(Name = "task_icon")]
        public string TaskIcon { get; set; }
        /// <summary>
        /// 任务ID
        /// </summary>
        [DataMember(Name = "task_id")]
        public string TaskId { get; set; }
        /// <summary>
        /// 任务名称
        /// </summary>
        [DataMember(Name = "task_name")]
        public string TaskName { get; set; }
    }

    /// <summary>
    /// Response of GetTaskOrder. Its data holds the created order, whose Int64 OrderId is the value
    /// later sent as TaskOrderId in a status query.
    /// </summary>
    public class Qh360SdkTaskOrderResponse : Qh360SdkResponse
    {
        public Qh360SdkTaskOrder data { get; set; }
    }
    [DataContract]
    public class Qh360SdkTaskOrder
    {
        /// <summary>
        /// 订单金额
        /// </summary>
        [DataMember(Name = "order_amount")]
        public UInt32 OrderAmount { get; set; }
        /// <summary>
        /// 任务订单ID
        /// </summary>
        [DataMember(Name = "order_id")]
        public Int64 OrderId { get; set; }

        /// <summary>
        /// 任务附加信息
        /// </summary>
        [DataMember(Name = "task_info")]
        public TaskInfo TaskInfo { get; set; }

    }
    /// <summary>
    /// Shared by task orders and task center entries; how TaskContent is read depends on TaskType.
    /// </summary>
    [DataContract]
    public class TaskInfo
    {
        /// <summary>
        /// 任务类型，1==H5，2==微小程序
        /// </summary>
        [DataMember(Name = "task_type")]
        public Int32 TaskType { get; set; }
        /// <summary>
        /// 任务类型1==html地址，2==小程序跳转协议
        /// </summary>
        [DataMember(Name = "task_content")]
        public string TaskContent { get; set; }
    }

    public class Qh360SdkTaskOrderStatusResponse : Qh360SdkResponse
    {
        public Qh360SdkTaskStatus data { get; set; }
    }
    [DataContract]
    public class Qh360SdkTaskStatus
    {
        /// <summary>
        /// 任务状态，对应状态说明： 1==已领取，2==已领取，领取人与渠道登陆账号相同，
        /// 3==已领取，领取人与渠道登陆账号不同 4==已领取，领取该礼物得到礼品码。0==未领取
        /// </summary>
        [DataMember(Name = "task_status")]
        public Int32 TaskStatus { get; set; }
    }

    public class Qh360SdkTaskCenterListResponse : Qh360SdkResponse
    {
        public List<Qh360SdkTaskCenter> data { get; set; }
    }
    [DataContract]
    public class Qh360SdkTaskCenter
    {
        /// <summary>
        /// 任务订单ID
        /// </summary>
        [DataMember(Name = "order_id")]
        public Int64 OrderId { get; set; }
        /// <summary>
        /// 任务金额
        /// </summary>
        [DataMember(Name = "task_amount")]
        public UInt32 TaskAmount { get; set; }
        /// <summary>
        /// 任务描述
        /// </summary>
        [DataMember(Name = "task_desc")]
        public string TaskDesc { get; set; }
        /// <summary>
        /// 任务ID
        /// </summary>
        [DataMember(Name = "task_id")]
        public string TaskId { get; set; }
        /// <summary>
        /// 任务附加信息
        /// </summary>
        [DataMember(Name = "task_info")]
        public TaskInfo TaskInfo { get; set; }
        /// <summary>
        /// 任务名称
        /// </summary>
        [DataMember(Name = "task_name")]
        public string TaskName { get; set; }
        /// <summary>
        /// 任务状态
        /// </summary>
        [DataMember(Name = "task_status")]
        public int TaskStatus { get; set; }
    }

}
