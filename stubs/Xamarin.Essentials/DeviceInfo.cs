// Stands in for Xamarin.Essentials.DeviceInfo and DevicePlatform: the host plays an Android phone.
using System;

namespace Xamarin.Essentials
{
    public static class DeviceInfo
    {
        /// <summary>
        /// Always Android in this stub, whatever the host is; Essentials reports the platform the
        /// app runs on.
        /// </summary>
        public static DevicePlatform Platform => DevicePlatform.Android;
    }

    public readonly struct DevicePlatform : IEquatable<DevicePlatform>
    {
        private readonly string m_platform;

        public static DevicePlatform Android { get; } = new DevicePlatform("Android");

        public static DevicePlatform iOS { get; } = new DevicePlatform("iOS");

        private DevicePlatform(string platform)
        {
            m_platform = platform;
        }

        public bool Equals(DevicePlatform other) => string.Equals(m_platform, other.m_platform);

        public override bool Equals(object obj) => obj is DevicePlatform other && Equals(other);

        public override int GetHashCode() => m_platform == null ? 0 : m_platform.GetHashCode();

        public override string ToString() => m_platform ?? string.Empty;

        public static bool operator ==(DevicePlatform left, DevicePlatform right) => left.Equals(right);

        public static bool operator !=(DevicePlatform left, DevicePlatform right) => !left.Equals(right);
    }
}
