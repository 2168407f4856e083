// Stand-in for the WinRT Windows user API (Windows.System), which has no net48 projection here:
// the only user is the one running this process.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Windows.System
{
    /// <summary>
    /// Reports one locally authenticated local user, the account running this process; display name
    /// is the only property answered, and others give null.
    /// </summary>
    public enum UserAuthenticationStatus
    {
        Unauthenticated,
        LocallyAuthenticated,
        RemotelyAuthenticated
    }

    public enum UserType
    {
        LocalUser,
        RemoteUser,
        LocalGuest,
        RemoteGuest
    }

    public static class KnownUserProperties
    {
        public static string DisplayName => "DisplayName";
    }

    public class User
    {
        public UserAuthenticationStatus AuthenticationStatus { get; private set; }

        public UserType Type { get; private set; }

        public string NonRoamableId { get; private set; }

        public static Task<IReadOnlyList<User>> FindAllAsync()
        {
            IReadOnlyList<User> users = new[]
            {
                new User
                {
                    AuthenticationStatus = UserAuthenticationStatus.LocallyAuthenticated,
                    Type = UserType.LocalUser,
                    NonRoamableId = $"{Environment.UserDomainName}\\{Environment.UserName}"
                }
            };
            return Task.FromResult(users);
        }

        public Task<object> GetPropertyAsync(string value)
        {
            return Task.FromResult<object>(value == KnownUserProperties.DisplayName ? Environment.UserName : null);
        }
    }
}
