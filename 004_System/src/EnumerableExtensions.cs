/*
 * LINQ helpers that replace the standard empty-sequence behavior with a chosen fallback: a freshly
 * created T, an exception carrying the caller's member, file and line, zero, or default. The
 * FirstOrFail and LastOrFail overloads without an explicit exception let the compiler fill the
 * caller parameters and hand them to FirstOrFailException or LastOrFailException, whose messages
 * report them. Many of these methods call Count() and then First, Last or Max, so the source is
 * enumerated twice.
 */
namespace System
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;

    public static class EnumerableExtensions
    {

        /// <summary>
        /// A null first element, or the null default of an empty source, is replaced by a new
        /// instance from Activator, which needs T to have a public parameterless constructor.
        /// </summary>
        public static T FirstOne<T>(this IEnumerable<T> source)
        {
            var result = source.FirstOrDefault();
            if (result == null)
                result = Activator.CreateInstance<T>();
            return result;
        }

        /// <summary>
        /// Same fallback, applied when no element matches the predicate.
        /// </summary>
        public static T FirstOne<T>(this IEnumerable<T> source, Func<T, bool> predicate)
        {
            var result = source.FirstOrDefault(predicate);
            if (result == null)
                result = Activator.CreateInstance<T>();
            return result;
        }

        /// <summary>
        /// The compiler fills these parameters at the call site; -1 and null are the defaults that
        /// the exception message reports as unknown.
        /// </summary>
        public static TSource FirstOrFail<TSource>(
            this IEnumerable<TSource> source,
            [System.Runtime.CompilerServices.CallerLineNumber] int callerLineNumber = -1,
            [System.Runtime.CompilerServices.CallerMemberName] string callerMemberName = null,
            [System.Runtime.CompilerServices.CallerFilePath] string callerFilePath = null)
        {
            return FirstOrFail<TSource>(source,
                new FirstOrFailException(
                    callerLineNumber,
                    callerMemberName,
                    callerFilePath));
        }

        public static TSource FirstOrFail<TSource>(this IEnumerable<TSource> source, Exception exceptionUponFailure)
        {
            if (source == null)
                throw new ArgumentNullException(nameof(source));
            // If the source is empty and the supplied exception is null, the nested throw raises
            // an ArgumentNullException naming it instead.
            if (source.Count() == 0)
                throw exceptionUponFailure ?? throw new ArgumentNullException(nameof(exceptionUponFailure));

            return source.First();
        }

        public static TSource FirstOrFail<TSource>(
            this IEnumerable<TSource> source,
            Func<TSource, bool> predicate,
            [System.Runtime.CompilerServices.CallerLineNumber] int callerLineNumber = -1,
            [System.Runtime.CompilerServices.CallerMemberName] string callerMemberName = null,
            [System.Runtime.CompilerServices.CallerFilePath] string callerFilePath = null)
        {
            if (source == null)
                throw new ArgumentNullException(nameof(source));
            if (predicate == null)
                throw new ArgumentNullException(nameof(predicate));

            if (source.Count() == 0)
                throw new FirstOrFailException(
                    callerLineNumber,
                    callerMemberName,
                    callerFilePath);

            return source.First(predicate);
        }


        /// <summary>
        /// Mirrors the FirstOrFail overload above, ending with Last and LastOrFailException.
        /// </summary>
        public static TSource LastOrFail<TSource>(
            this IEnumerable<TSource> source,
            [System.Runtime.CompilerServices.CallerLineNumber] int callerLineNumber = -1,
            [System.Runtime.CompilerServices.CallerMemberName] string callerMemberName = null,
            [System.Runtime.CompilerServices.CallerFilePath] string callerFilePath = null)
        {
            return LastOrFail<TSource>(source,
                new LastOrFailException(
                    callerLineNumber,
                    callerMemberName,
                    callerFilePath));
        }

        public static TSource LastOrFail<TSource>(this IEnumerable<TSource> source, Exception exceptionUponFailure)
        {
            if (source == null)
                throw new ArgumentNullException(nameof(source));
            if (source.Count() == 0)
                throw exceptionUponFailure ?? throw new ArgumentNullException(nameof(exceptionUponFailure));

            return source.Last();
        }

        public static TSource LastOrFail<TSource>(
            this IEnumerable<TSource> source,
            Func<TSource, bool> predicate,
            [System.Runtime.CompilerServices.CallerLineNumber] int callerLineNumber = -1,
            [System.Runtime.CompilerServices.CallerMemberName] string callerMemberName = null,
            [System.Runtime.CompilerServices.CallerFilePath] string callerFilePath = null)
        {
            if (source == null)
                throw new ArgumentNullException(nameof(source));
            if (predicate == null)
                throw new ArgumentNullException(nameof(predicate));

            if (source.Count() == 0)
                throw new LastOrFailException(
                    callerLineNumber,
                    callerMemberName,
                    callerFilePath);

            return source.Last(predicate);
        }


        /// <summary>
        /// Returns 0 for an empty source where Max would throw InvalidOperationException; items
        /// whose selected values are 4 and 9 give 9, no items give 0.
        /// </summary>
        public static int Maximum<TSource>(this IEnumerable<TSource> source, Func<TSource, int> selector)
        {
            if (source.Count() == 0)
                return 0;
            return source.Max(selector);
        }

        public static short Maximum<TSource>(this IEnumerable<TSource> source, Func<TSource, short> selector)
        {
            if (source.Count() == 0)
                return 0;
            return source.Max(selector);
        }

        public static decimal Maximum<TSource>(this IEnumerable<TSource> source, Func<TSource, decimal> selector)
        {
            if (source.Count() == 0)
                return 0;
            return source.Max(selector);
        }


        /// <summary>
        /// Returns the greatest value produced by <paramref name="selector"/>, or the default value if the source has no items.
        /// </summary>
        public static TResult MaxOrDefault<TSource, TResult>(this IEnumerable<TSource> source, Func<TSource, TResult> selector)
        {
            if (source == null)
                throw new ArgumentNullException(nameof(source));
            if (selector == null)
                throw new ArgumentNullException(nameof(selector));

            // Any() stops at the first element; an empty source with an int selector returns 0,
            // with a string selector null.
            if (source.Any())
                return source.Max(selector);
            else
                return default(TResult);
        }

        /// <summary>
        /// Returns the smallest value produced by <paramref name="selector"/>, or the default value if the source has no items.
        /// </summary>
        public static TResult MinOrDefault<TSource, TResult>(this IEnumerable<TSource> source, Func<TSource, TResult> selector)
        {
            if (source == null)
                throw new ArgumentNullException(nameof(source));
            if (selector == null)
                throw new ArgumentNullException(nameof(selector));

            if (source.Any())
                return source.Min(selector);
            else
                return default(TResult);
        }



        /// <summary>
        /// Looks up a public property by name through reflection and compares its boxed value with
        /// Equals, so Find("Id", 5) matches an int Id of 5 but not a long Id of 5. When nothing
        /// matches, a new T is created as in FirstOne.
        /// </summary>
        public static T Find<T>(this IEnumerable<T> source, string propertyName, object value)
        {
            var pi = typeof(T).GetRuntimeProperty(propertyName);
            foreach (var item in source)
            {
                if (pi.GetValue(item).Equals(value))
                {
                    return item;
                }
            }
            return Activator.CreateInstance<T>();
        }

        /// <summary>
        /// Accumulates into an existing entry: adding 2 and then 3 under key "a" leaves 5.
        /// </summary>
        public static void AddTo<TKey>(this Dictionary<TKey, decimal> source, TKey key, decimal value)
        {
            if (source.ContainsKey(key))
                source[key] += value;
            else
                source.Add(key, value);
        }



        public static T FirstOrDefault<T>(this IEnumerable<T> source, IEqualityComparer<T> comparer, T likeObject)
        {
            if (source == null)
                throw new ArgumentNullException(nameof(source));
            if (comparer == null)
                throw new ArgumentNullException(nameof(comparer));

            // Returns default(T) when no element is equal to likeObject under the comparer.
            return source.FirstOrDefault(obj => comparer.Equals(obj, likeObject));
        }

        /// <summary>
        /// Returns a specified number of contiguous elements from the end of a sequence.
        /// </summary>
        /// <remarks>
        /// This implementation doesn't exclusively use deferred execution, either.
        /// TakeLast first *realizes* `source` (using `.Count()`).
        /// </remarks>
        public static IEnumerable<T> TakeLast<T>(this IEnumerable<T> source, int count)
        {
            if (source == null)
                throw new ArgumentNullException(nameof(source));
            if (count < 0)
                throw new ArgumentException("`count' must be non-negative.", nameof(count));

            // With five items and count 3 this skips 2; a count larger than the length skips 0 and
            // returns every item.
            return source.Skip(Math.Max(0, source.Count() - count));
        }

    }
}
