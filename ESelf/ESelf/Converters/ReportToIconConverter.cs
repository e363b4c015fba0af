/*
 * Picks an SVG icon file name for a bound Report. Values that are not a Report give null, and
 * ConvertBack throws NotImplementedException.
 */
using System;
using System.Globalization;
using ESelf.Models;
using FFImageLoading.Svg.Forms;
using Xamarin.Forms;

namespace ESelf.Converters
{
    public class ReportToIconConverter : IValueConverter
    {
        private const string ShoppingIcon = "shopping_cart.svg";
        private const string MailIcon = "mail.svg";

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The discard arm makes the mail icon the result for every report type other than
            // Shopping.
            if (value is Report report)
                return report.GetReportType() switch
                {
                    ReportType.Shopping => ShoppingIcon,
                    _ => MailIcon
                };

            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotImplementedException();
    }
}
