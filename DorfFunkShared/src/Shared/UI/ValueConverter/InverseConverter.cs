/*
 * A one-way Xamarin binding converter that negates values. It flips a bool to a bool, and turns an
 * int or long into its negation as an int or long. Null passes through, and any other pair of
 * source and target types throws an ArgumentException.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace DorfFunkShared.Shared.UI.ValueConverter
{
    public sealed class InverseConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Null comes back as null, whatever the target type.
            if (value == null)
            {
                return null;
            }

            if (value is bool boolValue)
            {
                if (targetType == typeof(bool))
                {
                    return !boolValue;
                }
            }
            else if (value is int intValue)
            {
                if (targetType == typeof(int))
                {
                    return -intValue;
                }
                else if (targetType == typeof(long))
                {
                    // The int is widened before it is negated, so int.MinValue becomes 2147483648
                    // instead of overflowing.
                    return -(long)intValue;
                }
            }
            else if (value is long longValue)
            {
                if (targetType == typeof(long))
                {
                    return -longValue;
                }
                else if (targetType == typeof(int))
                {
                    // The negation is done in long and then narrowed, so 5 becomes -5. Outside the
                    // int range, an unchecked cast keeps only the low 32 bits.
                    return (int)-longValue;
                }
            }
            else
            {
                // Types other than bool, int and long fail here, before the target type is
                // checked.
                throw new ArgumentException($"Can't invert {value.GetType()}. Only bool, int or long are supported", nameof(targetType));
            }

            // This is reached when the source type is supported but the target type is not, for
            // example bool to string or int to object.
            throw new ArgumentException($"Can't convert from {value.GetType()} to {targetType}", nameof(targetType));
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Only one-way bindings are supported, so converting back always throws.
            throw new NotImplementedException();
        }
    }
}
