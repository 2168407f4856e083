using System.Windows;

namespace CADViewer.Common.Mvvm
{
    /// <summary>
    /// The app's view-model base: MvvmLight's Set overloads, plus the view it was loaded into, so the
    /// view model can close that view.
    /// </summary>
    public class ViewModelBase : GalaSoft.MvvmLight.ViewModelBase
    {
        private object _view;

        /// <summary>
        /// Hooked to the view's Loaded event; remembers the view.
        /// </summary>
        public virtual void Loaded(object sender, RoutedEventArgs e)
        {
            _view = sender;
        }

        /// <summary>
        /// Closes the window of the remembered view. A window shown with ShowDialog closes through its
        /// DialogResult; any other window is closed.
        /// </summary>
        protected void CloseView(bool? dialogResult)
        {
            var window = _view as Window ?? (_view is DependencyObject view ? Window.GetWindow(view) : null);
            if (window == null) return;
            try
            {
                window.DialogResult = dialogResult;
            }
            catch (System.InvalidOperationException)
            {
                window.Close();
            }
        }
    }
}
