namespace Torlavex.Qh360Sdk
{
    /// <summary>
    /// 360订单状态（返回值）：
    /// 10（未支付）；
    /// 20（已支付（支付回调前返回））；
    /// 30（已支付（支付回调后返回））；
    /// 40（已退款）；
    /// 50（支付成功（前端查询返回））；
    /// 60（已取消或者超时）；
    /// 70（订单已关闭）
    /// </summary>
    public enum Sdk360PayStatus
    {
        WaitPay = 10,
        PaidBeforeNotify = 20,
        PaidAfterNotify = 30,
        Refund = 40,
        Success = 50,
        CancelOrExpired = 60,
        Closed = 70,

    }
    /// <summary>
    /// 厂商回调时的支付渠道 1：微信，2：支付宝
    /// </summary>
    public enum Sdk360PayChannel
    {
        Wx = 1,
        Ali = 2,
    }
}
