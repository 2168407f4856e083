/*
 * WPF one-way converter for a remaining-use total: it hands the bound value to
 * UserFunctionItemHelp.GetRemainingTimes and returns that count.
 */
using System;
using System.Windows.Data;
using CADViewer.Pay.Helper;

namespace CADViewer.Pay.Converts;

public class FunctionItemsToTimes : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
        return UserFunctionItemHelp.GetRemainingTimes(value);
    }

    public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
        // Only source-to-target bindings are supported.
        throw new NotSupportedException();
    }
}
