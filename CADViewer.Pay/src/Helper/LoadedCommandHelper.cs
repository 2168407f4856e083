/*
 * Runs a command held in an attached property each time its element raises Loaded, passing a null
 * parameter and only if CanExecute(null) is true.
 */
using System.Windows;
using System.Windows.Input;

namespace CADViewer.Pay.Helper
{
    /// <summary>
    /// Attached property for the views: runs the bound command when the element is loaded.
    /// </summary>
    public static class LoadedCommandHelper
    {
        public static readonly DependencyProperty CommandProperty = DependencyProperty.RegisterAttached(
            "Command", typeof(ICommand), typeof(LoadedCommandHelper), new PropertyMetadata(null, OnCommandChanged));

        public static ICommand GetCommand(DependencyObject obj) => (ICommand)obj.GetValue(CommandProperty);

        public static void SetCommand(DependencyObject obj, ICommand value) => obj.SetValue(CommandProperty, value);

        private static void OnCommandChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // The handler is added only when the property goes from null to a command. Replacing
            // one command with another reuses the handler, since OnLoaded reads the current value.
            if (d is FrameworkElement element && e.OldValue == null)
            {
                element.Loaded += OnLoaded;
            }
        }

        private static void OnLoaded(object sender, RoutedEventArgs e)
        {
            var command = GetCommand((DependencyObject)sender);
            // A null command does nothing.
            if (command?.CanExecute(null) == true)
            {
                command.Execute(null);
            }
        }
    }
}
