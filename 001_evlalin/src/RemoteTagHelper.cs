/*
 * Reads the string values of one work order's tags, keyed by namespace and key, through an
 * HttpAccess query on eWorkOrderTag rows. The untyped GetOrDefaultAsync validates its input and
 * runs the query. The other methods build on it to add an existence check, a throwing variant and
 * conversion through StringTools.
 */
using System;
using System.Threading.Tasks;
using System.Linq;

namespace evlalin
{
    public class RemoteTagHelper
    {
        public HttpAccess Access { get; }

        public int WorkOrderId { get; set; }

        public RemoteTagHelper(int workOrderId, HttpAccess access)
        {
            WorkOrderId = workOrderId;
            Access = access ?? throw new ArgumentNullException(nameof(access));
        }

        /// <summary>
        /// A tag whose stored Value is null counts as absent.
        /// </summary>
        public async Task<bool> ContainsAsync(WorkOrderTagNamespace @namespace, string key)
        {
            return (await GetOrDefaultAsync(@namespace, key)) != null;
        }

        public async Task<string> GetOrDefaultAsync(WorkOrderTagNamespace @namespace, string key)
        {
            // Rejects values cast from integers outside the declared enum members before any
            // request is made.
            if (!Enum.GetValues(typeof(WorkOrderTagNamespace)).Cast<WorkOrderTagNamespace>().Contains(@namespace))
                throw new ArgumentException($"Invalid namespace value: {@namespace}.", nameof(@namespace));

            if (key == null)
                throw new ArgumentNullException(nameof(key));

            if (key == "")
                throw new ArgumentException("Key cannot be the empty string.", nameof(key));

            // Only the Value of the first matching row is used; no row, or a null result from
            // Read, gives null.
            return (await Access.Read<eWorkOrderTag>(
                "[Value]",
                "[WorkOrderID] = {0} AND [Namespace] = {1} AND [Key] = {2}",
                "",
                new object[] { WorkOrderId, @namespace, key }
                ))?.FirstOrDefault()?.Value;
        }

        public async Task<string> GetAsync(WorkOrderTagNamespace @namespace, string key)
        {
            var tag = await GetOrDefaultAsync(@namespace, key);

            if (tag != null)
                return tag;

            throw new ArgumentException($"No such tag with handle <`{@namespace}', `{key}'>");
        }

        /// <summary>
        /// Unparsable text yields default(T), the same result as a missing tag, so the two cases
        /// cannot be told apart.
        /// </summary>
        public async Task<T> GetOrDefaultAsync<T>(WorkOrderTagNamespace @namespace, string key)
        {
            string representation = await GetOrDefaultAsync(@namespace, key);

            if (representation != null &&
                StringTools.TryParse(representation, out T obj))
                return obj;

            return default(T);
        }

        public async Task<T> GetAsync<T>(WorkOrderTagNamespace @namespace, string key)
        {
            string representation = await GetAsync(@namespace, key);

            return StringTools.Parse<T>(representation);
        }
    }
}
