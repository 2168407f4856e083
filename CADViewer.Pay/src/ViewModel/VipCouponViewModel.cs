/*
 * Backs a coupon dialog whose Result tells the caller whether the coupon was taken. Loaded sends a
 * show event and starts the countdown, receiving sets Result true, and countdown expiry sets it
 * false. Each path then calls CloseAction, which the owner must assign first.
 */
using CADViewer.Common.Analysis;
using CADViewer.Common.Mvvm;
using CADViewer.Pay.Helper;
using HandyControl.Tools.Extension;
using System;

namespace CADViewer.Pay.ViewModel
{
    public class VipCouponViewModel : CommonPurchaseBaseModel, IDialogResultable<bool>
    {
        private double _couponPrice = DiscountAmountHelper.CloseVipPageDiscountAmount();
        public double CouponPrice { get => _couponPrice; set => this.SetValue(ref _couponPrice, value); }

        public bool Result { get; set; }

        public Action CloseAction { get; set; }

        public RelayCommand ReceiveCouponCommand => new RelayCommand(this.ReceiveCoupon);
        /// <summary>
        /// Cancel closes without touching Result, so it keeps its current value, which is false
        /// unless set.
        /// </summary>
        public RelayCommand CancelCommand => new RelayCommand(() => CloseAction.Invoke());

        public RelayCommand LoadedCommand => new RelayCommand(this.Loaded);

        private void Loaded()
        {
            EventTrack.SendVipCloseRetainShowEvent($"打开立减{_couponPrice}元优惠劵");
            StartCountdown();
        }

        protected override void CountdownFinishes()
        {
            Result = false;
            CloseAction.Invoke();
        }
        private void ReceiveCoupon()
        {
            Result = true;
            CloseAction.Invoke();
        }
    }
}
