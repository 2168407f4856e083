/*
 * A developer window showing the app's platform, version, user and pay types above the developer
 * log, with a check box that switches the test environment.
 */
using System;
using System.Linq;
using System.Windows;
using Torlavex.Common.TorlavexDev;

namespace Torlavex.AppBase.Views
{
    /// <summary>
    /// The app's identity, the user, the pays and the developer log; switches the test goods.
    /// </summary>
    public partial class DevWindow : Window
    {
        public DevWindow()
        {
            InitializeComponent();
            var app = AppManager.Current;
            testEnvironment.IsChecked = app.IsTestEnvironment;
            // Logger.Lines is read once, so later log lines are not shown; the empty line
            // separates the summary from the log.
            info.Text = string.Join(Environment.NewLine, new[]
            {
                $"Platform: {app.AppInfo.Platform}  Version: {app.AppInfo.Version}  FirstRun: {app.IsFirstRun}",
                $"User: {app.Account.User.UserName} ({app.Account.User.LoginId}, {app.Account.User.AccountType})  VIP: {app.Account.User.IsVip}",
                $"Pays: {string.Join(", ", app.Payment.GetAllPayTypes().Select(x => x.PayType))}",
                ""
            }.Concat(Logger.Lines));
        }

        private void TestEnvironment_Click(object sender, RoutedEventArgs e)
        {
            // IsChecked is a nullable bool; an indeterminate box counts as false.
            AppManager.Current.IsTestEnvironment = testEnvironment.IsChecked == true;
        }
    }
}
