/*
 * Extension methods turn strings into enum values, ignoring case, and the default-taking variants
 * fall back to the given default on null, empty or unparsable input.
 */
using System;

namespace de.bravavex.vellania.dd.BaseComponents
{
    public static class EnumExtensions
    {
        public static T ToEnum<T>(this string value)
        {
            // Enum.Parse with ignoreCase true throws on null, empty or unknown names, and it also
            // accepts numeric strings.
            return (T)Enum.Parse(typeof(T), value, true);
        }

        public static T ToEnum<T>(this string value, T defaultValue)
        {
            if (string.IsNullOrEmpty(value))
            {
                return defaultValue;
            }

            try
            {
                return value.ToEnum<T>();
            }
            catch (Exception)
            {
                return defaultValue;
            }
        }

        public static T? ToNullableEnum<T>(this string value, T? defaultValue = null) where T : struct
        {
            if (string.IsNullOrEmpty(value))
            {
                return defaultValue;
            }

            try
            {
                return value.ToEnum<T>();
            }
            catch (Exception ex)
            {
                // Only this variant logs the failure; the non-nullable variant with a default
                // returns it without logging.
                Logger.Error("An error occured: ", ex);
                return defaultValue;
            }
        }
    }
}
