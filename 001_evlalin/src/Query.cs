/*
 * Builds query descriptors that each name a table by a type's short name and carry a filter
 * string, its parameters and a response key that starts out equal to the table name. The static
 * factories turn one to twenty type arguments into an array of queries that share one filter and
 * one parameter list, in type-argument order. Keys can then be changed per query, or per array
 * through QueryArrayExtensions. ToXml writes a query out as a Query element using the key the
 * query holds at that moment, so keys must be set before the conversion.
 */
using System.Xml.Linq;

namespace evlalin
{
    /// <summary>
    /// internal query structure to response keys
    /// </summary>
    public class Query
    {
        /// <summary>
        /// declares the internal query system
        /// </summary>
        public static Query[] New<T>(string filter = "", params object[] parameters)
        {
            // Returns a one-element array, so the result can go straight to the array extensions;
            // the single-key SetResponseKey on arrays accepts only this length. With the defaults,
            // New<Order>() yields one query with table and response key "Order", an empty filter
            // and an empty Parameters array.
            return new Query[] { new Query(typeof(T).Name, filter, parameters) };
        }

        /// <summary>
        /// Each NewMulti overload creates one query per type argument, each with the same filter
        /// and its own clone of the parameter array. Index i of the result holds the (i+1)th type
        /// argument, which is the pairing SetResponseKeys relies on when it matches keys by
        /// position.
        /// </summary>
        public static Query[] NewMulti<T1, T2>(string filter = "", params object[] parameters)
        {
            // Example: NewMulti<Order, Invoice>("x", 5) gives two queries with tables and response
            // keys "Order" and "Invoice", both with filter "x" and parameters [5].
            return new Query[] { new Query(typeof(T1).Name, filter, parameters),
                                 new Query(typeof(T2).Name, filter, parameters) };
        }

        /// <summary>
        /// Three queries. Passing the same type twice, as in NewMulti&lt;Order, Order,
        /// Invoice&gt;(), gives two queries with table and key "Order"; those keys stay equal
        /// unless SetResponseKeys gives them different values.
        /// </summary>
        public static Query[] NewMulti<T1, T2, T3>(string filter = "", params object[] parameters)
        {
            return new Query[] { new Query(typeof(T1).Name, filter, parameters),
                                 new Query(typeof(T2).Name, filter, parameters),
                                 new Query(typeof(T3).Name, filter, parameters) };
        }

        /// <summary>
        /// Four queries. The filter is neither checked nor parsed here, so the empty default is
        /// stored as-is and reaches ToXml unchanged as the Filter attribute.
        /// </summary>
        public static Query[] NewMulti<T1, T2, T3, T4>(string filter = "", params object[] parameters)
        {
            return new Query[] { new Query(typeof(T1).Name, filter, parameters),
                                 new Query(typeof(T2).Name, filter, parameters),
                                 new Query(typeof(T3).Name, filter, parameters),
                                 new Query(typeof(T4).Name, filter, parameters) };
        }

        /// <summary>
        /// Five queries. Because each query clones the parameter array, replacing an element in one
        /// query's Parameters array does not affect the other four, though the parameter objects
        /// themselves are the same references in all five.
        /// </summary>
        public static Query[] NewMulti<T1, T2, T3, T4, T5>(string filter = "", params object[] parameters)
        {
            return new Query[] { new Query(typeof(T1).Name, filter, parameters),
                                 new Query(typeof(T2).Name, filter, parameters),
                                 new Query(typeof(T3).Name, filter, parameters),
                                 new Query(typeof(T4).Name, filter, parameters),
                                 new Query(typeof(T5).Name, filter, parameters) };
        }

        /// <summary>
        /// Six queries. The table name comes from Type.Name, which carries no namespace, so two
        /// types with the same name in different namespaces produce identical table names and
        /// default keys.
        /// </summary>
        public static Query[] NewMulti<T1, T2, T3, T4, T5, T6>(string filter = "", params object[] parameters)
        {
            return new Query[] { new Query(typeof(T1).Name, filter, parameters),
                                 new Query(typeof(T2).Name, filter, parameters),
                                 new Query(typeof(T3).Name, filter, parameters),
                                 new Query(typeof(T4).Name, filter, parameters),
                                 new Query(typeof(T5).Name, filter, parameters),
                                 new Query(typeof(T6).Name, filter, parameters) };
        }

