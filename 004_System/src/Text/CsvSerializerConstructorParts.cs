using System.Linq.Expressions;

namespace System.Text
{
    /// <summary>
    /// Describes an extra column for a record, with its name, type and a getter that reads the
    /// value from a record.
    /// </summary>
    public interface ICsvExtraProperty<TypeOfPrimary>
    {
        string Name { get; }

        Type PropertyType { get; }

        bool DefinesGet { get; }

        object Get(TypeOfPrimary primary);
    }

    /// <summary>
    /// Controls when fields are wrapped in quotes while writing CSV.
    /// </summary>
    public enum CsvQuotingMode
    {
        /// <summary>
        /// Every field should be quoted
        /// </summary>
        All,
        /// <summary>
        /// Every string field should be quoted, except empty strings (but non-field-delimiter symbols will still be escaped in them)
        /// </summary>
        AllNonEmptyFields,
        /// <summary>
        /// Fields should be quoted when in danger of being misinterpreted; used when writing Microsoft-style CSV files
        /// </summary>
        OnlyWhenNecessary,
        /// <summary>
        /// Prevent all quoting, but will still escape if a quote is actually found; used when writing Unix-style CSV files
        /// </summary>
        Never,
        /// <summary>
        /// Never put quotes around any field, and remove all delimiter symbols
        /// </summary>
        Sanitize
    }

    /// <summary>
    /// Marks a column needing special handling, such as an enum.
    /// </summary>
    public enum CsvSpecialType
    {
        None, 
        Enum,
    }
}
