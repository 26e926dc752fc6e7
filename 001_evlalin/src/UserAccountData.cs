using System;

namespace evlalin
{
    /// <summary>
    /// Encapsulates user properties associated with account authorization: the account's
    /// lockout status, previous successful login time, and the user's previous unsuccessful
    /// login count.
    /// </summary>
    public class UserAccountData
    {
        /// <summary>The last time the user successfully logged in.</summary>
        public DateTime? LastLoggedIn { get; set; }

        /// <summary>If not-null, the expiry time of the lockout.</summary>
        public DateTime? LockoutExpiry { get; set; }

        /// <summary>The number of failed login attempts.</summary>
        public int LoginAttempts { get; set; }
    }
}