        /// <summary>
        /// Seven queries. A generic type argument contributes its name with an arity marker; for
        /// example List&lt;int&gt; gives "List`1", which becomes both the table name and the
        /// default response key.
        /// </summary>
        public static Query[] NewMulti<T1, T2, T3, T4, T5, T6, T7>(string filter = "", params object[] parameters)
        {
            return new Query[] { new Query(typeof(T1).Name, filter, parameters),
                                 new Query(typeof(T2).Name, filter, parameters),
                                 new Query(typeof(T3).Name, filter, parameters),
                                 new Query(typeof(T4).Name, filter, parameters),
                                 new Query(typeof(T5).Name, filter, parameters),
                                 new Query(typeof(T6).Name, filter, parameters),
                                 new Query(typeof(T7).Name, filter, parameters) };
        }

        /// <summary>
        /// Eight queries. The same filter text and parameters go to every table, so queries that
        /// need different filters must come from separate New or NewMulti calls.
        /// </summary>
        public static Query[] NewMulti<T1, T2, T3, T4, T5, T6, T7, T8>(string filter = "", params object[] parameters)
        {
            return new Query[] { new Query(typeof(T1).Name, filter, parameters),
                                 new Query(typeof(T2).Name, filter, parameters),
                                 new Query(typeof(T3).Name, filter, parameters),
                                 new Query(typeof(T4).Name, filter, parameters),
                                 new Query(typeof(T5).Name, filter, parameters),
                                 new Query(typeof(T6).Name, filter, parameters),
                                 new Query(typeof(T7).Name, filter, parameters),
                                 new Query(typeof(T8).Name, filter, parameters) };
        }

        /// <summary>
        /// Nine queries. The elements are distinct objects, so SetResponseKey on one element
        /// changes only that element, while the array extensions change the elements in place and
        /// return the same array.
        /// </summary>
        public static Query[] NewMulti<T1, T2, T3, T4, T5, T6, T7, T8, T9>(string filter = "", params object[] parameters)
        {
            return new Query[] { new Query(typeof(T1).Name, filter, parameters),
                                 new Query(typeof(T2).Name, filter, parameters),
                                 new Query(typeof(T3).Name, filter, parameters),
                                 new Query(typeof(T4).Name, filter, parameters),
                                 new Query(typeof(T5).Name, filter, parameters),
                                 new Query(typeof(T6).Name, filter, parameters),
                                 new Query(typeof(T7).Name, filter, parameters),
                                 new Query(typeof(T8).Name, filter, parameters),
                                 new Query(typeof(T9).Name, filter, parameters) };
        }

        /// <summary>
        /// Ten queries. To give all ten keys in one step, SetResponseKeys must receive exactly ten
        /// strings; any other count throws before a key changes.
        /// </summary>
        public static Query[] NewMulti<T1, T2, T3, T4, T5, T6, T7, T8, T9, T10>(string filter = "", params object[] parameters)
        {
            return new Query[] { new Query(typeof(T1).Name, filter, parameters),
                                 new Query(typeof(T2).Name, filter, parameters),
                                 new Query(typeof(T3).Name, filter, parameters),
                                 new Query(typeof(T4).Name, filter, parameters),
                                 new Query(typeof(T5).Name, filter, parameters),
                                 new Query(typeof(T6).Name, filter, parameters),
                                 new Query(typeof(T7).Name, filter, parameters),
                                 new Query(typeof(T8).Name, filter, parameters),
                                 new Query(typeof(T9).Name, filter, parameters),
                                 new Query(typeof(T10).Name, filter, parameters) };
        }

