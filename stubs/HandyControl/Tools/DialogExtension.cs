// Stand-in for HandyControl.Tools.Extension: the dialog result contract and the Dialog extensions the view models await.
using System;
using System.Threading.Tasks;
using System.Windows;
using HandyControl.Controls;

namespace HandyControl.Tools.Extension
{
    public interface IDialogResultable<T>
    {
        T Result { get; set; }

        Action CloseAction { get; set; }
    }

    public static class DialogExtension
    {
        /// <summary>
        /// Gives the view's view model a CloseAction that closes the dialog, and completes with its
        /// Result when the dialog closes.
        /// </summary>
        public static Task<TResult> GetResultAsync<TResult>(this Dialog dialog)
        {
            var source = new TaskCompletionSource<TResult>();
            var resultable = (dialog.Content as FrameworkElement)?.DataContext as IDialogResultable<TResult>;
            if (dialog.IsClosed)
            {
                source.SetResult(resultable == null ? default : resultable.Result);
                return source.Task;
            }
            if (resultable != null)
            {
                resultable.CloseAction = dialog.Close;
            }
            dialog.Closed += (sender, e) => source.TrySetResult(resultable == null ? default : resultable.Result);
            return source.Task;
        }

        /// <summary>
        /// Runs the configuration on the view's view model.
        /// </summary>
        public static Dialog Initialize<TContext>(this Dialog dialog, Action<TContext> configure)
        {
            configure?.Invoke((TContext)((FrameworkElement)dialog.Content).DataContext);
            return dialog;
        }
    }
}
