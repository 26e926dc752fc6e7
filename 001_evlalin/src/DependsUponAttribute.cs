using System;

namespace evlalin
{
    /// <summary>
    /// Marks a property whose value is computed from another property of the same object, so that
    /// <see cref="NotifyPropertyChangedBase"/> also raises PropertyChanged for it when the other property changes.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = true)]
    public class DependsUponAttribute : Attribute
    {
        public DependsUponAttribute(string otherPropertyName)
        {
            OtherPropertyName = otherPropertyName;
        }

        /// <summary>
        /// The name of the property this one depends upon.
        /// </summary>
        public string OtherPropertyName { get; }
    }

    /// <summary>
    /// Marks a property whose value is computed from the contents of a collection property of the same object, so that
    /// <see cref="NotifyPropertyChangedBase"/> also raises PropertyChanged for it when that collection changes or is replaced.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = true)]
    public class DependsUponCollectionAttribute : Attribute
    {
        public DependsUponCollectionAttribute(string otherPropertyName)
        {
            OtherPropertyName = otherPropertyName;
        }

        /// <summary>
        /// The name of the collection property this one depends upon.
        /// </summary>
        public string OtherPropertyName { get; }
    }
}
