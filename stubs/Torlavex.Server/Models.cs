// Stand-in for the maker's sign-in, goods and order service: its request and result types.
using Torlavex.Models.App;
using Torlavex.Qh360Sdk.Models;

namespace Torlavex.Server.Models
{
    public enum PayState
    {
        WaitPay,
        Paid,
        Closed
    }

    public enum OrderDataSource
    {
        Qh360Sdk,
        QaoyanPayTest
    }

    public class Qh360OrderParams
    {
        public string AppVer { get; set; }
        public string Body { get; set; }
        public string OutTradeNo { get; set; }
        public string PurchasingType { get; set; }
        public string Subject { get; set; }
        public string UserId { get; set; }
        public string FunctionId { get; set; }
        public string Prices { get; set; }
        public string Type { get; set; }
        public string FirstDeductionTime { get; set; }
        public decimal Price { get; set; }
        public int BuyCount { get; set; }
        public int TrialDays { get; set; }
        public int DeductionPeriod { get; set; }
        public int DeductionAmount { get; set; }
        public VipType VipType { get; set; }
        public Qh360DeductionType DeductionPeriodType { get; set; }
        public string Package { get; set; }
        public string Channel { get; set; }
        public string DeviceId { get; set; }
    }

    /// <summary>
    /// An order of the service's own QR pays (WeChat, Alipay).
    /// </summary>
    public class QrcodeOrderParams
    {
        public string OutTradeNo { get; set; }
        public string UserId { get; set; }
        public string GoodsId { get; set; }
        public PayType PayType { get; set; }
        public decimal Price { get; set; }
        public string Source { get; set; }
    }

    public class QueryOrderStateParams
    {
        public OrderDataSource DataSource { get; set; }
        public string OutTradeNo { get; set; }
        public string TradeNo { get; set; }
    }

    public class ServerResult
    {
        public bool IsOk { get; set; }
        public string SourceContent { get; set; }
    }

    public class QrcodeOrderResult : ServerResult
    {
        public string Qrcode { get; set; }
    }

    public class OrderStateData
    {
        public string OutTradeNo { get; set; }
        public string TradeNo { get; set; }
        public PayState PayState { get; set; }
    }

    public class QueryOrderStateResult
    {
        public bool Success { get; set; }
        /// <summary>
        /// Null when no order matches.
        /// </summary>
        public OrderStateData Data { get; set; }
        public PayState PayState { get; set; }
    }
}
