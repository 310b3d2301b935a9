// Stand-in for Xamarin.CommunityToolkit's TextCaseConverter: turns a bound text into the case
// its Type names.
using System;
using System.Globalization;
using Xamarin.Forms;

namespace Xamarin.CommunityToolkit.Converters
{
    public enum TextCaseType
    {
        /// <summary>The text as it is.</summary>
        None,
    }

    public class TextCaseConverter : IValueConverter
    {
        public TextCaseType Type { get; set; } = TextCaseType.None;

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            switch (Type)
            {
                case TextCaseType.None:
                    return value;
                default:
                    throw new ArgumentOutOfRangeException(nameof(Type), Type, null);
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Convert(value, targetType, parameter, culture);
        }
    }
}
