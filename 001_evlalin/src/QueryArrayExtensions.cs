/*
 * Applies response-key changes to arrays returned by the Query factories, modifying each query in
 * place and returning the same array so calls can chain.
 */
namespace evlalin
{
    public static class QueryArrayExtensions
    {
        public static Query[] SetResponseKey(this Query[] queryArray, string responseKey)
        {
            if (queryArray == null)
            {
                throw new System.ArgumentNullException("queryArray");
            }

            // Accepts only a one-element array, such as one from New<T>; an empty array throws
            // here as well.
            if (queryArray.Length != 1)
            {
                throw new System.ArgumentException("cannot set multiple queries to single response key");
            }

            foreach (var query in queryArray)
            {
                query.SetResponseKey(responseKey);
            }

            return queryArray;
        }

        public static Query[] SetResponseKeys(this Query[] queryArray, params string[] responseKeys)
        {
            if (queryArray == null)
            {
                throw new System.ArgumentNullException("queryArray");
            }

            // Keys pair with queries by index. A length mismatch throws before any key changes,
            // but a null or empty key later in the list throws after the earlier queries have been
            // updated.
            if (queryArray.Length != responseKeys.Length)
            {
                throw new System.ArgumentException("query array length must match response key array length");
            }

            for (int i = 0; i < queryArray.Length; i++)
            {
                queryArray[i].SetResponseKey(responseKeys[i]);
            }

            return queryArray;
        }

        public static Query[] PrependResponseKeys(this Query[] queryArray, string prefix)
        {
            if(queryArray == null)
            {
                throw new System.ArgumentNullException("queryArray");
            }

            // The same prefix goes before each current key, so prefix "a" turns "Order" and
            // "Invoice" into "aOrder" and "aInvoice".
            for (int i = 0; i < queryArray.Length; i++)
            {
                queryArray[i].PrefixResponseKey(prefix);
            }

            return queryArray;
        }
    }
}
