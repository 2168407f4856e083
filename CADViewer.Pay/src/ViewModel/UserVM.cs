/*
 * Holds the account and VIP actions behind the user menu as one shared instance reached through
 * Current. Sign-in picks an account provider from the publish platform. A completed login, logout
 * or VIP transfer is announced to other processes through ProcessCommunicationManage. Purchase
 * windows are opened through the payment manager, with the view chosen by platform and a second
 * copy refused while one is open. IsTrailOneDay derives a one-day trial from a stored end time and
 * stores that time on its first read.
 */
using Torlavex.AppBase;
using Torlavex.Models.App;
using System;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Newtonsoft.Json;
using CADViewer.Common.Mvvm;
using CADViewer.Common.Helper;
using System.Diagnostics;
using CADViewer.Common.Model;
using Torlavex.AppBase.Account;
using Torlavex.Models;
using CADViewer.Common.Utils;
using System.Windows;
using CADViewer.Pay.Helper;
using CADViewer.Common.Analysis;
using CADViewer.Pay.View;
using CADViewer.Pay.Windows;
using CADViewer.Pay.Service;
using CADViewer.Common.ABTest;
using Torlavex.Server;

namespace CADViewer.Pay.ViewModel
{
    public class UserVM: ViewModelBase
    {
        private bool popOpen = false;

        /// <summary>
        /// Lazy builds the single instance on the first read of Current, and its default mode lets
        /// only one thread run the factory.
        /// </summary>
        public static UserVM Current => _current.Value;

        private static readonly Lazy<UserVM> _current = new Lazy<UserVM>(() => new UserVM());

        /// <summary>
        /// Each read of a command property builds a new RelayCommand, and none is cached.
        /// </summary>
        public RelayCommand LoginCommand => new RelayCommand(this.Login);

        public RelayCommand AccountLoginCommand => new RelayCommand(AccountLogin);        

        public RelayCommand TransferVipToAccountCommand => new RelayCommand(TransferVipToAccount);

        public RelayCommand LogoutCommand => new RelayCommand(this.Logout);

        public RelayCommand<string> ActivateVIPCommand => new RelayCommand<string>(source => ActivateVIP(source));

        public RelayCommand RenewVIPCommand => new RelayCommand(this.RenewVIP);

        public RelayCommand InvoiceCommand => new RelayCommand(this.OnInvoice);

        public RelayCommand ContactUSCommand => new RelayCommand(this.ContactUS);

        public RelayCommand OpenDevWindowCommand => new RelayCommand(OpenDevWindow);

        public Action<bool> ChangeEditMode { get; set; }

        /// <summary>
        /// 试用VIP，1天试用截至时间
        /// </summary>
        public bool IsTrailOneDay
        {
            // Returns true only while the free-one-day test is Open and the stored end time is
            // still ahead. With no stored value, the sentinel long.MinValue comes back, the end is
            // set to one day after AppUpdateDateTime, and it is written to the registry, so this
            // getter has a side effect on first read. Example: an update at 10:00 on one day gives
            // true until 10:00 the next.
            get
            {
                if (ABTestInfo.CurrentFreeOneDayTest == FreeOneDayTest.Open)
                {
                    var trailEndTime = AppManager.Current.DataManager.LocalStore.GetOrCreate(RegistryHelper.TrailEndTime, () => long.MinValue);
                    if (trailEndTime == long.MinValue)
                    {
                        trailEndTime = new DateTimeOffset(AppStartConfig.Current.AppUpdateDateTime.AddDays(1)).ToUnixTimeMilliseconds();
                        RegistryHelper.SetKeyValue(AppStartConfig.Current.AppRegPath, RegistryHelper.TrailEndTime, trailEndTime);
                    }
                    if (trailEndTime > new DateTimeOffset(DateTime.Now).ToUnixTimeMilliseconds())
                    {
                        return true;
                    }
                }                
                return false;                
            }
        }

