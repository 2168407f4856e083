/*
 * A small tip window owned by the main window. It exposes a success flag and a message as
 * dependency properties for its XAML to bind, and closes itself when its closing storyboard
 * finishes.
 */
using CADViewer.Common.Model;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace CADViewer.Windows
{
    /// <summary>
    /// InfoTipWindow.xaml 的交互逻辑
    /// </summary>
    public partial class InfoTipWindow : Window
    {
        /// <summary>
        /// Both properties use default metadata, so IsSuccess is false and Message is null until
        /// they are set.
        /// </summary>
        public static readonly DependencyProperty IsSuccessProperty = DependencyProperty.Register("IsSuccess", typeof(bool), typeof(InfoTipWindow), new PropertyMetadata());
        public static readonly DependencyProperty MessageProperty = DependencyProperty.Register("Message", typeof(string), typeof(InfoTipWindow), new PropertyMetadata());

        public bool IsSuccess
        {
            get { return (bool)GetValue(IsSuccessProperty); }
            set { SetValue(IsSuccessProperty, value); }
        }
        public string Message
        {
            get { return (string)GetValue(MessageProperty); }
            set { SetValue(MessageProperty, value); }
        }
        public InfoTipWindow()
        {
            InitializeComponent();
        }

        public InfoTipWindow(bool success, string message)
        {
            InitializeComponent();
            // Setting Owner makes the tip minimise and close together with the main window.
            this.Owner = Application.Current.MainWindow;
            this.IsSuccess = success;
            this.Message = message;
        }

        private void CloseStoryboard_Completed(object sender, EventArgs e)
        {
            // The close waits for the storyboard's Completed event, so the window stays open until
            // its animation ends.
            this.Close();
        }
    }
}
