// Stand-in for HandyControl.Controls.Dialog: shows a view as an in-window dialog (an adorner over the
// element registered with the attached Token, or over the active window when no token is given).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace HandyControl.Controls
{
    public class Dialog : ContentControl
    {
        private static readonly Dictionary<string, FrameworkElement> Containers = new Dictionary<string, FrameworkElement>();

        public static readonly DependencyProperty TokenProperty = DependencyProperty.RegisterAttached(
            "Token", typeof(string), typeof(Dialog), new PropertyMetadata(null, OnTokenChanged));

        public static void SetToken(DependencyObject element, string value) => element.SetValue(TokenProperty, value);

        public static string GetToken(DependencyObject element) => (string)element.GetValue(TokenProperty);

        private static void OnTokenChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is FrameworkElement element && e.NewValue is string token && token.Length > 0)
            {
                Containers[token] = element;
                // A closed window (or an element taken out of view) leaves the register until it is loaded again.
                element.Loaded += (sender, args) => Containers[token] = element;
                element.Unloaded += (sender, args) =>
                {
                    if (Containers.TryGetValue(token, out var registered) && registered == element)
                    {
                        Containers.Remove(token);
                    }
                };
            }
        }

        private AdornerLayer _layer;
        private DialogAdorner _adorner;

        internal event EventHandler Closed;

        public bool IsClosed { get; private set; }

        /// <summary>
        /// Shows a new T over the element registered with the token. With no registered element
        /// (or one not in a window any more) nothing is shown and the dialog stays open.
        /// </summary>
        public static Dialog Show<T>(string token = "") where T : new()
        {
            var dialog = new Dialog { Content = new T() };
            FrameworkElement host;
            if (string.IsNullOrEmpty(token))
            {
                var windows = Application.Current?.Windows.OfType<Window>();
                host = windows?.FirstOrDefault(w => w.IsActive) ?? Application.Current?.MainWindow;
            }
            else
            {
                Containers.TryGetValue(token, out host);
            }

            // A window's adorner layer is inside its template, under its content.
            var target = host is Window window ? window.Content as UIElement : host;
            var layer = target == null ? null : AdornerLayer.GetAdornerLayer(target);
            if (layer != null)
            {
                dialog._layer = layer;
                dialog._adorner = new DialogAdorner(target, new Border
                {
                    Background = new SolidColorBrush(Color.FromArgb(0x80, 0, 0, 0)),
                    Child = dialog,
                });
                dialog.HorizontalAlignment = HorizontalAlignment.Center;
                dialog.VerticalAlignment = VerticalAlignment.Center;
                layer.Add(dialog._adorner);
            }
            return dialog;
        }

        public void Close()
        {
            if (IsClosed)
            {
                return;
            }
            IsClosed = true;
            if (_layer != null)
            {
                _layer.Remove(_adorner);
            }
            Closed?.Invoke(this, EventArgs.Empty);
        }

        private class DialogAdorner : Adorner
        {
            private readonly UIElement _child;

            public DialogAdorner(UIElement adornedElement, UIElement child) : base(adornedElement)
            {
                _child = child;
                AddVisualChild(child);
            }

            protected override int VisualChildrenCount => 1;

            protected override Visual GetVisualChild(int index) => _child;

            protected override Size MeasureOverride(Size constraint)
            {
                _child.Measure(AdornedElement.RenderSize);
                return AdornedElement.RenderSize;
            }

            protected override Size ArrangeOverride(Size finalSize)
            {
                _child.Arrange(new Rect(finalSize));
                return finalSize;
            }
        }
    }
}
