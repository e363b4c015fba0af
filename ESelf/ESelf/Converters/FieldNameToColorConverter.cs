/*
 * Maps a field key string to its display color through FieldNames.ColorFields and falls back to
 * white when the value is not a string.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace ESelf.Converters
{
    public class FieldNameToColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Convert(value);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }

        private Color Convert(object value)
        {
            if (value is string field)
                return GetReadableForField(field);

            return Color.White;
        }

        /// <summary>
        /// This is an indexer lookup, so a string that is not a key in ColorFields throws
        /// KeyNotFoundException instead of falling back to white.
        /// </summary>
        private Color GetReadableForField(string field) => FieldNames.ColorFields[field];
    }
}
