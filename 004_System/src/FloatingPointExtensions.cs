namespace System
{
    public static class FloatingPointExtensions
    {
        /// <summary>
        /// Rounds the value to the lower limit based on the unit provided.
        /// </summary>
        /// <param name="unit">General rule is unit = 0.01.  If unit is zero, then the unit will be set to 0.01</param>
        /// <remarks>
        /// General rule is unit = 0.01.  If unit is zero, then the unit will be set to 0.01
        /// </remarks>
        public static double RoundDown(this double value, double unit)
        {
            // A unit of 0 would make % return NaN, so it falls back to 0.01.
            if (unit == 0)
                unit = 0.01;
            // For positive values this truncates: 12.347 with unit 0.01 gives 12.34 (subject to
            // double rounding); negative values move toward zero.
            double mod = value % unit;
            return value - mod;
        }
    }
}
