/*
 * Maps a field key string to its human-readable label through FieldNames.ReadableFields; values
 * that are not strings give null.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace ESelf.Converters
{
    public class FieldNameToReadableConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Convert(value);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }

        private string Convert(object value)
        {
            if (value is string field)
                return GetReadableForField(field);

            return null;
        }

        /// <summary>
        /// A string that is not a key throws KeyNotFoundException from the dictionary indexer; only
        /// values that are not strings reach the null result.
        /// </summary>
        private string GetReadableForField(string field) => FieldNames.ReadableFields[field];
    }
}
