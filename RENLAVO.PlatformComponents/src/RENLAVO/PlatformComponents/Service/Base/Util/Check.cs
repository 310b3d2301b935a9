using System;
using System.Collections.Generic;
using System.Linq;

namespace RENLAVO.PlatformComponents.Service.Base.Util
{
    /// <summary>
    /// Argument checks for the services' public methods and the models' constructors. Each check
    /// throws an ArgumentException (or a subclass) naming the argument when it fails.
    /// </summary>
    public static class Check
    {
        /// <summary>
        /// Throws ArgumentNullException for null. Usable as an extension:
        /// <c>cache.ArgumentIsNotNull(nameof(cache))</c>.
        /// </summary>
        public static void ArgumentIsNotNull<T>(this T argument, string argumentName)
        {
            if (argument == null)
            {
                throw new ArgumentNullException(argumentName);
            }
        }

        public static void ArgumentIsNotNullAndNotEmpty(string argument, string argumentName)
        {
            ArgumentIsNotNull(argument, argumentName);
            if (argument.Length == 0)
            {
                throw new ArgumentException("Argument must not be empty", argumentName);
            }
        }

        /// <summary>
        /// Null is allowed, an empty string is not.
        /// </summary>
        public static void ArgumentIsNullOrNotEmpty(string argument, string argumentName)
        {
            if (argument != null && argument.Length == 0)
            {
                throw new ArgumentException("Argument must be null or not empty", argumentName);
            }
        }

        /// <summary>
        /// An id must be set and must not be blank.
        /// </summary>
        public static void ArgumentIsValidId(string id, string argumentName)
        {
            ArgumentIsNotNull(id, argumentName);
            if (string.IsNullOrWhiteSpace(id))
            {
                throw new ArgumentException("Argument is not a valid id", argumentName);
            }
        }

        public static void ArgumentIsNotEmpty<T>(IEnumerable<T> argument, string argumentName)
        {
            ArgumentIsNotNull(argument, argumentName);
            if (!argument.Any())
            {
                throw new ArgumentException("Argument must not be empty", argumentName);
            }
        }

        public static void ArgumentIsNotEmpty<T>(ChangeSet<T> argument, string argumentName) where T : class
        {
            ArgumentIsNotNull(argument, argumentName);
            if (argument.IsEmpty)
            {
                throw new ArgumentException("Argument must not be empty", argumentName);
            }
        }

        public static void ArgumentDoesNotContainsNull<T>(IEnumerable<T> argument, string argumentName)
        {
            ArgumentIsNotNull(argument, argumentName);
            if (argument.Any(item => item == null))
            {
                throw new ArgumentException("Argument must not contain null", argumentName);
            }
        }

        /// <summary>
        /// Duplicates by the items' own equality.
        /// </summary>
        public static void ArgumentHasNoDuplicates<T>(IEnumerable<T> argument, string argumentName)
        {
            ArgumentIsNotNull(argument, argumentName);
            var seen = new HashSet<T>();
            foreach (var item in argument)
            {
                if (item != null && !seen.Add(item))
                {
                    throw new ArgumentException("Argument must not contain duplicates", argumentName);
                }
            }
        }

        public static void ArgumentIsNonNegative(long argument, string argumentName)
        {
            if (argument < 0)
            {
                throw new ArgumentOutOfRangeException(argumentName, argument, "Argument must not be negative");
            }
        }

        public static void ArgumentIsGreaterZero(long argument, string argumentName)
        {
            if (argument <= 0)
            {
                throw new ArgumentOutOfRangeException(argumentName, argument, "Argument must be greater than zero");
            }
        }

        /// <summary>
        /// Rejects the Unix epoch's begin (1970-01-01 UTC), the value an unset timestamp converts to.
        /// </summary>
        public static void ArgumentIsNotUnixEpochBegin(DateTime argument, string argumentName)
        {
            if (argument.ToUniversalTime() == DateTimeOffset.FromUnixTimeMilliseconds(0).UtcDateTime)
            {
                throw new ArgumentOutOfRangeException(argumentName, argument, "Argument must not be the Unix epoch's begin");
            }
        }

        /// <summary>
        /// Either both arguments are null or neither is.
        /// </summary>
        public static void ArgumentsAreAllNullOrNotNull(object argument1, object argument2, string argumentName1,
            string argumentName2)
        {
            if ((argument1 == null) != (argument2 == null))
            {
                throw new ArgumentException($"{argumentName1} and {argumentName2} must both be null or both be set",
                    argument1 == null ? argumentName1 : argumentName2);
            }
        }
    }
}
