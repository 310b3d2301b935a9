/*
 * Turns a code-point string such as U+1F600 into the text it encodes. Convert drops the first two
 * characters, parses the rest as hexadecimal and passes the number to Char.ConvertFromUtf32.
 */
using System;
using System.Globalization;
using System.Text;

namespace DorfFunkShared.Util {
    public class UnicodeCodePointsToStringConverter
    {
        public static String Convert(string unicodeEmoji)
        {
            StringBuilder stringBuilder = new StringBuilder();
            var value = int.Parse(unicodeEmoji.Substring(2), NumberStyles.HexNumber);
            stringBuilder.Append(Char.ConvertFromUtf32(value));
            return stringBuilder.ToString();
        }


    }

}
