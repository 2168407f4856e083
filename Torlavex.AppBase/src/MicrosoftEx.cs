/*
 * Extension methods that register the Microsoft account and Store payment with the app's managers
 * under the Microsoft keys.
 */
using Torlavex.AppBase.Account.Impls;
using Torlavex.Models.App;

namespace Torlavex.AppBase
{
    public static class MicrosoftEx
    {
        public static void RegisterMicrosoftAccount(this IAccountManager accountManager)
        {
            accountManager.RegisterAccount(AccountType.Microsoft.ToString(), new MicrosoftAccount());
        }

        /// <summary>
        /// The account must already be registered under the same key for this to find it.
        /// </summary>
        public static void UseMicrosoftAccount(this IAccountManager accountManager)
        {
            accountManager.SetCurrentAccount(AccountType.Microsoft.ToString());
        }

        public static void RegisterMicrosoftPay(this IPaymentManager paymentManager)
        {
            paymentManager.RegisterWindowPay(PayType.MicrosoftStore, new Torlavex.AppBase.Microsoft.MicrosoftPay());
            // Marks the Microsoft Store payment type as the source that goods are loaded from.
            paymentManager.SetGoodsSourceFromPayType(PayType.MicrosoftStore);
        }
    }
}
