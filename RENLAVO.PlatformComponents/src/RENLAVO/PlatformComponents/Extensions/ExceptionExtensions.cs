/*
 * Formats exceptions as text by indenting every line of an exception's ToString output. For an
 * AggregateException, each inner exception is appended with an indent of four spaces.
 */
using System;
using de.bravavex.vellania.dd.BaseComponents.Extensions;


namespace RENLAVO.PlatformComponents.Extensions
{
    public static class ExceptionExtensions
    {
        public static string ToIndentedString(this Exception exception, int indentation = 0)
        {
            if (exception == null) return String.Empty;

            string indentationString = new string(' ', indentation);
            // The indent goes before the first line and after each NewLine, so a two-line text
            // indented by 2 gets two spaces before both lines.
            return indentationString + exception.ToString().Replace(Environment.NewLine, Environment.NewLine + indentationString);
        }

        public static string ToStringWithAllInnerExceptions(this AggregateException aggregateException)
        {
            if (aggregateException == null) return String.Empty;

            string result = aggregateException.ToIndentedString();
            // Parts are joined with no separator added between them.
            aggregateException.InnerExceptions?.ForEach(e => result += e.ToIndentedString(4));
            return result;
        }

    }
}
