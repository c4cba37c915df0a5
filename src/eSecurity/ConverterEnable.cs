/*
 * A one-way value converter that turns the bound value into a boolean with
 * System.Convert.ToBoolean and returns its negation; ConvertBack throws NotSupportedException.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace eSecurity
{
    class ConverterEnable : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            bool isEnable = System.Convert.ToBoolean(value);
            return !isEnable;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
