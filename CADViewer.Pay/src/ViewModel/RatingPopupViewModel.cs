/*
 * Rating prompt with two commands that each take the window as their parameter. One reports a
 * close event and closes the window. The other reports a review event, opens the Windows Store
 * review page and then closes the window.
 */
using CADViewer.Common.Analysis;
using Torlavex.UI.Mvvm;
using System.Diagnostics;
using System.Windows;
using System.Windows.Input;

namespace CADViewer.Pay.ViewModel
{
    public class RatingPopupViewModel : UIVm
    {
        public ICommand CloseCommand => EnsureCommand<Window>(CloseHandle);

        public ICommand JumpToStoreCommand => EnsureCommand<Window>(JumpToStoreHandle);

        private void CloseHandle(Window window)
        {
            EventTrack.FunctionReport("RatingPopup", "关闭");
            window?.Close();
        }

        private void JumpToStoreHandle(Window window)
        {
            EventTrack.FunctionReport("RatingPopup", "评论");

            var storeProductId = "YOUR_STORE_PRODUCT_ID";
            var url = $"ms-windows-store://review/?ProductId={storeProductId}";
            // UseShellExecute lets the system open the ms-windows-store URI with its registered
            // handler instead of treating it as an executable.
            var processStartInfo = new ProcessStartInfo(url)
            {
                UseShellExecute = true
            };
            Process.Start(processStartInfo);
            // Not reached if Process.Start throws, in which case the popup stays open.
            window?.Close();
        }
    }
}
