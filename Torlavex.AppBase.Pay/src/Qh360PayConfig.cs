/*
 * Carries the AppId and Qid that Qh360Pay.Init receives.
 */
namespace Torlavex.AppBase.Pay
{
    public class Qh360PayConfig
    {
        public string AppId { get; set; }

        public ulong Qid { get; set; }
    }
}
