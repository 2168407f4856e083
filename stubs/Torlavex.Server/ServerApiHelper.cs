// Stand-in for the maker's sign-in, goods and order service (not available). Goods come from
// ServerGoods.json beside this assembly; users and orders are kept in a JSON file in the
// configured folder. Logins give non-VIP users and every order stays unpaid: only test code may
// call SetOrderPaid.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Torlavex.Models.App;
using Torlavex.Server.Models;

namespace Torlavex.Server
{
    public class ServerAppConfig
    {
        /// <summary>
        /// Goods data file of the stand-in.
        /// </summary>
        public string GoodsFile { get; set; } = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ServerGoods.json");

        /// <summary>
        /// Folder where the stand-in keeps its users and orders.
        /// </summary>
        public string DataDirectory { get; set; } = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "OrderService");
    }

    public static class ServerApiHelper
    {
        private static readonly object s_lock = new object();

        private class OrderRecord
        {
            public OrderDataSource DataSource { get; set; }
            public string OutTradeNo { get; set; }
            public string TradeNo { get; set; }
            public string UserId { get; set; }
            public PayState PayState { get; set; }
            public JObject Params { get; set; }
        }

        private class ServerData
        {
            public Dictionary<string, User> Users { get; set; } = new Dictionary<string, User>();
            public List<OrderRecord> Orders { get; set; } = new List<OrderRecord>();
            public Dictionary<string, int> FunctionUses { get; set; } = new Dictionary<string, int>();
        }

        /// <summary>
        /// Runs the action on the stored users and orders, and stores them again when write is set.
        /// </summary>
        private static T Use<T>(ServerAppConfig config, Func<ServerData, T> action, bool write = true)
        {
            lock (s_lock)
            {
                var file = Path.Combine(config.DataDirectory, "server-data.json");
                var data = File.Exists(file) ? JsonConvert.DeserializeObject<ServerData>(File.ReadAllText(file)) : new ServerData();
                var result = action(data);
                if (write)
                {
                    Directory.CreateDirectory(config.DataDirectory);
                    File.WriteAllText(file, JsonConvert.SerializeObject(data, Formatting.Indented));
                }
                return result;
            }
        }

        /// <summary>
        /// Goods by id in the order asked; no ids gives all goods. Unknown ids are left out.
        /// </summary>
        public static Task<GoodsInfo[]> GetGoodsByIdsAsync(string[] ids, ServerAppConfig config)
        {
            var all = JsonConvert.DeserializeObject<GoodsInfo[]>(File.ReadAllText(config.GoodsFile));
            if (ids == null || ids.Length == 0) return Task.FromResult(all);
            return Task.FromResult(ids.Select(id => all.FirstOrDefault(g => g.Id == id)).Where(g => g != null).ToArray());
        }

        /// <summary>
        /// Interactive sign-in: the person at this PC signs in with the given account type.
        /// </summary>
        public static Task<User> LoginAsync(AccountType accountType, string deviceId, ServerAppConfig config)
        {
            var loginId = $"{accountType}-{Environment.UserName}";
            return Task.FromResult(Use(config, d => GetOrAddUser(d, loginId, Environment.UserName, deviceId, accountType)));
        }

        /// <summary>
        /// Sign-in with the device alone.
        /// </summary>
        public static Task<User> DeviceLoginAsync(string deviceId, ServerAppConfig config)
        {
            return Task.FromResult(Use(config, d => GetOrAddUser(d, $"Device-{deviceId}", deviceId, deviceId, AccountType.Device)));
        }

        /// <summary>
        /// The user of a token from an earlier sign-in, or null when the token is unknown.
        /// </summary>
        public static Task<User> GetUserAsync(string token, ServerAppConfig config)
        {
            return Task.FromResult(Use(config, d => token != null && d.Users.TryGetValue(token, out var user) ? user : null, false));
        }

        /// <summary>
        /// Stands in for the service's VIP transfer: moves the device user's VIP to the account
        /// user and clears it on the device user. False when either user is unknown, they are the
        /// same user, or the device user is not VIP.
        /// </summary>
        public static Task<bool> TransferVipAsync(string deviceToken, string token, ServerAppConfig config)
        {
            return Task.FromResult(Use(config, d =>
            {
                if (deviceToken == null || token == null || deviceToken == token
                    || !d.Users.TryGetValue(deviceToken, out var device) || !d.Users.TryGetValue(token, out var account) || !device.IsVip)
                {
                    return false;
                }
                // An account that is already a full VIP does not become a trial VIP.
                account.IsTrialVip = device.IsTrialVip && (!account.IsVip || account.IsTrialVip);
                account.IsVip = true;
                account.IsPermanentVip |= device.IsPermanentVip;
                account.IsSubscribe |= device.IsSubscribe;
                device.IsVip = device.IsTrialVip = device.IsPermanentVip = device.IsSubscribe = false;
                return true;
            }));
        }

        public static Task<SignInfo> GetSignInfoAsync(string token, ServerAppConfig config)
        {
            return Task.FromResult(Use(config, d => new SignInfo { IsSign = token != null && d.Users.TryGetValue(token, out var user) && user.IsSubscribe }, false));
        }

        /// <summary>
        /// Uses up paid function credits of a user; false when the user has fewer than asked.
        /// </summary>
        public static Task<bool> ReduceFunctionCountAsync(string token, string functionId, int count, ServerAppConfig config)
        {
            return Task.FromResult(Use(config, d =>
            {
                var bought = d.Orders.Where(o => o.UserId == token && o.PayState == PayState.Paid && (string)o.Params["FunctionId"] == functionId)
                    .Sum(o => (int?)o.Params["BuyCount"] ?? 0);
                d.FunctionUses.TryGetValue($"{token}/{functionId}", out var used);
                if (bought - used < count) return false;
                d.FunctionUses[$"{token}/{functionId}"] = used + count;
                return true;
            }));
        }

        /// <summary>
        /// Records an order of the service's own QR pays; the QR carries the order number.
        /// </summary>
        public static Task<QrcodeOrderResult> CreateQrcodeOrderAsync(QrcodeOrderParams orderParams, ServerAppConfig config)
        {
            var goods = GetGoodsByIdsAsync(new[] { orderParams.GoodsId }, config).Result.FirstOrDefault();
            if (goods == null)
            {
                return Task.FromResult(new QrcodeOrderResult { IsOk = false, SourceContent = $"goods {orderParams.GoodsId} not found" });
            }
            var p = JObject.FromObject(orderParams);
            p["VipType"] = goods.VipType.ToString();
            p["GoodsType"] = goods.GoodsType.ToString();
            p["FunctionId"] = goods.FunctionId;
            p["BuyCount"] = goods.BuyCount;
            Use(config, d => AddOrder(d, OrderDataSource.QaoyanPayTest, orderParams.OutTradeNo, orderParams.UserId, p));
            return Task.FromResult(new QrcodeOrderResult { IsOk = true, Qrcode = $"pay:{orderParams.PayType}:{orderParams.OutTradeNo}" });
        }

        public static Task<ServerResult> UploadQh360OrderAsync(Qh360OrderParams orderParams, ServerAppConfig config)
        {
            if (string.IsNullOrEmpty(orderParams.OutTradeNo) || string.IsNullOrEmpty(orderParams.UserId))
            {
                return Task.FromResult(new ServerResult { IsOk = false, SourceContent = "OutTradeNo and UserId are required" });
            }
            var p = JObject.FromObject(orderParams);
            p["VipType"] = orderParams.VipType.ToString();
            p["GoodsType"] = orderParams.PurchasingType;
            Use(config, d => AddOrder(d, OrderDataSource.Qh360Sdk, orderParams.OutTradeNo, orderParams.UserId, p));
            return Task.FromResult(new ServerResult { IsOk = true, SourceContent = orderParams.OutTradeNo });
        }

        public static Task<QueryOrderStateResult> QueryOrderStateAsync(QueryOrderStateParams queryParams, ServerAppConfig config)
        {
            return Task.FromResult(Use(config, d =>
            {
                var order = d.Orders.FirstOrDefault(o => o.DataSource == queryParams.DataSource &&
                    ((queryParams.OutTradeNo != null && o.OutTradeNo == queryParams.OutTradeNo) || (queryParams.TradeNo != null && o.TradeNo == queryParams.TradeNo)));
                return new QueryOrderStateResult
                {
                    Success = true,
                    Data = order == null ? null : new OrderStateData { OutTradeNo = order.OutTradeNo, TradeNo = order.TradeNo, PayState = order.PayState },
                    PayState = order?.PayState ?? PayState.WaitPay
                };
            }, false));
        }

        /// <summary>
        /// For tests only: marks an order paid, and a VIP order makes its user VIP.
        /// </summary>
        public static void SetOrderPaid(string outTradeNo, ServerAppConfig config)
        {
            Use(config, d =>
            {
                var order = d.Orders.First(o => o.OutTradeNo == outTradeNo);
                order.PayState = PayState.Paid;
                if (d.Users.TryGetValue(order.UserId, out var user) && (string)order.Params["GoodsType"] is "VIP" or "vip")
                {
                    var vipType = (VipType)Enum.Parse(typeof(VipType), (string)order.Params["VipType"]);
                    user.IsVip = true;
                    user.IsPermanentVip |= vipType == VipType.Free;
                    user.IsSubscribe |= (string)order.Params["Type"] == "subscribe";
                }
                return order;
            });
        }

        private static User GetOrAddUser(ServerData data, string loginId, string userName, string deviceId, AccountType accountType)
        {
            if (!data.Users.TryGetValue(loginId, out var user))
            {
                user = new User { LoginId = loginId, JsonToken = loginId, UserName = userName, DeviceUserId = deviceId, AccountType = accountType, SignInfo = new SignInfo() };
                data.Users[loginId] = user;
            }
            return user;
        }

        private static OrderRecord AddOrder(ServerData data, OrderDataSource source, string outTradeNo, string userId, JObject p)
        {
            var order = new OrderRecord { DataSource = source, OutTradeNo = outTradeNo, TradeNo = $"T{outTradeNo}", UserId = userId, PayState = PayState.WaitPay, Params = p };
            data.Orders.Add(order);
            return order;
        }
    }
}
