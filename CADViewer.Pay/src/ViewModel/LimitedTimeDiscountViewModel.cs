/*
 * Backs a limited-time coupon dialog. Loaded fills Coupons from the discount amounts and starts a
 * looping ten-minute countdown. Close or Receive records a bool Result and then invokes
 * CloseAction, so the host can read the outcome. The countdown lives in CountDown and is driven by
 * a DispatcherTimer on the thread that ran Loaded.
 */
using CADViewer.Pay.Extended;
using CADViewer.Pay.Helper;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using HandyControl.Tools.Extension;
using System;
using System.Collections.ObjectModel;
using System.Windows.Threading;

namespace CADViewer.Pay.ViewModel
{
    public partial class LimitedTimeDiscountViewModel : ObservableObject,IDialogResultable<bool>
    {
        /// <summary>
        /// Dialog outcome: false after Close, true after Receive, and always set before CloseAction
        /// runs.
        /// </summary>
        public bool Result { get ; set; }
        public Action CloseAction { get; set; }

        [ObservableProperty]
        private TimeSpan _countDown;
        private DispatcherTimer _timer;
        [ObservableProperty]
        private ObservableCollection<Coupons> _coupons=new ObservableCollection<Coupons>();

        private void TimeCallback(object sender, EventArgs e)
        {
            // Once 41 ms or less is left, the countdown wraps back to ten minutes. The generated
            // setter stores _countDown first, so the subtraction below starts from 10:00 and shows
            // 9:59.959 instead of going negative.
            if (_countDown.TotalMilliseconds <= 41)
            {
                CountDown= TimeSpan.FromMinutes(10);
            }
            CountDown = _countDown - TimeSpan.FromMilliseconds(41);
        }

        [RelayCommand]
        private void Loaded()
        {
            foreach (DiscountAmount discount in DiscountAmountHelper.GetDiscountAmounts(false))
            {
                // Each description wraps the VIP type's display name in a Chinese "only for ...
                // use" phrase.
                Coupons.Add(new Coupons { Amount = discount.Amount, Describe = "仅限"+ discount.VipType.GetVipName()+"使用" });
            }
            CountDown = TimeSpan.FromMinutes(10);
            // Ticks of 41 ms give about 24 updates a second, and the callback subtracts the same
            // 41 ms so the display follows elapsed time.
            _timer = new DispatcherTimer(TimeSpan.FromMilliseconds(41), DispatcherPriority.DataBind,TimeCallback,Dispatcher.CurrentDispatcher);
            _timer.Start();
        }
        [RelayCommand]
        private void Close()
        {
            Result= false;
            CloseAction?.Invoke();
        }

        [RelayCommand]
        private void Receive()
        {
            Result = true;
            CloseAction?.Invoke();
        }
    }
    public partial class Coupons : ObservableObject
    {
        [ObservableProperty]
        private decimal _amount;
        [ObservableProperty]
        private string _describe;
    }
}
