/*
 * Reads the bound report's type through GetReportType and returns a fixed heading string; the
 * switch's discard arm catches every type except Shopping.
 */
using System;
using System.Globalization;
using ESelf.Models;
using Xamarin.Forms;

namespace ESelf.Converters
{
    /// <summary>
    /// Picks the upper-case Polish report heading: shopping, otherwise newsletter mailing.
    /// </summary>
    public class ReportToTitleConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is Report report)
                return report.GetReportType() switch
                {
                    ReportType.Shopping => "ZAKUPY ONLINE",
                    _ => "WYSYŁKA NEWSLETTERA"
                    
                };

            // Any value that is not a Report, null included, binds as null.
            return null;
        }

        /// <summary>
        /// Converting back throws, so only one-way bindings can use this converter.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotImplementedException();
    }
}
