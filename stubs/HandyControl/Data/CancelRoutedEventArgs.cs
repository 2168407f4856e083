// Stand-in for HandyControl.Data.CancelRoutedEventArgs: routed event arguments that a handler can cancel.
using System.Windows;

namespace HandyControl.Data
{
    public class CancelRoutedEventArgs : RoutedEventArgs
    {
        public CancelRoutedEventArgs(RoutedEvent routedEvent, object source) : base(routedEvent, source)
        {
        }

        public bool Cancel { get; set; }
    }
}
