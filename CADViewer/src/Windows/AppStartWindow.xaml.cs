/*
 * Splash window that shows a Progress value, updated by a background task while the app's
 * initialisation task runs. On load, the task raises Progress by 2 every 20 ms. At 98 it awaits
 * AppStore.InitTask if one exists, sets 100 and closes the window. Whichever way the loop ends,
 * the finally block shows the application's main window on the UI thread. Unloading cancels the
 * loop through the shared token source.
 */
using CADViewer.Pay;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace CADViewer.Windows
{
    /// <summary>
    /// AppStartWindow.xaml 的交互逻辑
    /// </summary>
    public partial class AppStartWindow : Window, INotifyPropertyChanged
    {
        public AppStartWindow()
        {
            InitializeComponent();
            // The window is its own binding source, so XAML can bind directly to Progress.
            this.DataContext = this;
            this.Loaded += OnLoaded;
            this.Unloaded += OnUnloaded;
        }

        private void OnUnloaded(object sender, RoutedEventArgs e)
        {
            if (_cancellationTokenSource != null)
            {
                _cancellationTokenSource.Cancel();
                _cancellationTokenSource.Dispose();
            }
            if (_progressTask != null)
            {
                // The task is only disposed after it has finished; the continuation does not block
                // unloading.
                _progressTask.ContinueWith(t =>
                {
                    t.Dispose();
                });
            }
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            // 开启一个异步任务，在后台运行，用作程序启动初始加载Wait
            _cancellationTokenSource = new System.Threading.CancellationTokenSource();
            _progressTask = Task.Run(async () =>
            {
                try
                {
                    while (!_cancellationTokenSource.IsCancellationRequested)
                    {
                        Progress += 2;
                        // Starting at 0 and stepping by 2 gives only even values, so 98 is reached
                        // exactly, after 49 ticks of at least 20 ms each.
                        if (98 == Progress)
                        {
                            if (ViewModelLocator.Instance.AppStore.InitTask is not null)
                            {
                                await ViewModelLocator.Instance.AppStore.InitTask;
                                // Progress reaches 100 only when an init task exists; otherwise
                                // the window closes at 98.
                                Progress = 100;
                            }
                            // Close must run on the UI thread, so it is dispatched from this pool
                            // thread.
                            Application.Current.Dispatcher.Invoke(this.Close);
                        }
                        await Task.Delay(20);
                    }
                }
                catch (OperationCanceledException)
                {
                    // Awaiting a cancelled InitTask ends the loop here, and Progress is still
                    // pushed to 100.
                    Progress = 100;
                }
                finally
                {
                    Application.Current.Dispatcher.Invoke(() =>
                    {
                        // MainWindow may be null, in which case nothing is shown.
                        Application.Current.MainWindow?.Show();
                    });
                }
            });
        }

        private int _progress = 0;
        private Task _progressTask = null;
        private System.Threading.CancellationTokenSource _cancellationTokenSource = null;
        public int Progress
        {
            get { return _progress; }
            set { SetField(ref _progress, value); }
        }
        public event PropertyChangedEventHandler? PropertyChanged;

        protected virtual void OnPropertyChanged([CallerMemberName] string? propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        protected bool SetField<T>(ref T field, T value, [CallerMemberName] string? propertyName = null)
        {
            // An equal value returns false and raises no PropertyChanged, which avoids redundant
            // binding updates.
            if (EqualityComparer<T>.Default.Equals(field, value)) return false;
            field = value;
            OnPropertyChanged(propertyName);
            return true;
        }
    }
}
