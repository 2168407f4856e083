// Stand-in for HandyControl.Controls.TabControl and TabItem: the plain WPF tab control, and the tab's Closing routed event.
using System;
using System.Windows;
using HandyControl.Data;

namespace HandyControl.Controls
{
    public class TabControl : System.Windows.Controls.TabControl
    {
    }

    public class TabItem : System.Windows.Controls.TabItem
    {
        public static readonly RoutedEvent ClosingEvent = EventManager.RegisterRoutedEvent("Closing", RoutingStrategy.Bubble, typeof(EventHandler<CancelRoutedEventArgs>), typeof(TabItem));
    }
}