        /// <summary>
        /// Eleven queries. PrependResponseKeys puts one prefix before all eleven keys; prefix "p"
        /// turns "Order" into "pOrder", so keys that were distinct stay distinct.
        /// </summary>
        public static Query[] NewMulti<T1, T2, T3, T4, T5, T6, T7, T8, T9, T10, T11>(string filter = "", params object[] parameters)
        {
            return new Query[] { new Query(typeof(T1).Name, filter, parameters),
                                 new Query(typeof(T2).Name, filter, parameters),
                                 new Query(typeof(T3).Name, filter, parameters),
                                 new Query(typeof(T4).Name, filter, parameters),
                                 new Query(typeof(T5).Name, filter, parameters),
                                 new Query(typeof(T6).Name, filter, parameters),
                                 new Query(typeof(T7).Name, filter, parameters),
                                 new Query(typeof(T8).Name, filter, parameters),
                                 new Query(typeof(T9).Name, filter, parameters),
                                 new Query(typeof(T10).Name, filter, parameters),
                                 new Query(typeof(T11).Name, filter, parameters) };
        }

        /// <summary>
        /// Twelve queries, all built before the array is returned. Each call allocates a new array
        /// and new Query objects, so two calls with the same type arguments never share a query.
        /// </summary>
        public static Query[] NewMulti<T1, T2, T3, T4, T5, T6, T7, T8, T9, T10, T11, T12>(string filter = "", params object[] parameters)
        {
            return new Query[] { new Query(typeof(T1).Name, filter, parameters),
                                 new Query(typeof(T2).Name, filter, parameters),
                                 new Query(typeof(T3).Name, filter, parameters),
                                 new Query(typeof(T4).Name, filter, parameters),
                                 new Query(typeof(T5).Name, filter, parameters),
                                 new Query(typeof(T6).Name, filter, parameters),
                                 new Query(typeof(T7).Name, filter, parameters),
                                 new Query(typeof(T8).Name, filter, parameters),
                                 new Query(typeof(T9).Name, filter, parameters),
                                 new Query(typeof(T10).Name, filter, parameters),
                                 new Query(typeof(T11).Name, filter, parameters),
                                 new Query(typeof(T12).Name, filter, parameters) };
        }

        /// <summary>
        /// Thirteen queries. Nothing here rejects the filter: a null filter is stored as null just
        /// as an empty one is stored as empty.
        /// </summary>
        public static Query[] NewMulti<T1, T2, T3, T4, T5, T6, T7, T8, T9, T10, T11, T12, T13>(string filter = "", params object[] parameters)
        {
            return new Query[] { new Query(typeof(T1).Name, filter, parameters),
                                 new Query(typeof(T2).Name, filter, parameters),
                                 new Query(typeof(T3).Name, filter, parameters),
                                 new Query(typeof(T4).Name, filter, parameters),
                                 new Query(typeof(T5).Name, filter, parameters),
                                 new Query(typeof(T6).Name, filter, parameters),
                                 new Query(typeof(T7).Name, filter, parameters),
                                 new Query(typeof(T8).Name, filter, parameters),
                                 new Query(typeof(T9).Name, filter, parameters),
                                 new Query(typeof(T10).Name, filter, parameters),
                                 new Query(typeof(T11).Name, filter, parameters),
                                 new Query(typeof(T12).Name, filter, parameters),
                                 new Query(typeof(T13).Name, filter, parameters) };
        }

        /// <summary>
        /// Fourteen queries. ToXml works on one query at a time, so the order of the resulting
        /// Query elements follows this array only if the caller converts the queries in array
        /// order.
        /// </summary>
        public static Query[] NewMulti<T1, T2, T3, T4, T5, T6, T7, T8, T9, T10, T11, T12, T13, T14>(string filter = "", params object[] parameters)
        {
            return new Query[] { new Query(typeof(T1).Name, filter, parameters),
                                 new Query(typeof(T2).Name, filter, parameters),
                                 new Query(typeof(T3).Name, filter, parameters),
                                 new Query(typeof(T4).Name, filter, parameters),
                                 new Query(typeof(T5).Name, filter, parameters),
                                 new Query(typeof(T6).Name, filter, parameters),
                                 new Query(typeof(T7).Name, filter, parameters),
                                 new Query(typeof(T8).Name, filter, parameters),
                                 new Query(typeof(T9).Name, filter, parameters),
                                 new Query(typeof(T10).Name, filter, parameters),
                                 new Query(typeof(T11).Name, filter, parameters),
                                 new Query(typeof(T12).Name, filter, parameters),
                                 new Query(typeof(T13).Name, filter, parameters),
                                 new Query(typeof(T14).Name, filter, parameters) };
        }

