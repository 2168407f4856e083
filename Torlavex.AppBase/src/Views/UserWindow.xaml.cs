/*
 * Shows the account manager's current user name, login id and membership level, and on the logout
 * button signs out and closes the window.
 */
using System.Windows;

namespace Torlavex.AppBase.Views
{
    /// <summary>
    /// The signed-in user, with sign-out.
    /// </summary>
    public partial class UserWindow : Window
    {
        private readonly IAccountManager _accountManager;

        public UserWindow(IAccountManager accountManager)
        {
            InitializeComponent();
            _accountManager = accountManager;
            userName.Text = accountManager.User.UserName;
            loginId.Text = accountManager.User.LoginId;
            // Permanent membership is tested before IsVip, so a user with both flags set is shown
            // as a permanent member.
            vip.Text = accountManager.User.IsPermanentVip ? "永久会员" : accountManager.User.IsVip ? "会员" : "非会员";
        }

        private async void Logout_Click(object sender, RoutedEventArgs e)
        {
            await _accountManager.LogoutAsync();
            Close();
        }
    }
}
