/*
 * Treats the locally signed-in Windows user as the account. The first local user with status
 * LocallyAuthenticated supplies the display name as UserName and NonRoamableId as JsonToken.
 * Updating just repeats that lookup, and logging out does nothing.
 */
using System;
using System.Windows;
using Torlavex.AppBase.Account.Impls;
using Torlavex.Models.App;
using System.Threading.Tasks;
using Windows.System;
using System.Linq;
using Windows.Services.Store;
using System.Windows.Interop;
using User = Torlavex.Models.App.User;

namespace Torlavex.AppBase
{
    class MicrosoftAccount : AccountBase
    {
        /// <summary>
        /// Keeps the Windows user found by the most recent successful login.
        /// </summary>
        Windows.System.User _msUser = null;
        public override bool KeepLogin { get; } = true;


        public override async Task<User> LoginAsync(Window parentWindow = null)
        {
            var users = await Windows.System.User.FindAllAsync();
            var user = users.FirstOrDefault(x => x.AuthenticationStatus == UserAuthenticationStatus.LocallyAuthenticated && x.Type == UserType.LocalUser);

            if (user != null)
            {
                _msUser = user;
                // An existing User object is reused and only its name and token are overwritten.
                if (this.User == null)
                {
                    this.User = new User();
                }
                this.User.UserName = (await user.GetPropertyAsync(KnownUserProperties.DisplayName))?.ToString();
                this.User.JsonToken = user.NonRoamableId;
            }
            // If no matching Windows user is found, this returns whatever User was already held,
            // which may be null.
            return User;
        }

        public override async Task<User> UpdateUserAsync(User user)
        {
            // The passed-in user is ignored.
            return await this.LoginAsync();
        }

        public override Task LogoutAsync()
        {
            return Task.CompletedTask;
        }
    }
}
