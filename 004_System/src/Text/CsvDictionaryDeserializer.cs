using System;
using System.Collections.Generic;
using System.Linq;

namespace System.Text
{
    /// <summary>
    /// use `PopulateProperties' to convert (or create) a list of `Dictionary<string, object>' and use `ConvertToObjects' to create object of defined-type using 
    /// the previously generated `Dictionary<string, object>'
    /// </summary>
    public class CsvDictionaryDeserializer
        : CsvDictionarySerializationBase
    {
        private CsvHeaderIndexer Indexer;
        private CsvParser BoundParser;

        public CsvDictionaryDeserializer(params CsvPropertySpecification[] propertySpecifications) : this(propertySpecifications as IEnumerable<CsvPropertySpecification>)
        {
        }

        public CsvDictionaryDeserializer(IEnumerable<CsvPropertySpecification> propertySpecifications)
        {
            SetProperties(propertySpecifications);
        }

        public CsvDictionaryDeserializer()
        {
        }

        /// <summary>
        /// bind the given `CsvParser' object to this deserializer
        /// </summary>
        /// <returns>this object for chaining method calls</returns>
        public CsvDictionaryDeserializer Bind(CsvParser parser)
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

            if (BoundParser.NextRow(out List<string> row) == false)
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
        public bool ParseRow(out Dictionary<string, object> dictionary)
        {
            if (BoundParser == null)
            {
                throw new InvalidOperationException("no CsvParser is bound to this deserializer");
            }

            if (BoundParser.NextRow(out List<string> row) == false)
            {
                dictionary = null;
                return false;
            }

            dictionary = ConsumeRow(row);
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
        public long ParseAll(Action<Dictionary<string, object>> consumer, bool readHeader = true)
        {
            if (consumer == null)
            {
                throw new ArgumentNullException(nameof(consumer));
            }
            if (BoundParser == null)
            {
                throw new InvalidOperationException("no CsvParser is bound to this deserializer");
            }

            if (readHeader) ParseHeaderRow();

            long numResults = 0;
            while (ParseRow(out Dictionary<string, object> row))
            {
                consumer.Invoke(row);
                ++numResults;
            }

            return numResults;
        }

        /// <summary>
        /// interpret the given data as a header line for an upcoming CSV string and bind this object to it
        /// </summary>
        /// <remarks>
        /// when there is not any property defined earlier via the `CsvPropertySpecification' objects given to the constructor, method will identify a fator value type 
        /// for every header and create CsvPropertySpecification objects accordingly
        /// </remarks>
        /// <param name="row">a collection of properties representing the header record</param>
        /// <exception cref="ArgumentNullException"/>
        public void ConsumeHeaderRow(List<string> row)
        {
            if (Indexer != null)
            {
                throw new InvalidOperationException("cannot invoke `ReadHeaderRow' upon the same CsvDeserializer object more than once");
            }

            // Column matching is set up before properties are inferred, because the inferred
            // properties come from the header names.
            Indexer = new CsvHeaderIndexer(row, false);

            // Only infers specifications when none were given to the constructor. Given
            // specifications are kept even if the header has other columns.
            if (Properties == null)
            {
                SetProperties(Indexer.AllHeaders.Select((header) => ParseCsvPropertySpecification(header)));
            }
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
        public Dictionary<string, object> ConsumeRow(List<string> row)
        {
            if (Indexer == null)
            {
                throw new InvalidOperationException("cannot invoke `ReadRow' before `ReadHeaderRow'");
            }

            var ret = new Dictionary<string, object>();

            string value;
            foreach (var pi in this.Properties)
            {
                value = Indexer.Get(row, GetPropertyHeaderName(pi), null);

                // Absent columns leave no key, so readers must check for a key rather than for a
                // null value.
                if (value == null)
                {
                    continue;
                }
                ret[pi.Name] = CsvUtils.StringToValue(value, pi.PropertyType);
            }

            return ret;
        }
    }
}