        /// <summary>
        /// Fifteen queries. The constructor copies the table name into ResponseKey, but the two are
        /// separate properties, so later key changes never alter the table a query names.
        /// </summary>
        public static Query[] NewMulti<T1, T2, T3, T4, T5, T6, T7, T8, T9, T10, T11, T12, T13, T14, T15>(string filter = "", params object[] parameters)
        {
            return new Query[] { new Query(typeof(T1).Name, filter, parameters),
                                 new Query(typeof(T2).Name, filter, parameters),
                                 new Query(typeof(T3).Name, filter, parameters),
                                 new Query(typeof(T4).Name, filter, parameters),
                                 new Query(typeof(T5).Name, filter, parameters),
                                 new Query(typeof(T6).Name, filter, parameters),
                                 new Query(typeof(T7).Name, filter, parameters),
                                 new Query(typeof(T8).Name, filter, parameters),
                                 new Query(typeof(T9).Name, filter, parameters),
                                 new Query(typeof(T10).Name, filter, parameters),
                                 new Query(typeof(T11).Name, filter, parameters),
                                 new Query(typeof(T12).Name, filter, parameters),
                                 new Query(typeof(T13).Name, filter, parameters),
                                 new Query(typeof(T14).Name, filter, parameters),
                                 new Query(typeof(T15).Name, filter, parameters) };
        }

        /// <summary>
        /// Sixteen queries. With the default empty filter and no parameters, each query holds an
        /// empty filter string and its own empty Parameters array.
        /// </summary>
        public static Query[] NewMulti<T1, T2, T3, T4, T5, T6, T7, T8, T9, T10, T11, T12, T13, T14, T15, T16>(string filter = "", params object[] parameters)
        {
            return new Query[] { new Query(typeof(T1).Name, filter, parameters),
                                 new Query(typeof(T2).Name, filter, parameters),
                                 new Query(typeof(T3).Name, filter, parameters),
                                 new Query(typeof(T4).Name, filter, parameters),
                                 new Query(typeof(T5).Name, filter, parameters),
                                 new Query(typeof(T6).Name, filter, parameters),
                                 new Query(typeof(T7).Name, filter, parameters),
                                 new Query(typeof(T8).Name, filter, parameters),
                                 new Query(typeof(T9).Name, filter, parameters),
                                 new Query(typeof(T10).Name, filter, parameters),
                                 new Query(typeof(T11).Name, filter, parameters),
                                 new Query(typeof(T12).Name, filter, parameters),
                                 new Query(typeof(T13).Name, filter, parameters),
                                 new Query(typeof(T14).Name, filter, parameters),
                                 new Query(typeof(T15).Name, filter, parameters),
                                 new Query(typeof(T16).Name, filter, parameters) };
        }

