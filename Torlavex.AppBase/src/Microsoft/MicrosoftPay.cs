/*
 * Connects the app's payment layer to the Microsoft Store through the WinRT StoreContext API.
 * GetGoodsByIdsAsync asks the Store for every add-on product tied to this app and turns each into
 * a GoodsInfo, reading price, currency and membership type from the product's own data. OpenAsync
 * starts a Store purchase for one of those goods by its Store id. Before the purchase dialog
 * opens, SetParent binds a fresh StoreContext to a window handle. Each call gets the context from
 * StoreContext.GetDefault rather than keeping one in a field.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;
using Windows.Services.Store;

namespace Torlavex.AppBase.Microsoft
{
    class MicrosoftPay : PayBase, IWindowPay
    {
        public override string GroupName => "L_Pay_Microsoft";

        public override string PayIcon => "";

        public override string PayName => "L_Pay_Microsoft";

        public override Color? BrandColor => null;

        public override void Loaded()
        {
        }

        public override void Unloaded()
        {
        }

        /// <summary>
        /// Asks the Store for every durable, consumable and subscription add-on first, then filters
        /// by ids. A null or empty ids keeps every product.
        /// </summary>
        public override async Task<Torlavex.Models.App.GoodsInfo[]> GetGoodsByIdsAsync(params string[] ids)
        {
            try
            {
                Torlavex.Common.TorlavexDev.Logger.Debug($"微软商品获取 参数是 {string.Join(",", ids ?? new string[] { })}", nameof(GetGoodsByIdsAsync));
                var list = new List<Torlavex.Models.App.GoodsInfo>();

                var result = await GetDefaultStoreContext().GetAssociatedStoreProductsAsync(new[] { "Durable", "Consumable", "Subscription" });

                if (result.Products.Count == 0)
                {
                    Torlavex.Common.TorlavexDev.Logger.Debug($"微软商品获取到了0", nameof(GetGoodsByIdsAsync));
                    return list.ToArray();
                }
                else
                {
                    // Products are sorted descending by the CustomDeveloperData string of their
                    // first SKU. The ordering is by string, so "9" sorts ahead of "10".
                    foreach (var item in result.Products.OrderByDescending(x => x.Value.Skus[0].CustomDeveloperData))
                    {
                        var product = item.Value;
                        Torlavex.Common.TorlavexDev.Logger.Debug($"微软商品{product.StoreId}", nameof(GetGoodsByIdsAsync));
                        if (ids != null && ids.Length > 0 && !ids.Contains(product.StoreId))
                        {
                            continue;
                        }
                        // Products whose Description is exactly "HIDDEN" are skipped, even if
                        // their id was asked for.
                        if(product.Description == "HIDDEN")
                        {
                            continue;
                        }

                        // The list price is read from the Store's raw JSON, following the first
                        // display SKU and then its first availability. If any key on that path is
                        // missing, an exception is thrown and the whole call fails.
                        var price = Windows.Data.Json.JsonObject.Parse(product.ExtendedJsonData)["DisplaySkuAvailabilities"].GetArray()[0].GetObject()["Availabilities"].GetArray()[0].GetObject()["OrderManagementData"].GetObject()["Price"].GetObject()["ListPrice"].GetNumber();

                        var vipType = default(Torlavex.Models.App.VipType);


                        bool isSuccess = false;
                        // The offer token is first tried as the enum's integer value, then as an
                        // enum member name. For example, "2" casts straight to the VipType with
                        // value 2.
                        if (int.TryParse(product.InAppOfferToken, out int vipTypeInt))
                        {
                            vipType = (Torlavex.Models.App.VipType)vipTypeInt;
                            isSuccess = true;
                        }
                        else
                        {
                            try
                            {
                                vipType = (Torlavex.Models.App.VipType)Enum.Parse(typeof(Torlavex.Models.App.VipType), product.InAppOfferToken);
                                isSuccess = true;
                            }
                            catch
                            {
                                isSuccess = false;
                            }
                        }

                        // When neither parse works, keyword checks run in order and a later match
                        // overwrites an earlier one. A token containing both the Year1 and the
                        // Forever markers therefore ends as Forever, and a token with no marker
                        // keeps the enum default.
                        if (!isSuccess)
                        {
                            if (product.InAppOfferToken != null)
                            {
                                if (product.InAppOfferToken.Contains("年"))
                                {
                                    vipType = Torlavex.Models.App.VipType.Year1;
                                }
                                if (product.InAppOfferToken.Contains("月"))
                                {
                                    vipType = Torlavex.Models.App.VipType.Month1;
                                }
                                if (product.InAppOfferToken.Contains("季"))
                                {
                                    vipType = Torlavex.Models.App.VipType.Month3;
                                }
                                if (product.InAppOfferToken.Contains("永久"))
                                {
                                    vipType = Torlavex.Models.App.VipType.Forever;
                                }
                            }
                            else
                            {
                                // A product with no offer token is treated as Forever.
                                vipType = Torlavex.Models.App.VipType.Forever;
                            }
                        }

                        var goods = new Torlavex.Models.App.GoodsInfo
                        {
                            Id = product.StoreId,
                            GoodsType = Torlavex.Models.App.GoodsType.CommonProduct,
                            BuyCount = 0,
                            Name = product.Title,
                            OrgName = product.Title,
                            Price = (decimal)price,
                            OrgPrice = (decimal)price,
                            Recommended = false,
                            Unit = product.Price.CurrencyCode,
                            VipType = vipType,
                            FormattedPrice = product.Price.FormattedPrice
                        };

                        list.Add(goods);
                    }
                }
                return list.ToArray();

            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Returns true only when the purchase status is Succeeded and no extended error is set.
        /// Any other status, including already purchased or cancelled, returns false.
        /// </summary>
        public async Task<bool> OpenAsync(OrderInfo orderInfo, Torlavex.Models.App.GoodsInfo goods, Window parentWindow = null)
        {
            try
            {
                // A blank RefOrderId is filled in on the caller's orderInfo object with a new GUID
                // string.
                if (string.IsNullOrWhiteSpace(orderInfo.RefOrderId))
                {
                    orderInfo.RefOrderId = Guid.NewGuid().ToString();
                }
                var context = GetDefaultStoreContext();
                // The context must be bound to a window before RequestPurchaseAsync, so the Store
                // dialog has an owner in this desktop process.
                SetParent(context, parentWindow);
                var result = await context.RequestPurchaseAsync(goods.Id);

                if (result.Status != StorePurchaseStatus.Succeeded || result.ExtendedError != null)
                {
                    Torlavex.Common.TorlavexDev.Logger.Error($"Ms收银台错误：{result.ExtendedError}", nameof(OpenAsync));
                    return false;
                }
                return true;

            }
            catch (Exception)
            {
                throw;
            }
        }

        StoreContext GetDefaultStoreContext()
        {
            return StoreContext.GetDefault();
        }

        /// <summary>
        /// With no window given, the process's main window handle is used, and that handle is zero
        /// if the process has no main window. EnsureHandle creates the HWND for a window that has
        /// not been shown yet. The handle is then passed to the context through
        /// IInitializeWithWindow.
        /// </summary>
        void SetParent(StoreContext storeContext, Window parentWindow = null)
        {
            IntPtr hWnd = IntPtr.Zero;
            if (parentWindow == null)
            {
                hWnd = Process.GetCurrentProcess().MainWindowHandle;
            }
            else
            {
                hWnd = new WindowInteropHelper(parentWindow).EnsureHandle();
            }
            ((IInitializeWithWindow)(object)storeContext).Initialize(hWnd);
        }
    }
}
