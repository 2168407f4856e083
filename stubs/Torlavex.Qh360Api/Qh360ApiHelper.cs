// Stand-in for 360's open API invoice service (not available): a general invoice request is
// checked for its required fields and written as a local invoice file, whose address is returned.
using System;
using System.IO;
using System.Threading.Tasks;
using Torlavex.Qh360Api.Models;
using Torlavex.Qh360Api.QhClient;

namespace Torlavex.Qh360Api
{
    public class Qh360GeneralInvoiceParams
    {
        public string OrderId { get; set; }
        public string InvoiceTitle { get; set; }
        public string UserEmail { get; set; }
        public string TaxRegisterNo { get; set; }
        public string Address { get; set; }
        public string Phone { get; set; }
        public string BankName { get; set; }
        public string BankAccount { get; set; }
        public string Remarks { get; set; }
    }

    public class Qh360GeneralInvoiceResult
    {
        public bool IsOk { get; set; }
        public string Message { get; set; }
        public Qh360InvoiceData Data { get; set; }
    }

    public static class Qh360ApiHelper
    {
        /// <summary>
        /// Folder the invoice files are written to.
        /// </summary>
        public static string InvoiceDirectory { get; set; } = Path.Combine(Path.GetTempPath(), "Qh360Invoices");

        public static Task<Qh360GeneralInvoiceResult> Qh360GeneralInvoiceAsync(Qh360GeneralInvoiceParams invoiceParams, Qh360ApiConfig config)
        {
            if (string.IsNullOrWhiteSpace(config.AppId) || string.IsNullOrWhiteSpace(invoiceParams.OrderId) ||
                string.IsNullOrWhiteSpace(invoiceParams.InvoiceTitle) || string.IsNullOrWhiteSpace(invoiceParams.TaxRegisterNo))
            {
                return Task.FromResult(new Qh360GeneralInvoiceResult { IsOk = false, Message = "AppId, OrderId, InvoiceTitle and TaxRegisterNo are required" });
            }
            Directory.CreateDirectory(InvoiceDirectory);
            var file = Path.Combine(InvoiceDirectory, $"{invoiceParams.OrderId}.txt");
            File.WriteAllText(file, string.Join(Environment.NewLine,
                $"Order: {invoiceParams.OrderId}", $"Title: {invoiceParams.InvoiceTitle}", $"Tax No: {invoiceParams.TaxRegisterNo}",
                $"Address: {invoiceParams.Address}", $"Phone: {invoiceParams.Phone}", $"Bank: {invoiceParams.BankName} {invoiceParams.BankAccount}",
                $"Email: {invoiceParams.UserEmail}", $"Remarks: {invoiceParams.Remarks}", $"App: {config.AppId} / {config.Qid}"));
            var url = new Uri(file).AbsoluteUri;
            return Task.FromResult(new Qh360GeneralInvoiceResult { IsOk = true, Data = new Qh360InvoiceData { DownloadUrl = url, ReceiptUrl = url } });
        }
    }
}

namespace Torlavex.Qh360Api.QhClient
{
    public class Qh360ApiConfig
    {
        public string AppId { get; set; }
        public string AppSecret { get; set; }
        public long Qid { get; set; }
    }
}

namespace Torlavex.Qh360Api.Models
{
    public class Qh360InvoiceData
    {
        public string DownloadUrl { get; set; }
        public string ReceiptUrl { get; set; }
    }
}