        /// <summary>
        /// Seventeen queries. T17 lands at index 16 in the result, the slot that SetResponseKeys
        /// fills from its seventeenth key.
        /// </summary>
        public static Query[] NewMulti<T1, T2, T3, T4, T5, T6, T7, T8, T9, T10, T11, T12, T13, T14, T15, T16, T17>(string filter = "", params object[] parameters)
        {
            return new Query[] { new Query(typeof(T1).Name, filter, parameters),
                                 new Query(typeof(T2).Name, filter, parameters),
                                 new Query(typeof(T3).Name, filter, parameters),
                                 new Query(typeof(T4).Name, filter, parameters),
                                 new Query(typeof(T5).Name, filter, parameters),
                                 new Query(typeof(T6).Name, filter, parameters),
                                 new Query(typeof(T7).Name, filter, parameters),
                                 new Query(typeof(T8).Name, filter, parameters),
                                 new Query(typeof(T9).Name, filter, parameters),
                                 new Query(typeof(T10).Name, filter, parameters),
                                 new Query(typeof(T11).Name, filter, parameters),
                                 new Query(typeof(T12).Name, filter, parameters),
                                 new Query(typeof(T13).Name, filter, parameters),
                                 new Query(typeof(T14).Name, filter, parameters),
                                 new Query(typeof(T15).Name, filter, parameters),
                                 new Query(typeof(T16).Name, filter, parameters),
                                 new Query(typeof(T17).Name, filter, parameters) };
        }

        /// <summary>
        /// Eighteen queries. Building the array makes eighteen clones of the parameter array, so a
        /// large parameter array is copied once per table.
        /// </summary>
        public static Query[] NewMulti<T1, T2, T3, T4, T5, T6, T7, T8, T9, T10, T11, T12, T13, T14, T15, T16, T17, T18>(string filter = "", params object[] parameters)
        {
            return new Query[] { new Query(typeof(T1).Name, filter, parameters),
                                 new Query(typeof(T2).Name, filter, parameters),
                                 new Query(typeof(T3).Name, filter, parameters),
                                 new Query(typeof(T4).Name, filter, parameters),
                                 new Query(typeof(T5).Name, filter, parameters),
                                 new Query(typeof(T6).Name, filter, parameters),
                                 new Query(typeof(T7).Name, filter, parameters),
                                 new Query(typeof(T8).Name, filter, parameters),
                                 new Query(typeof(T9).Name, filter, parameters),
                                 new Query(typeof(T10).Name, filter, parameters),
                                 new Query(typeof(T11).Name, filter, parameters),
                                 new Query(typeof(T12).Name, filter, parameters),
                                 new Query(typeof(T13).Name, filter, parameters),
                                 new Query(typeof(T14).Name, filter, parameters),
                                 new Query(typeof(T15).Name, filter, parameters),
                                 new Query(typeof(T16).Name, filter, parameters),
                                 new Query(typeof(T17).Name, filter, parameters),
                                 new Query(typeof(T18).Name, filter, parameters) };
        }


        /// <summary>
        /// Nineteen queries. TableName has a private setter written only in the constructor, so
        /// after creation only the response key can be changed.
        /// </summary>
        public static Query[] NewMulti<T1, T2, T3, T4, T5, T6, T7, T8, T9, T10, T11, T12, T13, T14, T15, T16, T17, T18, T19>(string filter = "", params object[] parameters)
        {
            return new Query[] { new Query(typeof(T1).Name, filter, parameters),
                                 new Query(typeof(T2).Name, filter, parameters),
                                 new Query(typeof(T3).Name, filter, parameters),
                                 new Query(typeof(T4).Name, filter, parameters),
                                 new Query(typeof(T5).Name, filter, parameters),
                                 new Query(typeof(T6).Name, filter, parameters),
                                 new Query(typeof(T7).Name, filter, parameters),
                                 new Query(typeof(T8).Name, filter, parameters),
                                 new Query(typeof(T9).Name, filter, parameters),
                                 new Query(typeof(T10).Name, filter, parameters),
                                 new Query(typeof(T11).Name, filter, parameters),
                                 new Query(typeof(T12).Name, filter, parameters),
                                 new Query(typeof(T13).Name, filter, parameters),
                                 new Query(typeof(T14).Name, filter, parameters),
                                 new Query(typeof(T15).Name, filter, parameters),
                                 new Query(typeof(T16).Name, filter, parameters),
                                 new Query(typeof(T17).Name, filter, parameters),
                                 new Query(typeof(T18).Name, filter, parameters),
                                 new Query(typeof(T19).Name, filter, parameters) };
        }


