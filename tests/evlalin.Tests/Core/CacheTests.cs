/*
 * Tests the caches and ValueAwaiter. The fetch functions count their calls, so a value shows which
 * call produced it: "5:2" is key 5 from the second call. Cache and AsyncCache are expected to
 * fetch once per key until that key is dropped, and ValueAwaiter hands one submitted value to a
 * pending retrieval.
 */
using System;
using System.Threading.Tasks;
using Xunit;

namespace evlalin.Tests.Core
{
    public class CacheTests
    {
        [Fact]
        public void CacheFetchesOnceUntilTheKeyIsInvalidated()
        {
            var calls = 0;
            var cache = new Cache<int, string>(k => $"{k}:{++calls}");
            Assert.Equal("5:1", cache.Get(5));
            Assert.Equal("5:1", cache.Get(5));
            cache.Invalidate(5);
            Assert.Equal("5:2", cache.Get(5));
        }

        [Fact]
        public async Task AsyncCacheUsesPreloadedValuesAndRefetchesOnlyOlderEntries()
        {
            var calls = 0;
            var cache = new AsyncCache<int, string>(k => Task.FromResult($"{k}:{++calls}"));
            // Preloading keys each value by its length, so "a" goes under 1 and "bb" under 2, and
            // no fetch runs.
            await cache.PreLoad(new[] { "a", "bb" }, s => s.Length);
            Assert.Equal("bb", await cache.GetAsync(2));
            Assert.Equal(0, calls);

            // The cutoff falls after the preload, and the delay puts the fetch of key 3 after the
            // cutoff; invalidation then drops keys 1 and 2 but keeps 3, so key 1 is fetched again
            // as "1:2".
            var cutoff = DateTime.Now.AddTicks(1);
            await Task.Delay(20);
            Assert.Equal("3:1", await cache.GetAsync(3));
            await cache.InvalidateOlderThanAsync(cutoff);
            Assert.Equal("3:1", await cache.GetAsync(3));
            Assert.Equal("1:2", await cache.GetAsync(1));
        }

        [Fact]
        public async Task ValueAwaiterHandsTheSubmittedValueToTheWaiter()
        {
            var awaiter = new ValueAwaiter<int>();
            var waiting = awaiter.RetrieveAsync();
            awaiter.SubmitValue(42);
            Assert.Equal(42, await waiting);
            Assert.Equal(42, awaiter.Value);
        }

        [Fact]
        public async Task ValueAwaiterTakesANewWaiterAfterATimeout()
        {
            var awaiter = new ValueAwaiter<int>();
            // A retrieval that times out throws TimeoutException, and the awaiter still takes the
            // next waiter.
            await Assert.ThrowsAsync<TimeoutException>(() => awaiter.RetrieveAsync(10));
            var waiting = awaiter.RetrieveAsync(5000);
            awaiter.SubmitValue(7);
            Assert.Equal(7, await waiting);
        }
    }
}
