/*
 * Gives true when a bound Report's GetReportType() is Shopping and false for any other type.
 * Values that are not a Report give null, and converting back throws.
 */
using System;
using System.Globalization;
using ESelf.Models;
using Xamarin.Forms;

namespace ESelf.Converters
{
    public class ReportIsShoppingConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is Report report)
                return report.GetReportType() == ReportType.Shopping;

            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotImplementedException();
    }
}
