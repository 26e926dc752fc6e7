/*
 * Replaces {name} placeholders in a string with values from a lookup function or dictionary,
 * scanning one character at a time with a SimpleLexer. Doubled braces outside a placeholder emit
 * one literal brace. Nested brace pairs inside a placeholder become part of its name. A name the
 * provider maps to null is handled by the chosen FailedLookupBehavior.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;


namespace System.Text
{


    public class StringInterpolator
    {
        public enum FailedLookupBehavior
        {
            ReturnEmptyString,
            ReturnVariableString,
            ReturnErrorMessage,
            ThrowException,
        }


        public StringInterpolator(Func<string, string> replacementProvider, FailedLookupBehavior failedLookupBehavior = FailedLookupBehavior.ReturnEmptyString) {
            // A cast integer can hold a value outside the enum, so it is rejected here. This lets
            // GetFailedLookupStringOrThrow rely on one of the four named behaviors.
            if(!Enum.GetValues(typeof(FailedLookupBehavior)).Cast<FailedLookupBehavior>().Contains(failedLookupBehavior)) {
                throw new ArgumentException($"Given failed lookup behavior `{failedLookupBehavior}' is not among the valid Enum types.", nameof(failedLookupBehavior));
            }
            ReplacementProvider = replacementProvider ?? throw new ArgumentNullException(nameof(replacementProvider));
            _FailedLookupBehavior = failedLookupBehavior;
        }

        /// <summary>
        /// A key missing from the dictionary maps to null, which Interpolate hands to the
        /// failed-lookup behavior.
        /// </summary>
        public StringInterpolator(Dictionary<string, string> replacementDictionary, FailedLookupBehavior failedLookupBehavior = FailedLookupBehavior.ReturnEmptyString)
            : this(variableName => (replacementDictionary.TryGetValue(variableName, out var value) ? (value) : (null)), failedLookupBehavior)
        {
            // The lambda reads the dictionary only when Interpolate runs, so this check still
            // comes before any lookup even though it runs after the chained constructor.
            if(replacementDictionary == null) {
                throw new ArgumentNullException(nameof(replacementDictionary));
            }
        }


        private Func<string, string> ReplacementProvider;
        private FailedLookupBehavior _FailedLookupBehavior;


        // Precondition: The FailedLookupBehavior is a valid value (from the enumerated type), as checked in the constructor.
        private string GetFailedLookupStringOrThrow(string variableName) {
            switch(_FailedLookupBehavior) {
                case FailedLookupBehavior.ReturnEmptyString:
                    return string.Empty;
                case FailedLookupBehavior.ReturnVariableString:
                    // With this setting an unknown name is put back as written, for example "{x}".
                    // The error-message form gives "!!Unknown Variable:{x}!!".
                    return "{" + variableName + "}";
                case FailedLookupBehavior.ReturnErrorMessage:
                    return $"!!Unknown Variable:{{{variableName}}}!!";
                case FailedLookupBehavior.ThrowException:
                    throw new ArgumentException($"Bad variable name: {variableName}.");
                default:
                    throw new InvalidOperationException($"Unknown FailedLookupBehavior value: {_FailedLookupBehavior}.");
            }
        }


        public string Interpolate(string str) {
            // depth counts the unmatched '{' inside the current placeholder, so only a '}' at
            // depth 0 closes it.
            int depth = 0;
            var sb = new StringBuilder();
            var lookup = new StringBuilder();
            bool lexingVariable = false;

            var lex = new SimpleLexer(str);
            while(!lex.AtEnd) {
                if(lexingVariable) {
                    // For example, "{a{b}c}" yields the variable name "a{b}c", because the inner
                    // braces move depth to 1 and back to 0.
                    if(depth == 0 && lex.Accept('}')) {
                        var variableName = lookup.ToString();
                        sb.Append(ReplacementProvider(variableName) ?? GetFailedLookupStringOrThrow(variableName));
                        lookup.Clear();
                        lexingVariable = false;
                        continue;
                    }
                    if(lex.Current == '{') {
                        ++depth;
                    } else if(lex.Current == '}') {
                        --depth;
                    }
                    lookup.Append(lex.Current);
                    lex.MoveForward();
                    continue;
                }
                if(lex.Accept('{')) {
                    if(lex.Accept('{')) {
                        sb.Append('{');
                        continue;
                    }
                    lexingVariable = true;
                    continue;
                }
                // Outside a placeholder, "}}" and a lone "}" both emit a single '}'.
                if(lex.Accept('}')) {
                    lex.Accept('}');
                    sb.Append('}');
                    continue;
                }
                {
                    sb.Append(lex.Current);
                    lex.MoveForward();
                    continue;
                }
            }

            if(lexingVariable) { // If the string ends while looking up a variable name, just swap that variable and call it done.
                // Here a null result does not go to the failed-lookup behavior, and appending a
                // null string adds nothing.
                sb.Append(ReplacementProvider(lookup.ToString()));
            }

            return sb.ToString();
        }
    }
}
