/*
 * Two-way radio-button converter for InvoiceType: checked when the bound value equals the
 * ConverterParameter enum, and checking a button stores that enum.
 */
using System;
using System.Windows;
using System.Windows.Data;
using CADViewer.Pay.Enums;

namespace CADViewer.Pay.Converts;

public class InvoiceTypeToBooleanConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
        if (value is InvoiceType currentType && parameter is InvoiceType targetTypeValue)
        {
            return currentType == targetTypeValue;
        }
        return false;
    }

    public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
        // Unchecking returns Binding.DoNothing, so only the button being checked updates the
        // source.
        if (value is bool isChecked && parameter is InvoiceType targetTypeValue)
        {
            return isChecked ? targetTypeValue : Binding.DoNothing;
        }
        return Binding.DoNothing;
    }
}
