using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace evlalin
{
    public class NotifyPropertyChangedBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Sets the value of a property and invokes the PropertyChange event for this object and all objects that are dependent upon this property.
        /// </summary>
        /// <typeparam name="T">The type of the property to be set.</typeparam>
        /// <param name="field">The field that backs the property.</param>
        /// <param name="value">The new value for the property.</param>
        /// <param name="propertyName">This name to use for the property in the PropertyChangedEvent trigger.</param>
        /// <returns>True if the property is set or false if the value was the same as the original value.</returns>
        protected virtual bool ChangeProperty<T>(ref T field, T value, [CallerMemberName] String propertyName = null)
        {
            // Setting is skipped and the field left unchanged when a null name is passed
            // explicitly.
            if (propertyName == null) 
                return false;
            if (!Equals(field, value))
            {
                // unwire original INotifyCollectionChanged, if rigged up, before changing field value
                if (field is INotifyCollectionChanged)
                    DisconnectCollectionChangedHandler(propertyName, (INotifyCollectionChanged)field);

                field = value;

                // wire new INotifyCollectionChanged, if supported, after changing field value
                if (field is INotifyCollectionChanged)
                    ConnectCollectionChangedHandler(propertyName, (INotifyCollectionChanged)field);

                OnPropertyChanged(propertyName);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Notifies all interested objects that propertyName has changed.  This is not intended to be used if a property uses the ChangeProperty(T, T, propertyName) method.  Otherwise a double update notification will be fired.
        /// </summary>
        protected void OnThisPropertyChanged([CallerMemberName] String propertyName = null)
        {
            OnPropertyChanged(propertyName);
        }

        /// <summary>
        /// Notifies all interested objects that propertyName has changed.  This is not intended to be used if a property uses the ChangeProperty(T, T, propertyName) method.  Otherwise a double update notification will be fired.
        /// </summary>
        protected void OnPropertyChanged(string propertyName)
        {
            // Each top-level change starts a fresh triggered list, so separate changes always
            // notify.
            OnPropertyChangedImpl(propertyName, new List<string>());
        }

        private void OnPropertyChangedImpl(string propertyName, List<string> alreadyTriggeredProperties)
        {
            // While paused, only the name is queued and dependents are not walked yet. The same
            // name can be queued more than once, and each copy fires its own notice and cascade on
            // resume.
            if (PropertiesChangedDuringPause != null)
            {
                PropertiesChangedDuringPause.Add(propertyName);
                return;
            }
            // The shared list cuts cycles between DependsUpon properties and stops a property
            // firing twice in one cascade. For example, if A and B depend on each other, changing
            // A fires A then B, and stops there.
            if (alreadyTriggeredProperties.Contains(propertyName))
                return;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
            // The name must be recorded before recursing, or a dependency cycle would recurse
            // without end.
            alreadyTriggeredProperties.Add(propertyName);

            foreach (var property in GetType().GetProperties())
            {
                foreach (var attribute in property.GetCustomAttributes<DependsUponAttribute>())
                {
                    if (attribute.OtherPropertyName == propertyName)
                    {
                        OnPropertyChangedImpl(property.Name, alreadyTriggeredProperties);
                        // One matching attribute is enough; further matches on the same property
                        // would be skipped by the triggered list anyway.
                        break;
                    }
                }
                // Properties marked DependsUponCollection also fire when the named property itself
                // is reassigned, not only when its collection's contents change.
                foreach (var attribute in property.GetCustomAttributes<DependsUponCollectionAttribute>())
                {
                    if (attribute.OtherPropertyName == propertyName)
                    {
                        OnPropertyChangedImpl(property.Name, alreadyTriggeredProperties);
                        break;
                    }
                }
            }
        }

        private bool Equals<T>(T left, T right)
        {
            if (left == null && right == null)
                return true;
            if (left == null || right == null)
                return false;
            return left.Equals(right);
        }

        List<String> PropertiesChangedDuringPause;
        private readonly object Mutex = new object();
        int PauseDepth;
        /// <summary>
        /// Prevents all properties from evaluating their PropertyChanged events until UnpauseEventTriggers is called.  Events not triggered while events are paused, will
        /// be triggered once events are resumed.
        /// </summary>
        protected void PauseEventTriggers()
        {
            lock (Mutex)
            {
                // Nested pauses share one queue, which is flushed only when the outermost pause
                // ends.
                PropertiesChangedDuringPause = PropertiesChangedDuringPause ?? new List<string>();
                ++PauseDepth;
            }
        }

        /// <summary>
        /// Resumes update events for all properties.  PauseEventTriggers  and UnpauseEventTriggers can be called multiple times, so long as they are balanced.
        /// </summary>
        protected void UnpauseEventTriggers()
        {
            List<string> triggeredEvents = null;
            lock (Mutex)
            {
                // An unbalanced call throws, so the depth never goes below zero.
                if (PauseDepth == 0)
                    throw new InvalidOperationException("Cannot invoke `UnpauseEventTriggers' without invoking `PauseEventTriggers' first.");
                --PauseDepth;
                if (PauseDepth == 0)
                {
                    triggeredEvents = PropertiesChangedDuringPause;
                    PropertiesChangedDuringPause = null;
                }
            }
            // The queued names are raised after the lock is released, so listener code never runs
            // while holding Mutex.
            if (triggeredEvents != null)
                foreach (var se in triggeredEvents)
                    OnPropertyChanged(se);
        }

        private void ConnectCollectionChangedHandler(string propertyName, INotifyCollectionChanged collection)
        {
            // Any change to the collection counts, whatever its kind or sender.
            NotifyCollectionChangedEventHandler handler = (_s, _e) => OnPropertyCollectionChanged(propertyName);
            PropertyCollectionChangedHandlers[propertyName] = handler;
            collection.CollectionChanged += handler;
        }

        private void DisconnectCollectionChangedHandler(string propertyName, INotifyCollectionChanged collection)
        {
            NotifyCollectionChangedEventHandler handler = null;
            if (PropertyCollectionChangedHandlers.TryGetValue(propertyName, out handler))
                collection.CollectionChanged -= handler;
        }

        private readonly Dictionary<string, NotifyCollectionChangedEventHandler> PropertyCollectionChangedHandlers = new Dictionary<string, NotifyCollectionChangedEventHandler>();

        /// <summary>
        /// Notifies containter of changes to a collection underlying a property.
        /// </summary>
        protected void OnThisPropertyCollectionChanged([CallerMemberName] String propertyName = null)
        {
            OnPropertyCollectionChangedImpl(propertyName);
        }

        /// <summary>
        /// Notifies containter of changes to a collection underlying a property.
        /// </summary>
        protected void OnPropertyCollectionChanged(string propertyName)
        {
            OnPropertyCollectionChangedImpl(propertyName);
        }

        /// <summary>
        /// Only dependents are notified here, not the named property itself. Each dependent then
        /// cascades through OnPropertyChanged.
        /// </summary>
        private void OnPropertyCollectionChangedImpl(String propertyName)
        {
            foreach (var property in GetType().GetProperties())
            {
                foreach (var attribute in property.GetCustomAttributes<DependsUponCollectionAttribute>())
                {
                    if (attribute.OtherPropertyName == propertyName)
                    {
                        OnPropertyChanged(property.Name);
                        break;
                    }
                }
            }
        }
    }
}