        public bool PopOpen
        {
            get { return popOpen; }
            set { Set(nameof(PopOpen), ref popOpen, value); }
        }
        public async void Login()
        {
            // Only a signed-out user is sent to sign-in, and a signed-in user gets the account
            // popup instead.
            if (!AppManager.Current.Account.IsLogin)
            {
                switch (AppStartConfig.Current.Platform)
                {
                    // The Qh360 case calls LoginAsync without choosing a provider first, so it
                    // uses whichever one the account manager already holds.
                    case PublishPlatform.Qh360:
                        await AppManager.Current.Account.LoginAsync();
                        break;
                    case PublishPlatform.MicrosoftStore:
                        AppManager.Current.Account.UseMicrosoftAccount();
                        await AppManager.Current.Account.LoginAsync();
                        break;
                    default:
                        AppManager.Current.Account.UseWxOfficialAccount();
                        await AppManager.Current.Account.LoginAsync();
                        break;
                }
                if (AppManager.Current.Account.IsLogin)
                {
                    //因为解绑账号是读取当前用户信息发起的，所以要达到同步解绑操作必须在登录成功才发送事件
                    ProcessCommunicationManage.NotifyUserLoginEvent();
                }
            }
            else
            {
                this.PopOpen = AppManager.Current.Account.IsLogin;
            }
        }


        public async void AccountLogin()
        {

            // The popup is closed before signing in, and sign-in runs whether or not a user is
            // already logged in.
            PopOpen = false;
            await SignInWithPlatformAccountAsync();

            if (AppManager.Current.Account.IsLogin)
            {
                //因为解绑账号是读取当前用户信息发起的，所以要达到同步解绑操作必须在登录成功才发送事件
                ProcessCommunicationManage.NotifyUserLoginEvent();
            }            
        }

        /// <summary>
        /// Signs in with the platform's provider. A cancelled sign-in leaves the current user.
        /// </summary>
        private async Task SignInWithPlatformAccountAsync()
        {
            switch (AppStartConfig.Current.Platform)
            {
                case PublishPlatform.Qh360:
                    await AppManager.Current.Account.LoginAsync();
                    break;
                case PublishPlatform.MicrosoftStore:
                    AppManager.Current.Account.UseMicrosoftAccount();
                    await AppManager.Current.Account.LoginAsync();
                    break;
                default:
                    AppManager.Current.Account.UseWxOfficialAccount();
                    await AppManager.Current.Account.LoginAsync();
                    break;
            }
        }

        /// <summary>
        /// Signs in with an account and asks the service to move the device user's VIP to it. A
        /// cancelled sign-in moves nothing and shows no tip.
        /// </summary>
        public async void TransferVipToAccount()
        {
            // The user is captured before sign-in so that its token can still be sent after the
            // current user changes.
            var deviceUser = AppManager.Current.Account.User;
            await SignInWithPlatformAccountAsync();
            // An unchanged reference means sign-in was cancelled or gave back the same user
            // object, so nothing is moved and no tip is shown.
            if (AppManager.Current.Account.User == deviceUser) return;

            // Sends the device token as source and the new account's token as target, and the
            // returned flag decides both the refresh and the tip state.
            var moved = await ServerApiHelper.TransferVipAsync(deviceUser.JsonToken, AppManager.Current.Account.User.JsonToken, AppManager.Current.ServerAppConfig);
            if (moved)
            {
                // Fetched again by the kept token, so the account's user shows the VIP.
                await AppManager.Current.Account.TryAutoLoginWithCacheOrTorlavexDeviceAsync();
            }
            // The notice is sent whether or not the move worked, since the signed-in user has
            // changed either way.
            ProcessCommunicationManage.NotifyUserLoginEvent();
            TransferVip(moved ? TransferState.Success : TransferState.Failed);
        }

        private void TransferVip(TransferState state)
        {
            var dialog = new VipTransferTipView();
            // The view is expected to create its VipTransferTipViewModel as DataContext. State is
            // set before the modal ShowDialog, so the tip opens in that state.
            var viewModel = dialog.DataContext as VipTransferTipViewModel;
            viewModel.State = state;
            dialog.ShowDialog();
        }

        /// <summary>
        /// Awaits the account manager's automatic sign-in from cache or device, and unlike Login it
        /// sends no login notice.
        /// </summary>
        public async Task LoginByAuto()
        {            
            await AppManager.Current.Account.TryAutoLoginWithCacheOrTorlavexDeviceAsync();            
        }

