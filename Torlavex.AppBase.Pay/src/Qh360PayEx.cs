/*
 * Builds a Qh360Pay, initialises it with config, then registers it as the manager's QR-code
 * payment for Qh360Pay.
 */
namespace Torlavex.AppBase.Pay
{
    public static class Qh360PayEx
    {
        public static void RegisterQh360QrcodePay(this IPaymentManager mgr, Qh360PayConfig config)
        {
            var pay = new Qh360Pay();
            pay.Init(config);
            mgr.RegisterQrcodePay(Models.App.PayType.Qh360Pay, pay);
        }
    }
}
