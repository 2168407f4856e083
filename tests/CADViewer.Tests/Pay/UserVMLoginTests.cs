/*
 * Replaces the account manager in the container with a recorder and checks which calls
 * UserVM.Current.Login makes on it for each platform. When someone is already signed in, Login
 * opens the user popup instead. The constructor registers the recorder and closes the popup.
 * Dispose restores the platform and re-registers the framework's account manager, so later tests
 * get the real one back.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using CADViewer.Common.Model;
using CADViewer.Pay.ViewModel;
using Torlavex.AppBase;
using Torlavex.AppBase.Account.Impls;
using Torlavex.Models.App;
using Xunit;

namespace CADViewer.Tests.Pay
{
    /// <summary>
    /// The sign-in provider UserVM.Login picks per platform. The account manager here records what
    /// it is asked and signs no one in (the real one's sign-in window needs WPF).
    /// </summary>
    public class UserVMLoginTests : IDisposable
    {
        /// <summary>
        /// One recorder per test instance; the container factory returns this same instance, so
        /// every call made through the container lands in its list.
        /// </summary>
        private readonly RecordingAccountManager _account = new RecordingAccountManager();
        /// <summary>
        /// Captured at construction, before any test changes the platform, for Dispose to restore.
        /// </summary>
        private readonly PublishPlatform _platform = AppStartConfig.Current.Platform;

        public UserVMLoginTests()
        {
            AppManager.Current.Ioc.Register<IAccountManager>(() => _account);
            // Starts closed so the popup assertions reflect only this test's Login call.
            UserVM.Current.PopOpen = false;
        }

        public void Dispose()
        {
            AppStartConfig.Current.Platform = _platform;
            AppIocEx.RegisterAccountManager<Torlavex.AppBase.Account.AccountManager>(AppManager.Current.Ioc);
        }

        [Theory]
        [InlineData(PublishPlatform.Qh360, "LoginAsync")]
        [InlineData(PublishPlatform.MicrosoftStore, "SetCurrentAccount:Microsoft,LoginAsync")]
        [InlineData(PublishPlatform.QianCad, "SetCurrentAccount:WxOfficialAccount,LoginAsync")]
        public void LoginPicksTheProviderOfThePlatform(PublishPlatform platform, string calls)
        {
            AppStartConfig.Current.Platform = platform;

            UserVM.Current.Login();

            // Calls are joined in the order they were made: on Qh360 Login goes straight to
            // LoginAsync, while the other two platforms first select an account type by name.
            Assert.Equal(calls, string.Join(",", _account.Calls));
            Assert.False(UserVM.Current.PopOpen);
        }

        [Fact]
        public void LoginWhenSignedInOpensTheUserPopup()
        {
            AppStartConfig.Current.Platform = PublishPlatform.QianCad;
            // A non-empty login id makes IsLogin true, which sends Login to the popup and leaves
            // the recorder's list empty.
            _account.User.LoginId = "u1";

            UserVM.Current.Login();

            Assert.Empty(_account.Calls);
            Assert.True(UserVM.Current.PopOpen);
        }

        /// <summary>
        /// Records only SetCurrentAccount and LoginAsync; every other method throws
        /// NotSupportedException, so a test fails loudly if Login reaches one of them.
        /// </summary>
        private class RecordingAccountManager : IAccountManager
        {
            public List<string> Calls { get; } = new List<string>();

            public bool IsLogin => !string.IsNullOrEmpty(User.LoginId);

            public bool CanLogin => true;

            public User User { get; } = new User();

            public event EventHandler<UserChangingEventArgs> UserChanging;

            public Task<User> LoginAsync(object owner = null)
            {
                Calls.Add("LoginAsync");
                // Resolves to null, so the recorder never signs anyone in.
                return Task.FromResult<User>(null);
            }

            public Task LogoutAsync() => throw new NotSupportedException();

            public void ShowUserWindow(object owner = null) => throw new NotSupportedException();

            public Task TryUserAutoLoginAsync(PublishPlatform platform) => throw new NotSupportedException();

            public Task TryAutoLoginWithCacheOrTorlavexDeviceAsync() => throw new NotSupportedException();

            public Task UpdateUserSignInfoAsync() => throw new NotSupportedException();

            public void RegisterAccount(string accountTypeName, AccountBase account) => throw new NotSupportedException();

            public void SetCurrentAccount(string accountTypeName) => Calls.Add("SetCurrentAccount:" + accountTypeName);
        }
    }
}
