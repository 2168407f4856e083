/*
 * Maps a PayTypeInfo to a Chinese payment-method label for display; AliPay gets its own label and
 * every other PayType shares the second one.
 */
using System;
using System.Windows.Data;
using Torlavex.AppBase;

namespace CADViewer.Pay.Converts;

public class PayDescConvert : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
        if (value is PayTypeInfo payTypeInfo)
        {
            return payTypeInfo.PayType == Torlavex.Models.App.PayType.AliPay ? "支付宝" : "微信";
        }

        // Any value that is not a PayTypeInfo gives null.
        return null;
    }

    public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
        return null;
    }
}
