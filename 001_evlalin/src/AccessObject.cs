using System;
using System.Threading.Tasks;

namespace evlalin
{
	/// <summary>
	/// Base contract for records that can be loaded by primary key, saved and locked remotely
	/// through an Access backend; the lock methods need a loaded key to build the resource
	/// descriptor.
	/// </summary>
	public abstract class AccessObject : ILockable, ISaveLoadable
	{
		#region Properties

		/// <summary>
		/// Set by derived constructors; every load, save and lock call goes through this backend.
		/// </summary>
		public Access Access { get; protected set; }

		/// <summary>
		/// Identifies the remote resource for lock calls, so it must be stable for a loaded object.
		/// </summary>
		public abstract string ResourceDescriptor { get; }

		public abstract int Id { get; protected set; }

		public abstract bool New { get; protected set; }

		/// <summary>
		/// Leading part of ResourceDescriptor, combined with Id.
		/// </summary>
		public abstract string ResourceDescriptorPrefix { get; }

		#endregion

		#region Behaviors

		public abstract Task Load(int id);

		public abstract Task Save();

		/// <summary>
		/// Saves the object without recording a change group.
		/// </summary>
		public abstract Task SaveWithoutChangeTracking();

		/// <summary>
		/// Push a remote lock. In order for this operation to succeed, the local copy of the object
		/// must be loaded with a remote primary key. Otherwise the operation, as the underlying resource
		/// type and identifier cannot be gettered. 
		/// </summary>
		public abstract Task Lock(Func<int, Task<string>> userNameProvider = null);

		/// <summary>
		/// Try to make a remote lock. In order for this operation to succeed, the local copy of the object
		/// must be loaded with a remote primary key. This method won't throw any error as long as the
		/// `failed to acquire lock' case is the only case.
		/// </summary>
		public abstract Task<LockResult> TryLock();

		/// <summary>
		/// Release the remote lock. In order for this operation to succeed, the local copy of the object
		/// must be loaded with a remote primary key.
		/// </summary>
		public abstract Task Unlock();

		#endregion
	}
}
