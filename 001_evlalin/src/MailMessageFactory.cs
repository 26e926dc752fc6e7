/*
 * Builds MailMessage objects from subject and body templates. Addresses are collected in three
 * lists, added directly or read from settings through Access, and Create copies them into a new
 * message with duplicates removed. Variables are registered as providers; Create hands
 * StringInterpolator a callback that asks the providers in registration order and takes the first
 * non-null answer. When the body is HTML, substituted values are HTML-encoded. An enumerable
 * variable repeats a sub-template for each item, and each item's own properties serve as variables
 * there. The caller owns and must dispose the returned message.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Mail;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;

namespace evlalin
{
    public class MailMessageFactory
    {
        /// <summary>
        /// Required; LoadAddressesFromSettingsRoot builds a Config over it to read the address
        /// settings.
        /// </summary>
        public Access Access { get; }

        /// <summary>
        /// When false, the subject is used verbatim with no variable substitution; the body has the
        /// matching switch.
        /// </summary>
        public bool InterpolateSubject { get; set; } = true;
        public bool InterpolateBody { get; set; } = true;

        /// <summary>
        /// Passed to every interpolator, including the nested ones that render enumerable
        /// variables.
        /// </summary>
        public StringInterpolator.FailedLookupBehavior FailedVariableLookupBehavior { get; set; } = StringInterpolator.FailedLookupBehavior.ReturnEmptyString;

        /// <summary>
        /// Receives FormatException for unparsable addresses read from settings. If it is set to
        /// null, those errors are dropped without notice.
        /// </summary>
        public Action<Exception> ExceptionHandler { get; set; } = (exception) =>
        {
            Console.WriteLine(string.Format("MailMessageFactory Exception: {0}", exception.Message));
        };

        /// <summary>
        /// Order matters: the first provider that returns non-null wins, so an earlier variable
        /// shadows a later one with the same key.
        /// </summary>
        private readonly List<VariableProvider> VariableProviders = new List<VariableProvider>();

        public MailMessageFactory(Access access)
        {
            Access = access ?? throw new ArgumentNullException(nameof(access));
        }

        /// <summary>
        /// isHtml is captured for the whole callback, so one callback encodes either all values or
        /// none. A null return means that no provider recognised the name.
        /// </summary>
        private static Func<string, string> GetVariableProviderCallback(IEnumerable<VariableProvider> variableProviders, bool isHtml)
        {
            return (variableName) =>
            {
                foreach (var provider in variableProviders)
                {
                    var result = provider.ProvideValue(variableName, isHtml);
                    if (result != null) return result;
                }
                return null;
            };
        }

        #region Addresses
        /// <summary>
        /// The addresses to which the mail will be sent.
        /// </summary>
        public readonly List<MailAddress> ToAddresses = new List<MailAddress>();
        /// <summary>
        /// The addresses on the CC line.
        /// </summary>
        public readonly List<MailAddress> CcAddresses = new List<MailAddress>();
        /// <summary>
        /// The addresses on the BCC line.
        /// </summary>
        public readonly List<MailAddress> BccAddresses = new List<MailAddress>();

        /// <summary>
        /// Adds a string as an address on the TO line.
        /// </summary>
        public void AddToAddress(string mailAddress) => AddToAddress(new MailAddress(mailAddress));

        /// <summary>
        /// Adds an <see cref="MailAddress"/> as an address on the TO line.
        /// </summary>
        public void AddToAddress(MailAddress mailAddress) => ToAddresses.Add(mailAddress ?? throw new ArgumentNullException(nameof(mailAddress)));

        /// <summary>
        /// Adds a string as an address on the CC line.
        /// </summary>
        public void AddCcAddress(string mailAddress) => AddCcAddress(new MailAddress(mailAddress));

        /// <summary>
        /// Adds an <see cref="MailAddress"/> as an address on the CC line.
        /// </summary>
        public void AddCcAddress(MailAddress mailAddress) => CcAddresses.Add(mailAddress ?? throw new ArgumentNullException(nameof(mailAddress)));

        /// <summary>
        /// Adds a string as an address on the BCC line.
        /// </summary>
        public void AddBccAddress(string mailAddress) => AddBccAddress(new MailAddress(mailAddress));

        /// <summary>
        /// Adds an <see cref="MailAddress"/> as an address on the BCC line.
        /// </summary>
        public void AddBccAddress(MailAddress mailAddress) => BccAddresses.Add(mailAddress ?? throw new ArgumentNullException(nameof(mailAddress)));

        /// <summary>
        /// Loads mail addresses from settings with the following suffixes to <paramref name="settingsRoot"/>:
        /// </summary>
        /// <param name="settingsRoot">
        ///   <c>.to</c>: semi-colon (and comma, pipe, space and forward-slash) separated <see cref="MailAddress"/> strings
        /// </param>
        /// <param name="settingsRoot">
        ///   <c>.cc</c>: semi-colon (and comma, pipe, space and forward-slash) separated <see cref="MailAddress"/> strings
        /// </param>
        /// <param name="settingsRoot">
        ///   <c>.bcc</c>: semi-colon (and comma, pipe, space and forward-slash) separated <see cref="MailAddress"/> strings
        /// </param>
        /// <remarks>
        /// These addresses are added to any existing addresses.
        /// </remarks>
        public async Task LoadAddressesFromSettingsRoot(string settingsRoot)
        {
            // Reads three settings named after the root, e.g. a root of mail.alerts reads
            // mail.alerts.to, mail.alerts.cc and mail.alerts.bcc. The results are appended, so
            // repeated calls pile up entries until Create removes duplicates.
            var config = new Config(Access);
            ToAddresses.AddRange(LoadAddresses(await config.GetNoThrow($"{settingsRoot}.to")));
            CcAddresses.AddRange(LoadAddresses(await config.GetNoThrow($"{settingsRoot}.cc")));
            BccAddresses.AddRange(LoadAddresses(await config.GetNoThrow($"{settingsRoot}.bcc")));
        }

        private IEnumerable<MailAddress> LoadAddresses(string addresses)
        {
            var results = new List<MailAddress>();
            // A missing or blank setting yields no addresses rather than an error.
            if (string.IsNullOrWhiteSpace(addresses)) return results;
            foreach (var value in addresses.Split(',', ';', '|', ' ', '/'))
            {
                if (!string.IsNullOrWhiteSpace(value))
                {
                    try
                    {
                        // A bad entry is reported and skipped while the remaining entries still
                        // load.
                        results.Add(new MailAddress(value));
                    }
                    catch (FormatException e)
                    {
                        ExceptionHandler?.Invoke(e);
                    }
                }
            }
            return results;
        }
        #endregion // Addresses

        #region Variables
        /// <summary>
        /// Add a single variable from a string to a string
        /// </summary>
        public void AddVariable(string key, string value)
        {
            if (key == null) throw new ArgumentNullException(nameof(key));
            if (value == null) throw new ArgumentNullException(nameof(value));
            // The value is stored as given; encoding is decided at Create time by whether the body
            // is HTML.
            VariableProviders.Add(new SimpleVariableProvider(this, key, value));
        }

        /// <summary>
        /// Add a single variable from an object to a string (ToString method is called on the object)
        /// </summary>
        public void AddFormattableVariable(string key, object value)
        {
            if (key == null) throw new ArgumentNullException(nameof(key));
            // Although value is not checked here, a null value still throws ArgumentNullException
            // from the provider's constructor.
            VariableProviders.Add(new FormattableVariableProvider(this, key, value));
        }

        /// <summary>
        /// Add a list of variables from any IEnumerable to a string
        /// </summary>
        public void AddEnumerableVariable(string key, IEnumerable values)
        {
            if (key == null) throw new ArgumentNullException(nameof(key));
            if (values == null) throw new ArgumentNullException(nameof(values));
            VariableProviders.Add(new EnumerableVariableProvider(this, key, values));
        }

        /// <summary>
        /// Behaves exactly like AddVariable, because HTML encoding already happens automatically
        /// for HTML bodies.
        /// </summary>
        [Obsolete] // This does nothing
        public void AddVariableHtmlEncoded(string key, string value)
        {
            AddVariable(key, value);
        }
        #endregion // Variables

        #region Contents
        /// <summary>
        /// Creates a MailMessage from the supplied subject and body parameters
        /// </summary>
        public MailMessage Create(string subject, string body, bool? isHtml = null)
        {
            // All four checks run before a message is created, so bad input leaves nothing to
            // dispose.
            if (subject == null) throw new ArgumentNullException(nameof(subject));
            if (string.IsNullOrWhiteSpace(subject)) throw new ArgumentException("`subject' cannot be empty or white-space.", nameof(subject));
            if (body == null) throw new ArgumentNullException(nameof(body));
            if (string.IsNullOrWhiteSpace(body)) throw new ArgumentException("`body' cannot be empty or white-space.", nameof(body));

            var config = new Config(Access);

            // On success the caller takes ownership; on any failure the message is disposed and
            // the original exception is rethrown.
            var message = new MailMessage();
            try
            {
                // Distinct drops repeated addresses within each line, but the same address can
                // still appear on more than one line.
                foreach (var address in ToAddresses.Distinct()) message.To.Add(address);
                foreach (var address in CcAddresses.Distinct()) message.CC.Add(address);
                foreach (var address in BccAddresses.Distinct()) message.Bcc.Add(address);

                string finalSubject;

                // The subject is always interpolated with isHtml false, so its values are never
                // HTML-encoded.
                if (InterpolateSubject)
                    finalSubject = new StringInterpolator(GetVariableProviderCallback(VariableProviders, false), FailedVariableLookupBehavior).Interpolate(subject).CoalesceWhiteSpace("No Subject");
                else
                    finalSubject = subject;

                // An explicit isHtml wins over detection, and the result drives both the encoding
                // of the body values and IsBodyHtml.
                var finalIsHtml = isHtml ?? BodyIsHtml(body);

                string finalBody;

                if (InterpolateBody)
                    finalBody = new StringInterpolator(GetVariableProviderCallback(VariableProviders, finalIsHtml), FailedVariableLookupBehavior).Interpolate(body).CoalesceWhiteSpace("No Body");
                else
                    finalBody = body;

                message.Subject = finalSubject;
                message.Body = finalBody;
                message.IsBodyHtml = finalIsHtml;
                return message;
            }
            catch
            {
                message.Dispose();
                throw;
            }
        }

        /// <summary>
        /// Uses the supplied subject, reads the body from the specified manifest resource and returns a MailMessage
        /// </summary>
        public MailMessage CreateFromManifestResource(string subject, Assembly assembly, string bodyResourceName, bool? isHtml = null)
        {
            if (assembly == null) throw new ArgumentNullException(nameof(assembly));
            if (bodyResourceName == null) throw new ArgumentNullException(nameof(bodyResourceName));

            var resources = assembly.GetManifestResourceNames();

            using (var stream = assembly.GetManifestResourceStream(bodyResourceName))
            {
                // GetManifestResourceStream returns null for an unknown name, which is turned into
                // an ArgumentException here.
                if (stream == null) throw new ArgumentException($"No such resource in the assembly {assembly.FullName} at the location {bodyResourceName}.");
                // The true argument lets the reader detect the encoding from a byte order mark.
                // The subject is validated later, inside Create.
                using (StreamReader sr = new StreamReader(stream, true))
                {
                    return Create(subject, sr.ReadToEnd(), isHtml);
                }
            }
        }

        private bool BodyIsHtml(string bodyText)
        {
            // Case-insensitive, so a body starting with "<html>" counts as HTML.
            var htmlIndex = bodyText.IndexOf("<HTML", StringComparison.OrdinalIgnoreCase);
            var doctypeIndex = bodyText.IndexOf("<!DOCTYPE html", StringComparison.OrdinalIgnoreCase);
            // The marker must begin within the first 256 characters, e.g. "<!DOCTYPE html" at
            // index 0 is HTML but at index 300 is not.
            return (htmlIndex >= 0 && htmlIndex < 256) || (doctypeIndex >= 0 && doctypeIndex < 256);
        }
        #endregion // Contents

        #region Variable Providers
        /// <summary>
        /// Each provider answers one lookup or returns null. Factory gives enumerable providers
        /// access to the factory's providers and lookup behaviour.
        /// </summary>
        private abstract class VariableProvider
        {
            public readonly MailMessageFactory Factory;
            public abstract string ProvideValue(string variableName, bool isHtml);

            public VariableProvider(MailMessageFactory factory)
            {
                Factory = factory ?? throw new ArgumentNullException(nameof(factory));
            }
        }
        private class SimpleVariableProvider : VariableProvider
        {
            public string Name { get; }
            public string Value { get; }
            
            public SimpleVariableProvider(MailMessageFactory factory, string name, string value) : base(factory)
            {
                Name = name ?? throw new ArgumentNullException(nameof(name));
                Value = value ?? throw new ArgumentNullException(nameof(value));
            }

            public override string ProvideValue(string variableName, bool isHtml)
            {
                // Both names are trimmed and compared case-insensitively, so a variable written as
                // " Name " matches a key of "name".
                if (Name.Trim().Equals(variableName?.Trim(), StringComparison.OrdinalIgnoreCase))
                {
                    if (isHtml) return WebUtility.HtmlEncode(Value);
                    return Value;
                }
                return null;
            }
        }
        private class FormattableVariableProvider : VariableProvider
        {
            public string Name { get; }
            public object Value { get; }

            public FormattableVariableProvider(MailMessageFactory factory, string name, object value) : base(factory)
            {
                Name = name ?? throw new ArgumentNullException(nameof(name));
                Value = value ?? throw new ArgumentNullException(nameof(value));
            }

            public override string ProvideValue(string variableName, bool isHtml)
            {
                string name;
                string formatSpecifier;

                // A name with a colon is split into a name and a format specifier, e.g. "Total:C2"
                // renders the value through string.Format with "{0:C2}".
                if (variableName.Contains(":"))
                {
                    (name, formatSpecifier) = variableName.Split2(":");
                }
                else
                {
                    name = variableName;
                    formatSpecifier = "";
                }

                // Unlike the simple provider, the name is not trimmed before the case-insensitive
                // comparison.
                if (!Name.Equals(name, StringComparison.OrdinalIgnoreCase)) return null;

                string result;

                if (string.IsNullOrEmpty(formatSpecifier))
                {
                    result = Value?.ToString() ?? "";
                }
                else
                {
                    try
                    {
                        // A specifier the value cannot handle throws FormatException, and the
                        // catch falls back to plain ToString.
                        result = string.Format("{0:" + formatSpecifier + "}", Value);
                    }
                    catch
                    {
                        result = Value?.ToString() ?? "";
                    }
                }

                if (isHtml) return WebUtility.HtmlEncode(result);
                return result;
            }
        }
        /// <summary>
        /// Handles variables written as the name, one whitespace character, then a sub-template
        /// that is rendered once per item and concatenated.
        /// </summary>
        private class EnumerableVariableProvider : VariableProvider
        {
            public string Name { get; }
            public IEnumerable Values { get; }

            public EnumerableVariableProvider(MailMessageFactory factory, string name, IEnumerable values) : base(factory)
            {
                Name = name ?? throw new ArgumentNullException(nameof(name));
                Values = values ?? Enumerable.Empty<object>();
            }

            public override string ProvideValue(string variableName, bool isHtml)
            {
                // StartsWith here is case-sensitive, unlike the other providers, and the
                // whitespace check stops a name such as Row from matching RowCount.
                if (variableName.StartsWith(Name) && variableName.Length > Name.Length && Char.IsWhiteSpace(variableName[Name.Length]))
                {
                    var bob = new StringBuilder();
                    foreach (var value in Values)
                    {
                        var type = value?.GetType();
                        // Null items are skipped and produce no output.
                        if (type == null) continue;
                        // The item's own properties come first, so they shadow factory variables
                        // of the same name. Union removes providers that appear in both sequences.
                        var interpolator = new StringInterpolator(GetVariableProviderCallback(Factory.GetVariableProvidersForObject(type, value).Union(Factory.VariableProviders), isHtml), Factory.FailedVariableLookupBehavior);
                        // The sub-template keeps its leading whitespace character, e.g. "Rows X"
                        // renders " X" for each item.
                        bob.Append(interpolator.Interpolate(variableName.Substring(Name.Length)));
                    }
                    return bob.ToString();
                }
                return null;
            }
        }

        /// <summary>
        /// Turns each readable, non-indexed property with a non-null value into a provider named
        /// after the property. Strings count as single values, while other enumerables become
        /// nested repeatable variables.
        /// </summary>
        private IEnumerable<VariableProvider> GetVariableProvidersForObject(Type type, object obj)
        {
            var result = new List<VariableProvider>();
            foreach (var prop in type.GetProperties())
            {
                if (prop.CanRead == false || prop.GetIndexParameters().Length > 0) continue;
                var value = prop.GetValue(obj);
                // Null values are skipped because FormattableVariableProvider rejects null.
                if (value == null) continue;
                if (typeof(IEnumerable).IsAssignableFrom(value.GetType()) && value.GetType() != typeof(string))
                {
                    result.Add(new EnumerableVariableProvider(this, prop.Name, (IEnumerable)value));
                }
                else
                {
                    result.Add(new FormattableVariableProvider(this, prop.Name, value));
                }
            }
            return result;
        }
        #endregion // Variable Providers
    }
}
