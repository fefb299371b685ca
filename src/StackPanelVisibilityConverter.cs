/*
 * Converts a bound value to a Visibility: Visible when its string form equals the converter
 * parameter's string form, otherwise Collapsed. Converting back is not supported.
 */
using System;

using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;
using System.Windows.Controls;
using System.Globalization;

namespace ZwAppAuthManagedWnd
{
    public class StackPanelVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value != null && parameter != null)
            {
                // Compares by ToString, so a value of 2 matches the parameter "2". A null value or
                // a null parameter always gives Collapsed.
                if (value.ToString() == parameter.ToString())
                {
                    return Visibility.Visible;
                }
            }
            return Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
