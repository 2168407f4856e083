/*
 * Backs a receive-coupon dialog that shows a coupon amount depending on the QH360 price test group
 * and a countdown to the next midnight. Through Result, it reports whether the user accepted.
 * Loaded starts a 30 ms timer, and closing or receiving sets Result, stops that timer and calls
 * CloseAction for the dialog host.
 */
using System;
using System.Windows;
using CADViewer.Common.ABTest;
using CADViewer.Common.Mvvm;
using HandyControl.Tools.Extension;
using Torlavex.AppBase;
using Newtonsoft.Json;
using Torlavex.Models.App;
using Torlavex.Qh360Api;
using Torlavex.Qh360Sdk;
using Torlavex.Qh360Sdk.Models;

namespace CADViewer.Pay.ViewModel
{
    public class CouponReceiveViewModel : ViewModelBase, IDialogResultable<bool>
    {
        /// <summary>
        /// 优惠金额
        /// </summary>
        public double CouponAmount => ABTestInfo.CurrentQH360PriceTest == QH360PriceTest.Group1? 80:50;

        public static System.Windows.Threading.DispatcherTimer CouponCountDownTimer;

        private TimeSpan countDownTimeSpan;
        public TimeSpan CountDownTimeSpan
        {
            get { return this.countDownTimeSpan; }
            set { base.Set("CountDownTimeSpan", ref this.countDownTimeSpan, value, true); }
        }

        public RelayCommand OnCloseCommand { get; set; }
        public RelayCommand OnReceiveCommand { get; set; }

        #region IDialogResultable 成员

        public bool Result { get; set; }

        public Action CloseAction { get; set; }

        public override void Loaded(object sender, RoutedEventArgs e)
        {
            base.Loaded(sender, e);
            this.StartCountdown();
        }

        #endregion

        public CouponReceiveViewModel()
        {
            OnCloseCommand = new RelayCommand(OnClose);
            OnReceiveCommand = new RelayCommand(OnReceive);
        }

        /// <summary>
        /// Stop relies on Loaded having created the timer first.
        /// </summary>
        private void OnClose()
        {
            this.Result = false;
            CouponCountDownTimer.Stop();
            this.CloseAction?.Invoke();
        }

        private void OnReceive()
        {
            // Result is set before CloseAction so the host reads the final value.
            this.Result = true;
            CouponCountDownTimer.Stop();
            this.CloseAction?.Invoke();
        }

        private void StartCountdown()
        {
            CouponCountDownTimer = new System.Windows.Threading.DispatcherTimer();
            CouponCountDownTimer.Interval = new TimeSpan(0, 0, 0, 0, 30);
            CouponCountDownTimer.Tick += (a, b) =>
            {
                var now = DateTime.Now;
                // Remaining time until the next midnight, e.g. at 23:15:30 it shows 00:44:30.
                this.CountDownTimeSpan = now.AddDays(1).Date - now;
            };
            CouponCountDownTimer.Start();
        }
    }
}
