/*
 * Builds an exception that carries a failed lock result and a message naming the holding user, the
 * lock time in local time and how long ago that was. Synchronous and asynchronous factories check
 * their arguments and then defer to message builders, which look up the holder's name by id
 * through a caller-supplied function or cache. The name passes through StringTools.CoalesceEmpty
 * with "an unknown user" as the fallback. The constructor is private, so instances come only from
 * these factories.
 */
using System;
using System.Threading.Tasks;

namespace evlalin
{
    public class LockAcquisitionFailureException : Exception
    {
        public LockResult LockResult
        {
            get;
            private set;
        }


        public static LockAcquisitionFailureException Create(LockResult lockResult, Func<int, string> userNameProducer)
        {
            if (lockResult == null)
            {
                throw new ArgumentNullException("lockResult");
            }

            if (userNameProducer == null)
            {
                throw new ArgumentNullException("userNameProducer");
            }

            return new LockAcquisitionFailureException(lockResult, GetMessage(lockResult, userNameProducer));
        }


        public static async Task<LockAcquisitionFailureException> CreateAsync(LockResult lockResult, Func<int, Task<string>> userNameProducer)
        {
            if (lockResult == null)
            {
                throw new ArgumentNullException("lockResult");
            }

            if (userNameProducer == null)
            {
                throw new ArgumentNullException("userNameProducer");
            }

            return new LockAcquisitionFailureException(lockResult, await GetMessageAsync(lockResult, userNameProducer));
        }


        /// <summary>
        /// The cache is wrapped into an async producer, and the null check on lockResult is left to
        /// the overload it calls.
        /// </summary>
        public static async Task<LockAcquisitionFailureException> CreateAsync(LockResult lockResult, AsyncCache<int, string> userNameCache)
        {
            if (userNameCache == null)
            {
                throw new ArgumentNullException("userNameCache");
            }

            return await CreateAsync(lockResult, async id => await userNameCache.GetAsync(id));
        }


        private static string GetMessage(LockResult lockResult, Func<int, string> userNameProducer)
        {
            if (lockResult == null)
            {
                return "<null>";
            }

            // CreatedTime is treated as UTC whatever its Kind says, then converted to the
            // machine's local zone, while the relative part compares the raw value with UtcNow.
            var localLockTime = TimeZoneInfo.ConvertTimeFromUtc(
                DateTime.SpecifyKind(lockResult.CreatedTime, DateTimeKind.Utc),
                TimeZoneInfo.Local
            );

            return string.Format(
                "Resource is locked by {0} as of {1} ({2}).",
                StringTools.CoalesceEmpty(userNameProducer(lockResult.LockingUserId), "an unknown user"),
                localLockTime.ToString(
                    "d-MMM-yyyy HH:mm:ss",
                    System.Globalization.CultureInfo.InvariantCulture
                ),
                GetRelativeTimeString(lockResult.CreatedTime)
            );
        }


        private static async Task<string> GetMessageAsync(LockResult lockResult, Func<int, Task<string>> userNameProducer)
        {
            if (lockResult == null)
            {
                return "<null>";
            }

            var localLockTime = TimeZoneInfo.ConvertTimeFromUtc(
                DateTime.SpecifyKind(lockResult.CreatedTime, DateTimeKind.Utc),
                TimeZoneInfo.Local
            );

            // The user name is awaited only after the time conversion, and any exception from the
            // producer propagates out of CreateAsync.
            var name = await userNameProducer(lockResult.LockingUserId);

            return string.Format(
                "Resource is locked by {0} as of {1} ({2}).",
                StringTools.CoalesceEmpty(name, "an unknown user"),
                localLockTime.ToString(
                    "d-MMM-yyyy HH:mm:ss",
                    System.Globalization.CultureInfo.InvariantCulture
                ),
                GetRelativeTimeString(lockResult.CreatedTime)
            );
        }


        /// <summary>
        /// Picks the largest nonzero unit in this order: under 10 seconds, days, hours, minutes,
        /// seconds. A negative span, meaning a time in the future, also yields "just now". For a
        /// span of 90 minutes, Days is 0 and Hours is 1, so the result is "about 1.5 hours ago".
        /// </summary>
        private static string GetRelativeTimeString(DateTime dateTime)
        {
            var utcSpan = DateTime.UtcNow - dateTime;
            if (utcSpan < TimeSpan.FromSeconds(10d))
            {
                return "just now";
            }
            else if (utcSpan.Days > 0)
            {
                // The unit is singular only when the tenths truncate to exactly 10, that is from
                // 1.0 up to just under 1.1. For example, 1.05 days gives (int)10.5 = 10, so the
                // text reads "day".
                return string.Format("about {0:N1} day{1} ago", utcSpan.TotalDays, (((int)(utcSpan.TotalDays * 10d) == 10) ? "" : "s"));
            }
            else if (utcSpan.Hours > 0)
            {
                return string.Format("about {0:N1} hour{1} ago", utcSpan.TotalHours, (((int)(utcSpan.TotalHours * 10d) == 10) ? "" : "s"));
            }
            else if (utcSpan.Minutes > 0)
            {
                // Whole minutes are truncated, so 2.9 minutes reads "about 2 minutes ago".
                return string.Format("about {0} minute{1} ago", (int)utcSpan.TotalMinutes, (((int)utcSpan.TotalMinutes == 1) ? "" : "s"));
            }
            else
            {
                // This branch is reached only for spans of 10 to 59 seconds.
                return string.Format("about {0} second{1} ago", (int)utcSpan.TotalSeconds, (((int)utcSpan.TotalSeconds == 1) ? "" : "s"));
            }
        }


        private LockAcquisitionFailureException(LockResult lockResult, string message)
            : base(message)
        {
            // This repeats the null check so that LockResult is never null on any instance.
            LockResult = lockResult ?? throw new ArgumentNullException("lockResult");
        }
    }
}
