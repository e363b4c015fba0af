/*
 * Turns a validation-error collection into a bool for visibility bindings: true only when the
 * value is an ICollection<string> with at least one item, false for anything else, including null.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Xamarin.Forms;

namespace ESelf.Converters
{
    public class ErrorsToVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var collection = value as ICollection<string>;
            return collection != null && collection.Any();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
