// Stand-in for the Microsoft Store (Windows.Services.Store), which has no net48 projection here:
// the app's products come from StoreProducts.json beside this assembly, and the Store answers that
// nothing was bought (only test code may change PurchaseStatus).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Messaging;
using System.Reflection;
using System.Runtime.Remoting.Proxies;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Windows.Services.Store
{
    /// <summary>
    /// Answers Store queries from the products file, which is re-read on each call and filtered by
    /// ProductKind, and ExtendedJsonData holds only the list price. A purchase request ignores its
    /// store id, shows no Store dialog and returns the static PurchaseStatus. GetDefault wraps the
    /// context in a remoting proxy whose IInitializeWithWindow calls land on Initialize, which only
    /// stores the handle.
    /// </summary>
    public class StoreContext : MarshalByRefObject
    {
        /// <summary>
        /// For tests only: the answer to a purchase request.
        /// </summary>
        public static StorePurchaseStatus PurchaseStatus { get; set; } = StorePurchaseStatus.NotPurchased;

        public static string ProductsFile { get; set; } = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "StoreProducts.json");

        /// <summary>
        /// The owner window handle given through IInitializeWithWindow.
        /// </summary>
        public IntPtr OwnerWindow { get; private set; }

        /// <summary>
        /// The context is handed out behind a proxy that also answers the COM IInitializeWithWindow
        /// cast the real WinRT object supports.
        /// </summary>
        public static StoreContext GetDefault()
        {
            return (StoreContext)new InitializeWithWindowProxy(new StoreContext()).GetTransparentProxy();
        }

        public Task<StoreProductQueryResult> GetAssociatedStoreProductsAsync(IEnumerable<string> productKinds)
        {
            var products = new Dictionary<string, StoreProduct>();
            foreach (var p in JArray.Parse(File.ReadAllText(ProductsFile)).Cast<JObject>().Where(p => productKinds.Contains((string)p["ProductKind"])))
            {
                var extended = new JObject { ["DisplaySkuAvailabilities"] = new JArray(new JObject { ["Availabilities"] = new JArray(new JObject { ["OrderManagementData"] = new JObject { ["Price"] = new JObject { ["ListPrice"] = p["ListPrice"] } } }) }) };
                products[(string)p["StoreId"]] = new StoreProduct
                {
                    StoreId = (string)p["StoreId"],
                    Title = (string)p["Title"],
                    Description = (string)p["Description"],
                    InAppOfferToken = (string)p["InAppOfferToken"],
                    ExtendedJsonData = extended.ToString(Formatting.None),
                    Skus = new[] { new StoreSku { CustomDeveloperData = (string)p["CustomDeveloperData"] } },
                    Price = new StorePrice { CurrencyCode = (string)p["CurrencyCode"], FormattedPrice = (string)p["FormattedPrice"] }
                };
            }
            return Task.FromResult(new StoreProductQueryResult { Products = products });
        }

        public Task<StorePurchaseResult> RequestPurchaseAsync(string storeId)
        {
            return Task.FromResult(new StorePurchaseResult { Status = PurchaseStatus });
        }

        internal void Initialize(IntPtr hwnd)
        {
            OwnerWindow = hwnd;
        }

        private class InitializeWithWindowProxy : RealProxy, IRemotingTypeInfo
        {
            private readonly StoreContext _target;

            public InitializeWithWindowProxy(StoreContext target) : base(typeof(StoreContext))
            {
                _target = target;
            }

            public string TypeName { get => typeof(StoreContext).FullName; set { } }

            public bool CanCastTo(Type fromType, object o)
            {
                return fromType.IsAssignableFrom(typeof(StoreContext)) || fromType.Name == "IInitializeWithWindow";
            }

            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                try
                {
                    var result = call.MethodBase.DeclaringType.Name == "IInitializeWithWindow"
                        ? typeof(StoreContext).GetMethod(nameof(Initialize), BindingFlags.Instance | BindingFlags.NonPublic).Invoke(_target, call.Args)
                        : call.MethodBase.Invoke(_target, call.Args);
                    return new ReturnMessage(result, null, 0, call.LogicalCallContext, call);
                }
                catch (TargetInvocationException e)
                {
                    return new ReturnMessage(e.InnerException, call);
                }
            }
        }
    }

    public class StoreProductQueryResult
    {
        public IReadOnlyDictionary<string, StoreProduct> Products { get; set; }
    }

    public class StoreProduct
    {
        public string StoreId { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public string InAppOfferToken { get; set; }
        public string ExtendedJsonData { get; set; }
        public IReadOnlyList<StoreSku> Skus { get; set; }
        public StorePrice Price { get; set; }
    }

    public class StoreSku
    {
        public string CustomDeveloperData { get; set; }
    }

    public class StorePrice
    {
        public string CurrencyCode { get; set; }
        public string FormattedPrice { get; set; }
    }

    public enum StorePurchaseStatus
    {
        Succeeded,
        AlreadyPurchased,
        NotPurchased,
        NetworkError,
        ServerError
    }

    public class StorePurchaseResult
    {
        public StorePurchaseStatus Status { get; set; }
        public Exception ExtendedError { get; set; }
    }
}
