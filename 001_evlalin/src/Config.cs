using System;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;

namespace evlalin
{
    /// <summary>
    /// Reads the settings kept as name/value rows in <see cref="eSetting"/>.
    /// Numbers are stored in the invariant culture.
    /// </summary>
    public class Config
    {
        private readonly Access m_access;

        public Config(Access access)
        {
            m_access = access ?? throw new ArgumentNullException(nameof(access));
        }

        /// <summary>
        /// Gets the value of a setting, or null when the setting does not exist (as the app's
        /// callers read a missing setting: empty).
        /// </summary>
        public Task<string> Get(string name)
        {
            return GetNoThrow(name);
        }

        /// <summary>
        /// Gets the value of a setting, or null when the setting does not exist.
        /// </summary>
        public async Task<string> GetNoThrow(string name)
        {
            return (await m_access.Read<eSetting>("*", "[SettingName] = {0}", "", name)).FirstOrDefault()?.SettingValue;
        }

        /// <summary>
        /// Gets the value of a setting that must exist.
        /// </summary>
        /// <exception cref="AppException">Thrown when the setting does not exist.</exception>
        private async Task<string> GetRequired(string name)
        {
            var value = await GetNoThrow(name);
            if (value == null)
                throw new AppException("Setting {0} is not configured.", name);
            return value;
        }

        /// <summary>
        /// Gets a whole-number setting, or 0 when it does not exist or is not a whole number.
        /// </summary>
        public async Task<int> TryGetInt(string name)
        {
            int.TryParse(await GetNoThrow(name), NumberStyles.Integer, CultureInfo.InvariantCulture, out var value);
            return value;
        }

        /// <summary>
        /// Gets a decimal setting.
        /// </summary>
        /// <exception cref="AppException">Thrown when the setting does not exist or is not a number.</exception>
        public async Task<decimal> GetDecimal(string name)
        {
            var text = await GetRequired(name);
            if (!decimal.TryParse(text, NumberStyles.Number, CultureInfo.InvariantCulture, out var value))
                throw new AppException("Setting {0} is not a number: {1}", name, text);
            return value;
        }

        /// <summary>
        /// Gets a floating-point setting.
        /// </summary>
        /// <exception cref="AppException">Thrown when the setting does not exist or is not a number.</exception>
        public static async Task<double> GetDouble(Access access, string name)
        {
            var text = await new Config(access).GetRequired(name);
            if (!double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out var value))
                throw new AppException("Setting {0} is not a number: {1}", name, text);
            return value;
        }
    }
}
