/*
 * View model for an invoice application form: its properties hold the order number and invoice
 * details, and SubmitCommand runs Submit. Submit requires a logged-in VIP user and five filled
 * fields, looks the order up on the server, and, if it is found, requests a general invoice from
 * the Qh360 API with the app's configured credentials. On success it sends a tracking event,
 * closes the view and shows the invoice result; each failure shows a tip window instead.
 */
using CADViewer.Common.Helper;
using CADViewer.Common.Model;
using CADViewer.Common.Mvvm;
using CADViewer.Pay.Enums;
using Torlavex.AppBase;
using Torlavex.Qh360Api;
using Torlavex.Qh360Api.Models;
using Torlavex.Qh360Api.QhClient;
using Torlavex.Server;
using Torlavex.Server.Models;
using System;
using System.Windows;

namespace CADViewer.Pay.ViewModel
{
    /// <summary>
    /// 申请发票界面viewmodel
    /// </summary>
    public class ApplyInvoiceWindowVM : ViewModelBase
    {
        private InvoiceHeadUpType _SelectHeadUpType;
        /// <summary>
        /// New forms start as a general invoice, while the head-up type starts at its enum's
        /// default value.
        /// </summary>
        private InvoiceType _SelectInvoiceType = InvoiceType.GeneralTicket;
        private string _OrderNumber;
        private string _InvoiceHeadUp;
        private string _TaxNumber;
        private string _Address;
        private string _Phone;
        private string _BankName;
        private string _BankAccount;
        private string _UserEmail;
        private string _Remark;

        public InvoiceHeadUpType SelectHeadUpType { get => _SelectHeadUpType; set => this.Set(ref _SelectHeadUpType, value); }
        public InvoiceType SelectInvoiceType { get=> _SelectInvoiceType; set=> this.Set(ref _SelectInvoiceType, value); }
        public string OrderNumber { get => _OrderNumber; set => this.Set(ref _OrderNumber, value); }
        public string InvoiceHeadUp { get => _InvoiceHeadUp; set => this.Set(ref _InvoiceHeadUp, value); }
        public string TaxNumber { get => _TaxNumber; set => this.Set(ref _TaxNumber, value); }
        public string Address { get => _Address; set => this.Set(ref _Address, value); }
        public string Phone { get => _Phone; set => this.Set(ref _Phone, value); }
        public string BankName { get => _BankName; set => this.Set(ref _BankName, value); }
        public string BankAccount { get => _BankAccount; set => this.Set(ref _BankAccount, value); }
        public string UserEmail { get => _UserEmail; set => this.Set(ref _UserEmail, value); }
        public string Remark { get=> _Remark; set=> this.Set(ref _Remark, value); }

        /// <summary>
        /// The getter builds a new RelayCommand on every read instead of returning a stored one.
        /// </summary>
        public RelayCommand SubmitCommand => new RelayCommand(Submit);

        /// <summary>
        /// 提交
        /// </summary>
        private async void Submit()
        {
            // A user who is not logged in or not VIP gets no message; the submit simply does
            // nothing.
            if (!AppManager.Current.Account.IsLogin || !ViewModelLocator.Instance.AppStore.IsVip)
                return;
            // Only these five fields are required; email, bank name, bank account and remark may
            // be left empty and are sent as empty strings when null.
            if (
                string.IsNullOrWhiteSpace(OrderNumber) ||
                string.IsNullOrWhiteSpace(InvoiceHeadUp) ||
                string.IsNullOrWhiteSpace(TaxNumber) ||
                string.IsNullOrWhiteSpace(Address) ||
                string.IsNullOrWhiteSpace(Phone)
                )
            {
                Windows.InfoTipWindow.Show(false, LanguageHelper.GetValue("Lang_Incomplete"));
                return;
            }
            //查询订单是否存在/是否已开发票
            QueryOrderStateResult retHistoryData = await ServerApiHelper.QueryOrderStateAsync(
             new QueryOrderStateParams
             {
                 DataSource = OrderDataSource.QaoyanPayTest,
                 TradeNo = OrderNumber,
             }, AppManager.Current.ServerAppConfig);
            // A successful query without Data and a rejected invoice request both show the same
            // check-the-order tip; only a failed query shows the contact-support tip.
            if (retHistoryData.Success)
            {
                // The invoice request uses the OutTradeNo returned by the query as its order id,
                // not the number typed into the form.
                if (retHistoryData.Data != null)
                {
                    //申请开发票
                    Qh360GeneralInvoiceResult ret = await Qh360ApiHelper.Qh360GeneralInvoiceAsync(new Qh360GeneralInvoiceParams()
                    {
                        //商场的订单号   外部订单号
                        OrderId = retHistoryData.Data.OutTradeNo,
                        InvoiceTitle = InvoiceHeadUp,
                        UserEmail = UserEmail ?? string.Empty,
                        TaxRegisterNo = TaxNumber ?? string.Empty,
                        Address = Address ?? string.Empty,
                        Phone = Phone ?? string.Empty,
                        BankName = BankName ?? string.Empty,
                        BankAccount = BankAccount ?? string.Empty,
                        Remarks = Remark ?? string.Empty,
                    }, new Qh360ApiConfig()
                    {
                        AppId = AppStartConfig.Current.QiHuIntermodalAppId,
                        AppSecret = AppStartConfig.Current.QiHuIntermodalAppSecret,
                        Qid = (long)AppStartConfig.Current.QiHuIntermodalQid
                    });
                    // Tracking records the typed order number, and the form is closed before the
                    // result window opens with ret.Data.
                    if (ret.IsOk)
                    {
                        Common.Analysis.EventTrack.SendInvoiceSubmitEvent(OrderNumber);

                        CloseView(true);
                        Windows.InvoiceResultWindow.Show(true, LanguageHelper.GetValue("Lang_InvoiceSuccess"), ret.Data);
                    }
                    else
                    {
                        Windows.MessageBoxInfoTipWindow.ShowTip("获取失败,请检查订单是否填写正确");
                    }
                }
                else
                {
                    Windows.MessageBoxInfoTipWindow.ShowTip("获取失败,请检查订单是否填写正确");
                }
            }
            else
            {
                Windows.InfoTipWindow.Show(false, "获取失败,请联系客服咨询");
            }

        }

    }
}
