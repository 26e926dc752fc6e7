using System;
using System.Linq;
using System.Reflection;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace evlalin
{
	public struct WorkOrderTag
	{
		public WorkOrderTagNamespace Namespace { get; }
		public string Key { get; }
		public string Value { get; }

		public WorkOrderTag( WorkOrderTagNamespace @namespace, string key, string value )
		{
			Namespace = @namespace;
			Key = key;
			Value = value;
		}

		public WorkOrderTag( eWorkOrderTag workOrderTag )
		{
			if ( workOrderTag == null )
				throw new ArgumentNullException( nameof( workOrderTag ) );

			// Enum.Parse throws if the stored namespace text has no matching enum member.
			Namespace = (WorkOrderTagNamespace)Enum.Parse( typeof( WorkOrderTagNamespace ), workOrderTag.Namespace );
			Key = workOrderTag.Key;
			Value = workOrderTag.Value;
		}
	}

	public class WorkOrderTagChangedEventArgs : EventArgs
	{
		/// <summary>
		/// Added and Removed set Previous equal to Value, so Previous only differs on Changed.
		/// </summary>
		public static WorkOrderTagChangedEventArgs CreateAdded( WorkOrderTag value )
			=> new WorkOrderTagChangedEventArgs( value, value, WorkOrderTagChangedEventArgsAction.Added );

		public static WorkOrderTagChangedEventArgs CreateRemoved( WorkOrderTag value )
			=> new WorkOrderTagChangedEventArgs( value, value, WorkOrderTagChangedEventArgsAction.Removed );

		public static WorkOrderTagChangedEventArgs CreateChanged( WorkOrderTag current, WorkOrderTag previous )
			=> new WorkOrderTagChangedEventArgs( current, previous, WorkOrderTagChangedEventArgsAction.Changed );

		public WorkOrderTag Value { get; }
		public WorkOrderTag Previous { get; }
		public WorkOrderTagChangedEventArgsAction Action { get; }

		private WorkOrderTagChangedEventArgs( WorkOrderTag value, WorkOrderTag previous,
			WorkOrderTagChangedEventArgsAction action )
		{
			Value = value;
			Previous = previous;
			Action = action;
		}
	}

	public class WorkOrderTagObjectHelper
	{
		public WorkOrderTagsCollection Collection { get; }

		public WorkOrderTagObjectHelper( WorkOrderTagsCollection collection )
		{
			// All tags are read and written through this collection; the helper holds no state of
			// its own.
			Collection = collection ?? throw new ArgumentNullException( nameof( collection ) );
		}

		public void SetObject<T>( WorkOrderTagNamespace @namespace, string key, T obj )
			=> SetObject( typeof( T ), @namespace, key, obj );

		private void SetObject( Type type, WorkOrderTagNamespace @namespace, string key, object obj )
		{
			// Check arguments
			if ( key == null ) throw new ArgumentNullException( nameof( key ) );

			// Remove anything that was within the scope of the object we're about to set, but may have been
			// unset in the new object.
			ClearObject( @namespace, key );

			// Don't attempt to log null objects since we've already removed any that exist
			if ( obj == null ) return;

			// Loop through each property in this type and log their values
			foreach ( var propertyInfo in type.GetProperties() )
			{
				// Maintain a "namespace" within property names, like "Product.Make"
				var propertyKey = key + "." + propertyInfo.Name;

				// If this property is a generic type, check for lists and observablecollections
				if ( propertyInfo.PropertyType.IsGenericType  &&
					( propertyInfo.PropertyType.GetGenericTypeDefinition() == typeof( List<> ) ||
					propertyInfo.PropertyType.GetGenericTypeDefinition() == typeof( ObservableCollection<> ) ) )
				{
					// Store this list as an array
					SetArray( propertyInfo.PropertyType.GetGenericArguments()[ 0 ], @namespace, propertyKey,
						(IEnumerable)propertyInfo.GetValue( obj ) );
					// List and ObservableCollection properties are stored as arrays under
					// "key.Prop.Length" and "key.Prop.0", "key.Prop.1" and so on, e.g.
					// "Product.Parts.Length".
					continue;
				}

				// Try to render this property as plain text
				if ( StringTools.TryRender( propertyInfo.GetValue( obj ), propertyInfo.PropertyType,
						out var value ) )
				{
					// Save the rendered text
					if ( value == null )
						Collection.Unset( @namespace, propertyKey );
					else Collection.Set( @namespace, propertyKey, value );
				}
				else
				{
					// If we can't render something we should stop doing whatever we're doing
					throw new ArgumentException( $"The given object's property `{propertyInfo.Name}' of type " +
						$"`{propertyInfo.PropertyType.Name}' is not renderable and therefore not storeable within a " +
						$"tag." );
				}
			}
		}

		public T GetObject<T>( WorkOrderTagNamespace @namespace, string key ) where T : new()
			=> GetObject( @namespace, key, new T() );

		public T GetObject<T>( WorkOrderTagNamespace @namespace, string key, T obj )
			=> (T)GetObject( typeof( T ), @namespace, key, obj );

		private object GetObject( Type type, WorkOrderTagNamespace @namespace, string key )
			=> GetObject( type, @namespace, key, Activator.CreateInstance( type ) );

		private object GetObject( Type type, WorkOrderTagNamespace @namespace, string key, object obj )
		{
			// Check arguments
			if ( key == null ) throw new ArgumentNullException( nameof( key ) );
			if ( obj == null ) throw new ArgumentNullException( nameof( obj ) );

			// An empty key gives unprefixed property names; SetObject always adds the dot, so an
			// empty key written there reads back differently.
			var prefix = string.IsNullOrEmpty( key ) ? "" : key + ".";
			// Loop through each property in this type and log their values
			foreach ( var propertyInfo in type.GetProperties() )
			{
				// Maintain a "namespace" within property names, like "Product.Make"
				string propertyKey = prefix + propertyInfo.Name;

				// If this property is a generic type, check for lists and observablecollections
				if ( propertyInfo.PropertyType.IsGenericType &&
					( propertyInfo.PropertyType.GetGenericTypeDefinition() == typeof( List<> ) ||
					propertyInfo.PropertyType.GetGenericTypeDefinition() == typeof( ObservableCollection<> ) ) )
				{
					// Get the array values
					var genericList = ToGenericList( propertyInfo.PropertyType,
						GetArray( propertyInfo.PropertyType.GetGenericArguments()[ 0 ], @namespace, propertyKey ) );

					// List properties are always replaced, and with an empty list when no Length
					// tag exists.
					propertyInfo.SetValue( obj, genericList );
					continue;
				}

				// Missing or unparseable tags leave the property at its value in the supplied
				// object, so defaults survive a partial read.
				if ( Collection.Contains( @namespace, propertyKey ) &&
					StringTools.TryParse( Collection.Get( @namespace, propertyKey ),
					propertyInfo.PropertyType, out var value ) )
				{
					// Set the value
					propertyInfo.SetValue( obj, value );
				}
			}

			return obj;
		}

		public void ClearObject( WorkOrderTagNamespace @namespace, string key )
		{
			if ( key == null ) throw new ArgumentNullException( nameof( key ) );

			// Get an enumerable that matches anything that's within this object's scope
			foreach ( var tag in Collection.Where( tag => tag.Namespace == @namespace &&
				( tag.Key.Equals( key, StringComparison.OrdinalIgnoreCase ) ||
				tag.Key.StartsWith( key + ".", StringComparison.OrdinalIgnoreCase ) ) ).ToList() )
			{
				Collection.Unset( @namespace, tag.Key );
			}
		}

		public void SetArray<T>( WorkOrderTagNamespace @namespace, string key, IEnumerable<T> enumerable )
			=> SetArray( typeof( T ), @namespace, key, (IEnumerable)enumerable );

		private void SetArray( Type elementType, WorkOrderTagNamespace @namespace, string key,
			IEnumerable enumerable )
		{
			// Check arguments
			if ( key == null ) throw new ArgumentNullException( nameof( key ) );

			// Remove anything that exists in the opject's scope in case we're going to set a smaller array
			ClearObject( @namespace, key );

			// Don't store nulls
			if ( enumerable == null ) return;

			// Store the length
			Collection.Set( @namespace, key + ".Length", enumerable.Cast<object>().Count() );

			// Loop through each index
			var i = 0;
			foreach ( var value in enumerable )
			{
				// Each element is stored as an object under its index, so its properties become
				// keys like "key.0.Name".
				SetObject( elementType, @namespace, $"{key}.{i}", value );
				++i;
			}
		}

		public IEnumerable<T> GetArray<T>( WorkOrderTagNamespace @namespace, string key ) where T : new()
			=> (IList<T>)ToGenericList( typeof( List<T> ), GetArray( typeof( T ), @namespace, key ) );

		private IEnumerable GetArray( Type elementType, WorkOrderTagNamespace @namespace, string key )
		{
			// Check arguments
			if ( key == null ) throw new ArgumentNullException( nameof( key ) );

			// Parse the length of the array
			var length = Collection.GetOrDefault<int>( @namespace, key + ".Length" );

			// Loop through each index and add the value to an array
			var array = new ArrayList();
			// Elements are rebuilt through Activator.CreateInstance, so the element type needs a
			// parameterless constructor.
			for ( var i = 0; i < length; ++i )
			{
				// Get an object
				var value = GetObject( elementType, @namespace, $"{key}.{i}" );

				// Add the object to the array
				array.Add( value );
			}

			return array;
		}

		/// <summary>
		/// Converts an enumerable to a list of given type.
		/// </summary>
		/// <param name="listType">A List of something type.</param>
		/// <param name="enumerable">Anything with IEnumerable interface.</param>
		/// <returns>A list of specified type.</returns>
		private IList ToGenericList( Type listType, IEnumerable enumerable )
		{
			// Create a new list
			var list = (IList)Activator.CreateInstance( listType );
			// Loop through each value
			foreach ( var value in enumerable )
			{
				// Add to the list
				list.Add( value );
			}
			// The list type must have a parameterless constructor and accept each value; a wrong
			// element type throws on Add.
			return list;
		}
	}
}