        /// <summary>
        /// Twenty queries, the largest count the factories accept; more tables need the results of
        /// two calls combined into one array.
        /// </summary>
        public static Query[] NewMulti<T1, T2, T3, T4, T5, T6, T7, T8, T9, T10, T11, T12, T13, T14, T15, T16, T17, T18, T19, T20>(string filter = "", params object[] parameters)
        {
            return new Query[] { new Query(typeof(T1).Name, filter, parameters),
                                 new Query(typeof(T2).Name, filter, parameters),
                                 new Query(typeof(T3).Name, filter, parameters),
                                 new Query(typeof(T4).Name, filter, parameters),
                                 new Query(typeof(T5).Name, filter, parameters),
                                 new Query(typeof(T6).Name, filter, parameters),
                                 new Query(typeof(T7).Name, filter, parameters),
                                 new Query(typeof(T8).Name, filter, parameters),
                                 new Query(typeof(T9).Name, filter, parameters),
                                 new Query(typeof(T10).Name, filter, parameters),
                                 new Query(typeof(T11).Name, filter, parameters),
                                 new Query(typeof(T12).Name, filter, parameters),
                                 new Query(typeof(T13).Name, filter, parameters),
                                 new Query(typeof(T14).Name, filter, parameters),
                                 new Query(typeof(T15).Name, filter, parameters),
                                 new Query(typeof(T16).Name, filter, parameters),
                                 new Query(typeof(T17).Name, filter, parameters),
                                 new Query(typeof(T18).Name, filter, parameters),
                                 new Query(typeof(T19).Name, filter, parameters),
                                 new Query(typeof(T20).Name, filter, parameters) };
        }

        /// <summary>
        /// Set once by the constructor; ToXml writes it as the Table attribute.
        /// </summary>
        public string TableName { get; private set; }
        public string Filter { get; private set; }
        /// <summary>
        /// Holds the constructor's clone rather than the caller's array. The getter returns that
        /// clone itself, so a caller can still replace its elements.
        /// </summary>
        public object[] Parameters { get; private set; }
        /// <summary>
        /// Starts equal to TableName and changes only through SetResponseKey or PrefixResponseKey.
        /// Both reject null and empty values, so once the key is nonempty it stays nonempty.
        /// </summary>
        public string ResponseKey { get; private set; }

        /// <summary>
        /// Used by every factory with typeof(T).Name, but it accepts any table name directly.
        /// </summary>
        public Query(string tableName, string filter, params object[] parameters)
        {
            this.TableName = tableName;
            this.Filter = filter;
            // Clone makes a shallow copy: the array is separate but its elements are shared. A
            // null parameters argument makes this line throw NullReferenceException, and every
            // factory passes that through.
            this.Parameters = (object[])parameters.Clone();
            this.ResponseKey = tableName;
        }

        public XElement ToXml()
        {
            // The Table, Filter and ResponseKey attributes are set in that order, then the
            // parameters are handed to the Parameters extension on XElement. The element reflects
            // the key at the time of this call.
            var element = new XElement("Query");
            element.SetAttrValue("Table", TableName);
            element.SetAttrValue("Filter", Filter);
            element.SetAttrValue("ResponseKey", ResponseKey);
            element.Parameters(Parameters);
            return element;
        }

        public Query SetResponseKey(string responseKey)
        {
            // Null and empty strings both throw ArgumentException, and the current key stays
            // unchanged.
            if (string.IsNullOrEmpty(responseKey))
            {
                throw new System.ArgumentException("response key cannot be set to null");
            }

            ResponseKey = responseKey;

            // Returning the same instance allows chaining:
            // SetResponseKey("x").PrefixResponseKey("y") leaves the key "yx".
            return this;
        }

        /// <summary>
        /// The argument goes before the current key, so key "Order" with argument "old" becomes
        /// "oldOrder", and repeated calls stack prefixes. Because the combined string passes
        /// through SetResponseKey, a null or empty argument with a nonempty key succeeds and leaves
        /// the key unchanged.
        /// </summary>
        public Query PrefixResponseKey(string suffix)
        {
            return SetResponseKey(suffix + ResponseKey);
        }
    }
}
