/*
 * User control that builds its XAML content and, when the start configuration names the Microsoft
 * publish platform, hides the countdown border; Hidden, unlike Collapsed, keeps the border's
 * layout space.
 */
using System.Windows;
using System.Windows.Controls;
using CADViewer.Common.Analysis;
using CADViewer.Common.Model;
using Torlavex.Models.App;

namespace CADViewer.Pay.View
{
    public partial class VipCouponView : UserControl
    {
        public VipCouponView()
        {
            InitializeComponent();

            if(AppStartConfig.Current.Platform == PublishPlatform.Microsoft)
            {
                this.countDownBorder.Visibility = Visibility.Hidden;
                
            }

        }
    }
}
