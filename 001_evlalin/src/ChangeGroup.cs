/*
 * Tracks edits to objects that raise property and collection notifications, keeping one Change
 * record per object, keyed by the object itself. Objects enter singly or through an attached list.
 * List events turn new items into AddChange records and removed items into DeleteChange records,
 * or drop them if they were only added. The first property change on an object turns its NoChange
 * record into an UpdateChange. NoChange and UpdateChange carry a member-copied snapshot taken at
 * attach time, and Undo copies that snapshot back onto the live object. GetChanges flattens the
 * records into eChange rows and eChangeProperty rows linked by ChangeNumber.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Reflection;

namespace evlalin
{
	public class ChangeGroup
	{
		/// <summary>
		/// Base record for one tracked object: List is the list it belongs to, or null when
		/// attached singly, and Current is the live instance being edited.
		/// </summary>
		public abstract class Change
		{
			public abstract ChangeAction Action { get; }
			public abstract bool ConstitutesChange { get; }
			public object Current { get; private set; }
			public object List { get; private set; }
			public Change(object list, object current)
			{
				List = list;
				Current = current;
			}
			public abstract Change ConvertTo(ChangeAction changeAction);
			/// <summary>
			/// Public properties of Current's runtime type; these drive both the comparison and the
			/// rows that Generate emits.
			/// </summary>
			public virtual PropertyInfo[] Properties => Current.GetType().GetProperties();
			public abstract void Undo();
			public abstract void Generate(DbList<eChange> changesList, DbList<eChangeProperty> propertiesList);
		}

		public abstract class ChangeWithOriginal : Change
		{
			private object _Original;
			public object Original
			{
				get
				{
					// Value types are returned as stored; any other snapshot goes through Clone on
					// every read, so each property lookup in ChangedProperties calls Clone again.
					if (_Original == null)
						return null;
					if (_Original.GetType().IsValueType)
						return _Original;
					return _Original.Clone(_Original.GetType());
				}
				protected set
				{
					_Original = value;
				}
			}
			public ChangeWithOriginal(object list, object original, object current) : base(list, current) => Original = original;
		}

		public class NoChange : ChangeWithOriginal
		{
			public static NoChange Create(object list, object obj)
			{
				if (obj == null)
					throw new System.ArgumentNullException(nameof(obj));
				// Needs a public parameterless constructor on the object's type; the blank
				// instance receives the snapshot through CopyMembers.
				var original = System.Activator.CreateInstance(obj.GetType());
				obj.CopyMembers(original);
				return new NoChange(list, original, obj);
			}
			public override bool ConstitutesChange => false;
			public override ChangeAction Action => ChangeAction.None;
			public NoChange(object list, object original, object current) : base(list, original, current) { }
			/// <summary>
			/// Updated and Deleted keep the same List, snapshot and live object; Added is rejected
			/// because a tracked object cannot become new.
			/// </summary>
			public override Change ConvertTo(ChangeAction changeAction)
			{
				switch (changeAction)
				{
					case ChangeAction.None:
						return this;
					case ChangeAction.Updated:
						return new UpdateChange(List, Original, Current);
					case ChangeAction.Deleted:
						return new DeleteChange(List, Original, Current);
					default:
						throw new System.ArgumentException($"cannot convert `{nameof(NoChange)}' object to `{changeAction}'");
				}
			}
			/// <summary>
			/// An untouched object contributes no rows and has nothing to restore.
			/// </summary>
			public override void Generate(DbList<eChange> changesList, DbList<eChangeProperty> propertiesList) { }
			public override void Undo() { }
		}

		public class UpdateChange : ChangeWithOriginal
		{
			public static UpdateChange Create(object list, object obj)
			{
				if (obj == null)
					throw new System.ArgumentNullException(nameof(obj));
				var original = System.Activator.CreateInstance(obj.GetType());
				obj.CopyMembers(original);
				return new UpdateChange(list, original, obj);
			}
			/// <summary>
			/// An object edited and then set back to its original values stops counting as a
			/// change. For example, Name going "A" → "B" → "A" gives an empty ChangedProperties.
			/// </summary>
			public override bool ConstitutesChange => ChangedProperties.Length > 0;
			public override ChangeAction Action => ChangeAction.Updated;
			public UpdateChange(object list, object original, object current) : base(list, original, current) { }
			/// <summary>
			/// A property counts as changed when exactly one side is null, or when both are set and
			/// Equals returns false; both null counts as unchanged.
			/// </summary>
			public PropertyInfo[] ChangedProperties
			{
				get
				{
					var list = new List<PropertyInfo>();
					foreach (var property in Properties)
					{
						object original = property.GetValue(Original);
						object current = property.GetValue(Current);
						if (original != null || current != null)
						{
							if (original == null || current == null || !original.Equals(current))
							{
								list.Add(property);
							}
						}
					}
					return list.ToArray();
				}
			}
			public override Change ConvertTo(ChangeAction changeAction)
			{
				switch (changeAction)
				{
					case ChangeAction.Updated:
						return this;
					case ChangeAction.Deleted:
						return new DeleteChange(List, Original, Current);
					default:
						throw new System.ArgumentException($"cannot convert `{nameof(UpdateChange)}' object to `{changeAction}'");
				}
			}
			public override void Generate(DbList<eChange> changesList, DbList<eChangeProperty> propertiesList)
			{
				// The record number equals this row's position in changesList, so its property
				// rows can point back to it. With two eChange rows already present, this one gets
				// number 2.
				int changeIndex = changesList.Count;
				var properties = ChangedProperties;
				// Emits nothing at all when no property differs, which keeps the numbering free of
				// gaps.
				if (properties.Length == 0)
					return;
				changesList.Add(new eChange
				{
					ChangeNumber = changeIndex,
					Action = ChangeAction.Updated.ToString(),
					Object = NameOfObject(Original)
				});
				foreach (var propInfo in properties)
				{
					propertiesList.Add(new eChangeProperty
					{
						ChangeNumber = changeIndex,
						PropertyName = propInfo.Name,
						OldValue = propInfo.GetValue(Original).Render(propInfo.PropertyType).CutOff(255),
						NewValue = propInfo.GetValue(Current).Render(propInfo.PropertyType).CutOff(255),
					});
				}
			}
			/// <summary>
			/// Copies every snapshot member back onto the live object; the snapshot itself stays as
			/// it was.
			/// </summary>
			public override void Undo() => Original.CopyMembers(Current);
		}

		public class AddChange : Change
		{
			public override bool ConstitutesChange => true;
			public override ChangeAction Action => ChangeAction.Added;
			public AddChange(object list, object current) : base(list, current) { }
			public override Change ConvertTo(ChangeAction changeAction)
			{
				switch (changeAction)
				{
					case ChangeAction.Added:
						return this;
					default:
						throw new System.ArgumentException($"cannot convert `{nameof(AddChange)}' object to `{changeAction}'");
				}
			}
			public override void Generate(DbList<eChange> changesList, DbList<eChangeProperty> propertiesList)
			{
				int changeIndex = changesList.Count;
				changesList.Add(new eChange
				{
					ChangeNumber = changeIndex,
					Action = ChangeAction.Added.ToString(),
					Object = NameOfObject(Current)
				});
				// Every public property gets a row with no old value, not only the ones that were
				// set.
				foreach (var propInfo in Properties)
				{
					propertiesList.Add(new eChangeProperty
					{
						ChangeNumber = changeIndex,
						PropertyName = propInfo.Name,
						OldValue = null,
						NewValue = propInfo.GetValue(Current).Render(propInfo.PropertyType).CutOff(255),
					});
				}
			}
			/// <summary>
			/// Objects attached singly have no list to remove them from, so undoing their addition
			/// throws.
			/// </summary>
			public override void Undo()
			{
				if (List == null)
					throw new System.InvalidOperationException($"cannot undo addition for object attached singularly");
				// Looks up a Remove overload by reflection, matching the runtime type of Current.
				var method = List.GetType().GetMethod("Remove", new[] { Current.GetType() });
				if (method == null)
					throw new System.InvalidOperationException($"cannot undo addition as list object has no suitable `Remove' method");
				method.Invoke(List, new[] { Current });
			}
		}

		public class DeleteChange : ChangeWithOriginal
		{
			public override bool ConstitutesChange => true;
			public override ChangeAction Action => ChangeAction.Deleted;
			public DeleteChange(object list, object original, object current) : base(list, original, current) { }
			public override Change ConvertTo(ChangeAction changeAction)
			{
				switch (changeAction)
				{
					case ChangeAction.Deleted:
						return this;
					default:
						throw new System.ArgumentException($"cannot convert `{nameof(DeleteChange)}' object to `{changeAction}'");
				}
			}
			public override void Generate(DbList<eChange> changesList, DbList<eChangeProperty> propertiesList)
			{
				int changeIndex = changesList.Count;
				changesList.Add(new eChange
				{
					ChangeNumber = changeIndex,
					Action = ChangeAction.Deleted.ToString(),
					Object = NameOfObject(Original)
				});
				foreach (var propInfo in Properties)
				{
					propertiesList.Add(new eChangeProperty
					{
						ChangeNumber = changeIndex,
						PropertyName = propInfo.Name,
						OldValue = propInfo.GetValue(Original).Render(propInfo.PropertyType).CutOff(255),
						NewValue = null,
					});
				}
			}
			/// <summary>
			/// Uses the snapshot's type because the snapshot is what the rows describe.
			/// </summary>
			public override PropertyInfo[] Properties => Original.GetType().GetProperties();
			public override void Undo()
			{
				if (List == null)
					throw new System.InvalidOperationException($"cannot undo deletion for object attached singularly");
				var method = List.GetType().GetMethod("Add", new[] { Current.GetType() });
				if (method == null)
					throw new System.InvalidOperationException($"cannot undo deletion as list object has no suitable `Add' method");
				// Reuses the live instance when there is one, overwrites its members from the
				// snapshot, and adds it back to the list.
				object copy = Current ?? System.Activator.CreateInstance(Original.GetType());
				Original.CopyMembers(copy);
				method.Invoke(List, new[] { copy });
			}
		}

		/// <summary>
		/// One record per object. Keys compare by the objects' own Equals and GetHashCode.
		/// </summary>
		private Dictionary<object, Change> _Changes;
		/// <summary>
		/// Guards against attaching a list twice and lets listeners be switched off and on
		/// together.
		/// </summary>
		private HashSet<INotifyCollectionChanged> AttachedLists;
		public ChangeGroup()
		{
			_Changes = new Dictionary<object, Change>();
			AttachedLists = new HashSet<INotifyCollectionChanged>();
		}
		/// <summary>
		/// NoChange records, and UpdateChange records whose values match the snapshot, are left
		/// out.
		/// </summary>
		public bool HasChanges => _Changes.Values.Any(change => change.ConstitutesChange);
		public IEnumerable<Change> Changes => _Changes.Values.Where(change => change.ConstitutesChange);
		/// <summary>
		/// Visits every record in dictionary order; each Generate decides whether it writes rows.
		/// </summary>
		public (DbList<eChange> changes, DbList<eChangeProperty> properties) GetChanges()
		{
			var changes = new DbList<eChange>();
			var attributes = new DbList<eChangeProperty>();
			foreach (var change in _Changes.Values)
				change.Generate(changes, attributes);
			return (changes, attributes);
		}
		public void Undo()
		{
			// Listeners are switched off so the restoring writes and the list Add/Remove calls
			// made by Undo create no new records.
			DisconnectAllListeners();
			try
			{
				foreach (var change in _Changes.Values)
					change.Undo();
				// Keys are copied to an array because the loop assigns into the dictionary;
				// afterwards undone additions are dropped and every other object is back to None
				// with a fresh snapshot.
				foreach (object obj in _Changes.Keys.ToArray())
					if (_Changes[obj].Action == ChangeAction.Added)
						_Changes.Remove(obj);
					else _Changes[obj] = NoChange.Create(_Changes[obj].List, obj);
			}
			finally
			{
				// Runs after undone additions were removed from _Changes, so those objects get no
				// property handler back.
				ReconnectAllListeners();
			}
		}
		public void Reset()
		{
			// The detached lists are then forgotten, so nothing is reconnected afterwards.
			DisconnectAllListeners();
			AttachedLists.Clear();
			_Changes.Clear();
		}
		public void AttachSingleObject<T>(T obj, ChangeAction changeAction = ChangeAction.None) where T : INotifyPropertyChanged
		{
			if (obj == null)
				throw new System.ArgumentNullException(nameof(obj));
			// An object already tracked keeps its current record, even when a different
			// changeAction is passed.
			if (_Changes.ContainsKey(obj))
				return; // Already attached.
			switch (changeAction)
			{
				case ChangeAction.None:
					// Only None and Added are accepted. Both pass a null List, so undoing an Added
					// entry made here throws.
					_Changes[obj] = NoChange.Create(null, obj);
					break;
				case ChangeAction.Added:
					_Changes[obj] = new AddChange(null, obj);
					break;
				default:
					throw new System.ArgumentException($"change action: `{changeAction}' not valid");
			}
			obj.PropertyChanged += Obj_PropertyChanged;
		}
		public void DetachSingleObject<T>(T obj) where T : INotifyPropertyChanged
		{
			if (obj == null)
				throw new System.ArgumentNullException(nameof(obj));
			if (!_Changes.ContainsKey(obj))
				return; // Already detached.
			obj.PropertyChanged -= Obj_PropertyChanged;
			_Changes.Remove(obj);
		}
		public void Attach<ListType, T>(ListType list) where ListType : IList<T>, INotifyCollectionChanged where T : INotifyPropertyChanged
		{
			if (list == null)
				throw new System.ArgumentNullException(nameof(list));
			if (AttachedLists.Contains(list))
				return; // Already attached.
			foreach (var obj in list)
			{
				// Objects already tracked under another list or singly are overwritten with None
				// and lose their earlier state; unsubscribing first keeps a single subscription.
				_Changes[obj] = NoChange.Create(list, obj);
				obj.PropertyChanged -= Obj_PropertyChanged;
				obj.PropertyChanged += Obj_PropertyChanged;
			}
			// The list handler is hooked after its items are recorded, so the existing items are
			// not treated as additions.
			list.CollectionChanged += List_CollectionChanged;
			AttachedLists.Add(list);
		}
		public void Detach<ListType, T>(ListType list) where ListType : IList<T>, INotifyCollectionChanged where T : INotifyPropertyChanged
		{
			if (!AttachedLists.Contains(list))
				return; // Not attached.
			AttachedLists.Remove(list);
			// Only items currently in the list are forgotten; records of items deleted from it
			// stay in _Changes.
			foreach (var obj in list)
			{
				_Changes.Remove(obj);
				obj.PropertyChanged -= Obj_PropertyChanged;
			}
			list.CollectionChanged -= List_CollectionChanged;
		}
		private void DisconnectAllListeners()
		{
			foreach (var list in AttachedLists)
				list.CollectionChanged -= List_CollectionChanged;
			// Every key came in through an INotifyPropertyChanged constraint or a cast, so this
			// cast holds for tracked objects.
			foreach (var obj in _Changes.Keys)
				((INotifyPropertyChanged)obj).PropertyChanged -= Obj_PropertyChanged;
		}
		private void ReconnectAllListeners()
		{
			foreach (var list in AttachedLists)
				list.CollectionChanged += List_CollectionChanged;
			foreach (var obj in _Changes.Keys)
				((INotifyPropertyChanged)obj).PropertyChanged += Obj_PropertyChanged;
		}
		private void List_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			switch (e.Action)
			{
				case NotifyCollectionChangedAction.Add:
					{
						foreach (var obj in e.NewItems)
						{
							((INotifyPropertyChanged)obj).PropertyChanged += Obj_PropertyChanged;
							// Overwrites any earlier record, so an item deleted and then added
							// again is reported as an addition.
							_Changes[obj] = new AddChange(sender, obj);
						}
					}
					break;
				case NotifyCollectionChangedAction.Replace:
				case NotifyCollectionChangedAction.Remove:
					{
						// A replacement is handled as adding the new items and then removing the
						// old ones.
						if (e.Action == NotifyCollectionChangedAction.Replace)
						{
							foreach (var obj in e.NewItems)
							{
								((INotifyPropertyChanged)obj).PropertyChanged += Obj_PropertyChanged;
								_Changes[obj] = new AddChange(sender, obj);
							}
						}
						foreach (var obj in e.OldItems)
						{
							((INotifyPropertyChanged)obj).PropertyChanged -= Obj_PropertyChanged;
							// An item that was only added simply disappears. AddChange cannot
							// convert to Deleted, hence the check. An old item that is not tracked
							// makes the indexer throw KeyNotFoundException.
							if (_Changes[obj].Action == ChangeAction.Added)
								_Changes.Remove(obj);
							else _Changes[obj] = _Changes[obj].ConvertTo(ChangeAction.Deleted);
						}
					}
					break;
				case NotifyCollectionChangedAction.Reset:
					{
						// Reset carries no old items, so the records owned by this list are found
						// through their List value. Move actions match no case and change nothing.
						foreach (var item in _Changes.Keys.ToArray())
						{
							if (_Changes[item].List == sender)
							{
								((INotifyPropertyChanged)item).PropertyChanged -= Obj_PropertyChanged;
								if (_Changes[item].Action == ChangeAction.Added)
									_Changes.Remove(item);
								else _Changes[item] = _Changes[item].ConvertTo(ChangeAction.Deleted);
							}
						}
					}
					break;
			}
		}
		private void Obj_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// Only untouched objects change state: an UpdateChange keeps its attach-time snapshot,
			// and Added or Deleted records are not affected.
			if (_Changes[sender].Action == ChangeAction.None)
				_Changes[sender] = _Changes[sender].ConvertTo(ChangeAction.Updated);
		}

		private static string NameOfObject(object obj)
		{
			if (obj == null)
				throw new System.ArgumentNullException(nameof(obj));
			// Collects the values of properties marked PrimaryKey, in reflection order. A type
			// without such properties is named by its type name alone.
			var parts = new List<object>();
			foreach (var property in obj.GetType().GetProperties())
			{
				if (property.GetCustomAttribute<PrimaryKeyAttribute>() != null)
					parts.Add(property.GetValue(obj));
			}
			if (parts.Count == 0)
				return obj.GetType().Name;
			return ResourceDescriptorTools.Create(obj.GetType().Name, parts);
		}
	}
}
