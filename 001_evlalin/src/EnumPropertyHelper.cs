using System;
using System.Linq;
using System.Runtime.CompilerServices;

namespace evlalin
{
    /// <summary>
    /// Defines a static utility class to help parse and set property values that 
    /// come from enum types. This will help us reduce the amount of repeated code
    /// that is required to have strongly-typed properties with backing fields that
    /// are serialized to the database.
    /// </summary>
    /// <remarks>
    /// This class will be useful until C# adds "static generic extension methods"
    /// as a language feature, which may never happen.
    /// </remarks>
    public static class EnumPropertyHelper
    {
        /// <summary>
        /// Parses <paramref name="value"/> into an enum of type <typeparamref name="T"/>.
        /// An exception is thrown if <paramref name="value"/> does not represent a valid
        /// enum value.
        /// </summary>
        /// <typeparam name="T">Enum type.</typeparam>
        /// <param name="value">Enum value.</param>
        /// <param name="propertyName">
        /// The name of the property for which enum is being parsed. This value is used
        /// in the error message if an exception is thrown.
        /// </param>
        /// <returns><paramref name="value"/> as a value of type <typeparamref name="T"/></returns>
        /// <exception cref="InvalidOperationException">
        /// Thrown if <paramref name="value"/> is not a valid enum value.
        /// </exception>
        public static T ParseOrThrow<T>(string value, [CallerMemberName] string propertyName=null) where T : struct
        {
            // Matching ignores case, and numeric strings also parse, even for numbers that are not
            // declared members.
            if (Enum.TryParse(value, true, out T parsed)) return parsed;
            // The message lists every member name so the allowed values appear in the error.
            throw new InvalidOperationException(
                $"Cannot parse property `{propertyName}'. Value `{value}' is not among enum types {string.Join(", ", Enum.GetNames(typeof(T)))}."
            );
        }

        /// <summary>
        /// Parses a string into an enum, returning <c>null</c> if the string is not
        /// a valid enum value.
        /// </summary>
        /// <typeparam name="T">Enum type.</typeparam>
        /// <param name="value">Enum value.</param>
        /// <param name="propertyName">
        /// The name of the property for which enum is being parsed.
        /// </param>
        /// <returns>
        /// <paramref name="value"/> as a non-null <typeparamref name="T"/> if valid,
        /// or <c>null</c> otherwise.
        /// </returns>
        public static T? ParseOrNull<T>(string value, [CallerMemberName] string propertyName=null) where T : struct
        {
            // propertyName is not used here; it only keeps the signature the same as ParseOrThrow.
            if (Enum.TryParse(value, true, out T parsed))
                return parsed;
            return null;
        }

        /// <summary>
        /// Checks to ensure enum <paramref name="value"/> represents a valid value. If not,
        /// an exception is thrown, otherwise the value is converted into a string and
        /// returned.
        /// </summary>
        /// <typeparam name="T">Enum type.</typeparam>
        /// <param name="value">Enum value or cast from an integer value.</param>
        /// <param name="propertyName">
        /// Name of the value with which <paramref name="value"/> is being set. This value
        /// is only used to construct the error message if an exception is thrown.
        /// </param>
        /// <returns><paramref name="value"/> as a string.</returns>
        /// <exception cref="ArgumentException">
        /// Thrown if <paramref name="value"/> is not a valid enum member.
        /// </exception>
        public static string TrySet<T>(T value, [CallerMemberName] string propertyName=null) where T : struct
        {
            // Unlike parsing, this rejects any value that is not a declared member, including flag
            // combinations such as A | B.
            if (!Enum.GetValues(typeof(T)).Cast<T>().Contains(value))
                throw new ArgumentException($"Invalid value for `{propertyName}': {value}.");
            // The member name is returned, which ParseOrThrow and ParseOrNull read back.
            return value.ToString();
        }
    }
}
