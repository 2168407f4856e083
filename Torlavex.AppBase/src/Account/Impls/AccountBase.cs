using System.Threading.Tasks;
using System.Windows;
using Torlavex.Models.App;
using Torlavex.Server;

namespace Torlavex.AppBase.Account.Impls
{
    /// <summary>
    /// A sign-in provider.
    /// </summary>
    public abstract class AccountBase
    {
        /// <summary>
        /// True when the provider keeps the sign-in itself, so the app signs in through it again at
        /// start instead of keeping a token.
        /// </summary>
        public virtual bool KeepLogin { get; } = false;

        public User User { get; set; }

        public abstract Task<User> LoginAsync(Window parentWindow = null);

        public abstract Task<User> UpdateUserAsync(User user);

        public abstract Task LogoutAsync();
    }

    /// <summary>
    /// Sign-in through the app's account service with a 360 or WeChat official account.
    /// </summary>
    class ServerAccount : AccountBase
    {
        private readonly AccountType _accountType;

        public ServerAccount(AccountType accountType)
        {
            _accountType = accountType;
        }

        public override async Task<User> LoginAsync(Window parentWindow = null)
        {
            User = await ServerApiHelper.LoginAsync(_accountType, AccountManager.DeviceId, AppManager.Current.ServerAppConfig);
            return User;
        }

        public override async Task<User> UpdateUserAsync(User user)
        {
            User = await ServerApiHelper.GetUserAsync(user.JsonToken, AppManager.Current.ServerAppConfig) ?? user;
            return User;
        }

        public override Task LogoutAsync()
        {
            User = null;
            return Task.CompletedTask;
        }
    }
}
