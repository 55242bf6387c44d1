namespace XAct
{
    using System;
    using System.Globalization;

    /// <summary>
    /// Extension methods to <see cref="string"/>
    /// </summary>
    public static class StringExtensions
    {
        /// <summary>
        /// Determines whether the string is null or empty.
        /// </summary>
        /// <param name="text">The text.</param>
        /// <returns></returns>
        public static bool IsNullOrEmpty(this string text)
        {
            return string.IsNullOrEmpty(text);
        }

        /// <summary>
        /// Joins the values with the separator.
        /// </summary>
        /// <param name="values">The values.</param>
        /// <param name="separator">The separator.</param>
        /// <returns></returns>
        public static string Join(string[] values, string separator)
        {
            return string.Join(separator, values);
        }

        /// <summary>
        /// Formats the string with the invariant culture.
        /// </summary>
        /// <param name="format">The format.</param>
        /// <param name="arguments">The arguments.</param>
        /// <returns></returns>
        public static string FormatStringInvariantCulture(this string format, params object[] arguments)
        {
            return string.Format(CultureInfo.InvariantCulture, format, arguments);
        }

        /// <summary>
        /// Formats the string with the culture in which exceptions and traces are written:
        /// the invariant culture, so that logs read the same on every machine.
        /// </summary>
        /// <param name="format">The format.</param>
        /// <param name="arguments">The arguments.</param>
        /// <returns></returns>
        public static string FormatStringExceptionCulture(this string format, params object[] arguments)
        {
            return format.FormatStringInvariantCulture(arguments);
        }

        /// <summary>
        /// Formats the string with the current culture.
        /// </summary>
        /// <param name="format">The format.</param>
        /// <param name="arguments">The arguments.</param>
        /// <returns></returns>
        public static string FormatStringCurrentCulture(this string format, params object[] arguments)
        {
            return string.Format(CultureInfo.CurrentCulture, format, arguments);
        }

        /// <summary>
        /// Throws an <see cref="ArgumentException"/> if the string is null or empty.
        /// </summary>
        /// <param name="text">The text.</param>
        /// <param name="argumentName">Name of the argument.</param>
        /// <param name="message">The message.</param>
        /// <exception cref="ArgumentException">The string is null or empty.</exception>
        public static void ValidateIsNotNullOrEmpty(this string text, string argumentName, string message)
        {
            if (text.IsNullOrEmpty())
            {
                throw new ArgumentException(message, argumentName);
            }
        }
    }
}
