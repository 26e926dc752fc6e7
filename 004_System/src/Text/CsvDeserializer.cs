using System;
using System.Collections.Generic;
using System.Reflection;
using System.Linq;

namespace System.Text
{
    /// <summary>
    /// use `PopulateProperties' to convert (or create) a list of `Dictionary<string, object>' and use `ConvertToObjects' to create object of defined-type using 
    /// the previously generated `Dictionary<string, object>'
    /// </summary>
    public class CsvDeserializer<T>
        : CsvTypedSerializationBase<T>
    {
        /// <summary>
        /// when enabled, if the value is `null' and the nullability is defined, its nullable alternative is used
        /// </summary>
        public bool NullablityMismatchCoalescant { get; set; }

        /// <summary>
        /// Set once by ConsumeHeaderRow; its presence marks the header as read and blocks a second
        /// header.
        /// </summary>
        private CsvHeaderIndexer Indexer;
        private CsvParser BoundParser;

        public CsvDeserializer(params ICsvExtraProperty<T>[] extraProperties) : this(extraProperties as IEnumerable<ICsvExtraProperty<T>>)
        {
        }

        public CsvDeserializer(IEnumerable<ICsvExtraProperty<T>> extraProperties) : base(extraProperties)
        {
        }

        /// <summary>
        /// bind the given `CsvParser' object to this deserializer
        /// </summary>
        /// <returns>this object for chaining method calls</returns>
        public CsvDeserializer<T> Bind(CsvParser parser)
        {
            this.BoundParser = parser ?? throw new ArgumentNullException(nameof(parser));
            return this;
        }

        /// <summary>
        /// read the first row from the bound `CsvParser'
        /// </summary>
        /// <remarks>
        /// method will throw upon failure of finding the header row
        /// </remarks>
        public void ParseHeaderRow()
        {
            if (BoundParser == null)
            {
                throw new InvalidOperationException("no CsvParser is bound to this deserializer");
            }

            if (!BoundParser.NextRow(out List<string> row))
            {
                throw new InvalidOperationException("could not read header: no remaining rows");
            }

            ConsumeHeaderRow(row);
        }

        /// <summary>
        /// consume the next row, or throw an InvalidOperationException if the header given to this deserializer is invalid for the current reader position
        /// </summary>
        /// <remarks>
        /// `ParseHeaderRow' must be invoked before this method
        /// </remarks>
        /// <returns>false when there is no more remaining rows</returns>
        public bool ParseRow(out T obj)
        {
            return ParseRow(out obj, out Dictionary<string, object> extraProperties);
        }

        public bool ParseRow(out T obj, out Dictionary<string, object> extraProperties)
        {
            if (BoundParser == null)
            {
                throw new InvalidOperationException("no CsvParser is bound to this deserializer");
            }

            if (BoundParser.NextRow(out List<string> row) == false)
            {
                obj = default(T);
                extraProperties = null;
                return false;
            }

            extraProperties = new Dictionary<string, object>();
            string extraPropStringValue;

            // Every extra property gets a key in the dictionary, with null when its column is
            // absent.
            foreach (ICsvExtraProperty<T> extraProp in ExtraProperties)
            {
                extraPropStringValue = Indexer.Get(row, GetExtraPropertyHeaderName(extraProp), null);
                if (extraPropStringValue != null)
                {
                    extraProperties[extraProp.Name] = CsvUtils.StringToValue(extraPropStringValue, extraProp.PropertyType);
                }
                else
                {
                    extraProperties[extraProp.Name] = null;
                }
            }

            obj = ConsumeRow(row);
            return true;
        }

        /// <summary>
        /// read all of the remaining rows, invoking the given `consumer' after each row read
        /// </summary>
        /// <remarks>
        /// the same behaviour as `ConsumeRow' applies for this method: an exception is raised when the `ParseHeaderRow()' has not been invoked before this method
        /// </remarks>
        /// <param name="readHeader">read the first line as a header row for the properties before reading each row</param>
        /// <returns>number of rows being successfully read</returns>
        public long ParseAll(Action<T, Dictionary<string, object>> consumer, bool readHeader = true)
        {
            if (consumer == null)
            {
                throw new ArgumentNullException(nameof(consumer));
            }
            if (BoundParser == null)
            {
                throw new InvalidOperationException("no CsvParser is bound to this deserializer");
            }

            // With readHeader false, a header must already have been consumed, or ConsumeRow
            // throws on the first row.
            if (readHeader) ParseHeaderRow();

            long numOfRowsRead = 0;
            while (ParseRow(out T obj, out Dictionary<string, object> extraProperties))
            {
                consumer.Invoke(obj, extraProperties);
                ++numOfRowsRead;
            }

            return numOfRowsRead;
        }

        /// <summary>
        /// read all of the remaining rows, invoking the given `consumer' after each row read
        /// </summary>
        /// <remarks>
        /// the same behaviour as `ConsumeRow' applies for this method: an exception is raised when the `ParseHeaderRow()' has not been invoked before this method
        /// </remarks>
        /// <param name="readHeader">read the first line as a header row for the properties before reading each row</param>
        /// <returns>number of rows being successfully read</returns>
        public long ParseAll(Action<T> consumer, bool readHeader = true)
        {
            if (consumer == null)
            {
                throw new ArgumentNullException(nameof(consumer));
            }

            return ParseAll((T obj, Dictionary<string, object> extraProperties) =>
            {
                consumer.Invoke(obj);
            }, readHeader);
        }

        /// <summary>
        /// interpret the given data as a header line for an upcoming CSV string and bind this object to it
        /// </summary>
        /// <remarks>
        /// this enables a header record to be given externally rather than being included in the CSV data (though including the header record in the data is unaffected by this method)
        /// </remarks>
        /// <param name="row">a collection of properties representing the header record</param>
        /// <exception cref="ArgumentNullException"/>
        public void ConsumeHeaderRow(List<string> row)
        {
            // A header can be given only once per instance, so a new deserializer is needed for
            // each file.
            if (Indexer != null)
            {
                throw new InvalidOperationException("cannot invoke `ReadHeaderRow' upon the same CsvDeserializer object more than once");
            }

            Indexer = new CsvHeaderIndexer(row, false);
        }

        /// <summary>
        /// create an object of the predefined type using the given `row'
        /// </summary>
        /// <remarks>
        /// when there exist more than one properties, Func<object, object> for properties with the same name, the only the last one is read
        /// </remarks>
        /// <param name="row">column values</param>
        /// <returns>a typed object populated using the given `row' which contains a collection of column values</returns>
        /// <exception cref="InvalidOperationException"/>
        /// <exception cref="ArgumentNullException"/>
        public T ConsumeRow(List<string> row)
        {
            if (Indexer == null)
            {
                throw new InvalidOperationException("cannot invoke `ReadRow' before `ReadHeaderRow'");
            }

            // T must have a public parameterless constructor, or GetConstructor returns null and
            // Invoke throws NullReferenceException.
            var ret = (T)typeof(T).GetConstructor(new Type[0]).Invoke(new object[0]);

            string value;
            foreach (var pi in this.Properties)
            {
                value = Indexer.Get(row, GetPropertyHeaderName(pi), null);
                if (value == null)
                {
                    // When the column for the declared type is missing, a column named for the
                    // nullable counterpart type is tried as a fallback.
                    if (this.NullablityMismatchCoalescant && TypeHasNullableConjugate(pi.PropertyType))
                    {
                        value = Indexer.Get(row, GetPropertyHeaderNameUsingNullableConjugateType(pi), null);
                        if (value == null)
                            continue;
                    }
                    else continue;
                }
                // Empty-string cells are still converted; only absent columns are skipped.
                pi.SetValue(ret, CsvUtils.StringToValue(value, pi.PropertyType));
            }

            return ret;
        }
    }
}
