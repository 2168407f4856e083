using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows;
using Torlavex.AppBase.Account.Impls;
using Torlavex.Models.App;
using Torlavex.Server;

namespace Torlavex.AppBase.Account
{
    /// <summary>
    /// Holds the sign-in providers by account type name (360 and WeChat official account are built
    /// in, 360 is the default) and the current user, and raises UserChanging on each new user.
    /// Providers are only touched on sign-in paths.
    /// </summary>
    public class AccountManager : IAccountManager
    {
        private const string TokenKey = "UserToken";
        private const string DeviceIdKey = "DeviceId";

        private readonly Dictionary<string, Lazy<AccountBase>> _accounts = new Dictionary<string, Lazy<AccountBase>>
        {
            [AccountType.Qh360.ToString()] = new Lazy<AccountBase>(() => new ServerAccount(AccountType.Qh360)),
            [AccountType.WxOfficialAccount.ToString()] = new Lazy<AccountBase>(() => new ServerAccount(AccountType.WxOfficialAccount)),
        };

        private string _currentAccount = AccountType.Qh360.ToString();
        private AccountBase _userAccount;
        private User _user = new User();

        public event EventHandler<UserChangingEventArgs> UserChanging;

        /// <summary>
        /// This PC's id for device sign-in, made once and kept in the local store.
        /// </summary>
        internal static string DeviceId => AppManager.Current.DataManager.LocalStore.GetOrCreate(DeviceIdKey, () => Guid.NewGuid().ToString("N"));

        /// <summary>
        /// The service's users (360, WeChat, device) carry a LoginId; a Microsoft sign-in gives a
        /// user with only a token.
        /// </summary>
        public bool IsLogin => !string.IsNullOrEmpty(_user.LoginId) || !string.IsNullOrEmpty(_user.JsonToken);

        public bool CanLogin => _accounts.ContainsKey(_currentAccount);

        public User User => _user;

        public void RegisterAccount(string accountTypeName, AccountBase account)
        {
            _accounts[accountTypeName] = new Lazy<AccountBase>(() => account);
        }

        public void SetCurrentAccount(string accountTypeName)
        {
            _currentAccount = accountTypeName;
        }

        public async Task<User> LoginAsync(object owner = null)
        {
            var account = _accounts[_currentAccount].Value;
            var user = await account.LoginAsync(owner as Window);
            if (user != null)
            {
                _userAccount = account;
                if (account.KeepLogin) AppManager.Current.DataManager.LocalStore.Delete(TokenKey);
                else AppManager.Current.DataManager.LocalStore.Set(TokenKey, user.JsonToken);
                SetUser(user);
            }
            return user;
        }

        public async Task LogoutAsync()
        {
            if (_userAccount != null) await _userAccount.LogoutAsync();
            _userAccount = null;
            AppManager.Current.DataManager.LocalStore.Delete(TokenKey);
            SetUser(new User());
        }

        public void ShowUserWindow(object owner = null)
        {
            new Views.UserWindow(this) { Owner = owner as Window }.Show();
        }

        /// <summary>
        /// On the Microsoft Store platform the registered Microsoft account signs in again; elsewhere
        /// the kept token, else the device, signs in.
        /// </summary>
        public async Task TryUserAutoLoginAsync(PublishPlatform platform)
        {
            if (platform == PublishPlatform.MicrosoftStore && _accounts.ContainsKey(AccountType.Microsoft.ToString()))
            {
                _currentAccount = AccountType.Microsoft.ToString();
                await LoginAsync();
            }
            else
            {
                await TryAutoLoginWithCacheOrTorlavexDeviceAsync();
            }
        }

        public async Task TryAutoLoginWithCacheOrTorlavexDeviceAsync()
        {
            var token = AppManager.Current.DataManager.LocalStore.Get<string>(TokenKey);
            var user = token == null ? null : await ServerApiHelper.GetUserAsync(token, AppManager.Current.ServerAppConfig);
            if (user == null)
            {
                user = await ServerApiHelper.DeviceLoginAsync(DeviceId, AppManager.Current.ServerAppConfig);
            }
            _userAccount = null;
            SetUser(user);
        }

        public async Task UpdateUserSignInfoAsync()
        {
            _user.SignInfo = await ServerApiHelper.GetSignInfoAsync(_user.JsonToken, AppManager.Current.ServerAppConfig);
        }

        /// <summary>
        /// Fetches the signed-in user again (after a payment).
        /// </summary>
        internal async Task RefreshUserAsync()
        {
            var user = _userAccount != null
                ? await UpdateFromAccountAsync(_userAccount, _user)
                : await ServerApiHelper.GetUserAsync(_user.JsonToken, AppManager.Current.ServerAppConfig);
            if (user != null) SetUser(user);
        }

        private static Task<User> UpdateFromAccountAsync(AccountBase account, User user)
        {
            return account.UpdateUserAsync(user);
        }

        private void SetUser(User user)
        {
            _user = user;
            UserChanging?.Invoke(this, new UserChangingEventArgs { NewUser = user });
        }
    }
}
