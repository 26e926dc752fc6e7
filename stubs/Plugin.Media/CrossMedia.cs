// Stands in for Plugin.Media.CrossMedia: the one media implementation of the app.
using System;
using Plugin.Media.Abstractions;

namespace Plugin.Media
{
    public static class CrossMedia
    {
        private static readonly Lazy<IMedia> m_implementation = new Lazy<IMedia>(() => new MediaImplementation());

        public static IMedia Current => m_implementation.Value;
    }
}
