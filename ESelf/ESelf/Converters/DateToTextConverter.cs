/*
 * Formats a DateTime as its local day, a Polish genitive month name, the year and the suffix "
 * r.", optionally followed by a 24-hour time. Convert builds the string and gets the month word
 * from DateToMonthConverter; converting back is not supported.
 */
using System;
using System.Globalization;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace ESelf.Converters
{
    public class DateToTextConverter : IValueConverter
    {
        /// <summary>
        /// When true, a time is appended after a comma, e.g. "05 marca 2021 r., 14:30".
        /// </summary>
        public bool DisplayHour { get; set; }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Values that are not a DateTime, including null, give null.
            if (value is DateTime dt)
            {
                // A value whose Kind is Unspecified is treated as UTC by ToLocalTime; a Local
                // value is left unchanged.
                DateTime dateTime = dt.ToLocalTime();

                // "dd" pads the day to two digits, so the 5th prints as "05".
                var output = dateTime.ToString("dd") 
                             + " " 
                             + DateToMonthConverter(dateTime) 
                             + " " 
                             + dateTime.ToString("yyyy")
                             + " r.";

                if (DisplayHour)
                {
                    output += ", " + dateTime.ToString("HH:mm");
                }

                return output;
            }

            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotImplementedException();

        /// <summary>
        /// Maps months 1–12 to the genitive form used after a day number; a null date or any other
        /// month number gives "b.d".
        /// </summary>
        private string DateToMonthConverter(DateTime? date)
        {
            if (date.HasValue)
            {
                switch (date.Value.Month)
                {
                    case 1:
                        return "stycznia";
                    case 2:
                        return "lutego";
                    case 3:
                        return "marca";
                    case 4:
                        return "kwietnia";
                    case 5:
                        return "maja";
                    case 6:
                        return "czerwca";
                    case 7:
                        return "lipca";
                    case 8:
                        return "sierpnia";
                    case 9:
                        return "września";
                    case 10:
                        return "października";
                    case 11:
                        return "listopada";
                    case 12:
                        return "grudnia";
                    default:
                        return "b.d";
                }
            }
            else
                return "b.d";
        }
    }
}
