/*
 * Records the outcome of a lock attempt and is immutable once built, since its constructor and
 * setters are private. Instances come only from two factories. Success stores -1 as LockingUserId
 * because no other user holds the lock, while Failure records the id of the holder. Both times are
 * stored as given, and the exception's message code treats CreatedTime as UTC.
 */
using System;

namespace evlalin
{
    public class LockResult
    {
        public bool Successful
        {
            get;
            private set;
        }


        public int LockingUserId
        {
            get;
            private set;
        }


        public DateTime CreatedTime
        {
            get;
            private set;
        }


        public DateTime ExpiryTime
        {
            get;
            private set;
        }


        public static LockResult Success(DateTime createdTime, DateTime expiryTime)
        {
            return new LockResult
            {
                Successful = true,
                LockingUserId = -1,
                CreatedTime = createdTime,
                ExpiryTime = expiryTime
            };
        }


        public static LockResult Failure(int lockingUserId, DateTime createdTime, DateTime expiryTime)
        {
            return new LockResult
            {
                Successful = false,
                LockingUserId = lockingUserId,
                CreatedTime = createdTime,
                ExpiryTime = expiryTime
            };
        }


        private LockResult() { }


        public override string ToString()
        {
            // The doubled braces produce literal braces around the field list in the output.
            return string.Format(
                "LockResult{{Successful={0},LockingUserId={1},CreatedTime={2},ExpiryTime={3}}}",
                Successful,
                LockingUserId,
                CreatedTime,
                ExpiryTime
            );
        }
    }
}