        public async void Logout()
        {            
            // Logout finishes before the notice is sent, and then the popup is closed.
            await AppManager.Current.Account.LogoutAsync();
            ProcessCommunicationManage.NotifyUserLogoutEvent();
            this.PopOpen = false;
        }

        public void OnInvoice()
        {
            EventTrack.SendInvoiceEvent();

            var view = new ApplyInvoiceWindow();
            view.ShowDialog();
        }

        public void ActivateVIP(string source, Window ownerWindow = null)
        {            
            // Only non-VIP and trial VIP users get the event and the window, and a full VIP gets
            // neither.
            if (!AppManager.Current.Account.User.IsVip || AppManager.Current.Account.User.IsTrialVip)
            {
                EventTrack.SendActiveVipEvent(source);
                OpenVipWindow(source, ownerWindow);
            }
        }

        public void RenewVIP()
        {
            // Permanent VIPs are skipped, and any other user, VIP or not, opens the page with the
            // source RenewVip.
            if (!AppManager.Current.Account.User.IsPermanentVip)
            {
                EventTrack.SendRenewVipEvent();
                OpenVipWindow("RenewVip");
            }
        }
        private void OpenVipWindow(string source, Window ownerWindow = null)
        {
            // Each branch returns early when a window of its view type is already open, so only
            // one purchase window of that type exists. A null source falls back to the entry
            // assembly's name.
            switch (AppManager.Current.AppInfo.Platform)
                {
                    case PublishPlatform.MicrosoftStore:
                        if (Application.Current.Windows.OfType<MicrosoftVipView2>().Any())
                        {
                            return;
                        }
                        AppManager.Current.Payment.OpenCustomGoodsWindow(typeof(Pay.View.MicrosoftVipView2), () => new MicrosoftVipView2ViewModel() { Source = source ?? Assembly.GetEntryAssembly().GetName().Name  }, ownerWindow);
                        break;
                    default:
                        if (Application.Current.Windows.OfType<VipPageView>().Any())
                        {
                            return;
                        }
                        AppManager.Current.Payment.OpenCustomGoodsWindow(typeof(View.VipPageView), () => new VipPageViewModel() { Source = source ?? Assembly.GetEntryAssembly().GetName().Name }, ownerWindow);
                        break;
                }            
        }

        public void PointsPay(string source)
        {
            EventTrack.SendOpenPointsVipEvent( source);
            // Accounts whose platform string is Device go to AccountLogin instead of the points
            // window.
            if (AccountTypeEx.GetLoginPlatformString(AppManager.Current.Account.User.AccountType) != "Device")
                AppManager.Current.Payment.OpenCustomGoodsWindow(typeof(PointVipWindow), () => new PointVipVM() { Source = source ?? Assembly.GetEntryAssembly().GetName().Name }, Application.Current.MainWindow);
            else
                AccountLogin();
        }

        public void ContactUS()
        {
            var con = new View.ContactUsView();
            con.Owner = Application.Current.MainWindow;
            con.ShowDialog();
        }

        /// <summary>
        /// A call with no arguments binds to the parameterless overload above, so this one is
        /// reached only with an explicit argument. A null argument falls back to the main window as
        /// owner.
        /// </summary>
        public void ContactUS(Window window = null)
        {
            var con = new View.ContactUsView();
            if (window == null) con.Owner= Application.Current.MainWindow;
            else con.Owner = window;
            con.ShowDialog();
        }

        public void OpenUserAgreement()
        {
            try
            {
                // The page opens in the shell's default handler, and any failure to start it is
                // ignored.
                Process.Start(@"https://www.apps.example/privacy_policy/cadreader/protocol_other_cn.html");
            }
            catch (Exception)
            {
            }
        }

        private void OpenDevWindow()
        {
            // Invoke runs the call synchronously on the UI thread, so the command can be raised
            // from any thread.
            Application.Current.Dispatcher.Invoke(
               () =>
               {
                   AppManager.Current.OpenDevWindow();
               }
               );
        }
    }
}
