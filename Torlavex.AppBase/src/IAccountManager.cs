using System;
using System.Threading.Tasks;
using Torlavex.AppBase.Account.Impls;
using Torlavex.Models.App;
using Torlavex.Server;

namespace Torlavex.AppBase
{
    /// <summary>
    /// Sign-in of the app's user. User is never null: before sign-in and after sign-out it is an
    /// anonymous user. An owner is the Window that owns a dialog, or null.
    /// </summary>
    public interface IAccountManager
    {
        bool IsLogin { get; }

        bool CanLogin { get; }

        User User { get; }

        /// <summary>
        /// Raised, possibly off the UI thread, when the user is replaced.
        /// </summary>
        event EventHandler<UserChangingEventArgs> UserChanging;

        Task<User> LoginAsync(object owner = null);

        Task LogoutAsync();

        void ShowUserWindow(object owner = null);

        Task TryUserAutoLoginAsync(PublishPlatform platform);

        Task TryAutoLoginWithCacheOrTorlavexDeviceAsync();

        Task UpdateUserSignInfoAsync();

        void RegisterAccount(string accountTypeName, AccountBase account);

        void SetCurrentAccount(string accountTypeName);
    }

    public class UserChangingEventArgs : EventArgs
    {
        public User NewUser { get; set; }
    }

    public static class AccountEx
    {
        public static void UseWxOfficialAccount(this IAccountManager accountManager)
        {
            accountManager.SetCurrentAccount(AccountType.WxOfficialAccount.ToString());
        }
    }

    public static class FunctionCountEx
    {
        /// <summary>
        /// Uses up paid function credits of the user on the service; false when too few are left.
        /// </summary>
        public static Task<bool> ReduceFunctionCountAsync(this IAccountManager accountManager, string functionId, int count)
        {
            return ServerApiHelper.ReduceFunctionCountAsync(accountManager.User.JsonToken, functionId, count, AppManager.Current.ServerAppConfig);
        }
    }
}
