using System;
using Torlavex.Models.App;

namespace Torlavex.AppBase.Common
{
    public class PaymentException : Exception
    {
        public PaymentException(string message) : base(message)
        {
        }
    }

    public static class PublishPlatformEx
    {
        /// <summary>
        /// The suffix of an order's subject, naming the platform the order came from.
        /// </summary>
        public static string GetPaymentSuffix(this PublishPlatform platform)
        {
            return platform.ToString();
        }
    }
}

namespace Torlavex.AppBase.Qh360Pay
{
    public static class Qh360PlatformEx
    {
        /// <summary>
        /// True for builds jointly run with 360 (their VIP goods include the subscription).
        /// </summary>
        public static bool IsQh360Intermodal(this PublishPlatform platform)
        {
            return platform == PublishPlatform.BeltevikQh360Pay;
        }
    }
}
