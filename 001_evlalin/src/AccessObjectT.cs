using System;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;

namespace evlalin
{
	public abstract partial class AccessObject<T> : AccessObject where T : class, INotifyPropertyChanged, new()
	{
		/// <summary>
		/// Sentinel Id meaning no data is bound; the load, lock and save guards compare against it.
		/// </summary>
		public const int NOT_LOADED_ID = -1; // The object is neither New nor Loaded
		/// <summary>
		/// Sentinel Id of a created object whose key has not been issued yet; saving fetches a real
		/// key first.
		/// </summary>
		public const int NOT_ACQUIRED_ID = -2;

		/// <summary>
		/// Must match a settable property of T, because Create writes Id through reflection by this
		/// name.
		/// </summary>
		public abstract string IdName { get; } // Used when issuing identifier when the object is New and when binding the object identifier

		#region Constructors

		protected AccessObject(Access access)
		{
			if (access == null) throw new ArgumentNullException(nameof(access));
			Access = access;
			// Created once and reused; Unload and SavePostUpload reset it instead of replacing it.
			ChangeGroup = new ChangeGroup();

			// Consider this object as not new
			New = false;
		}

		#endregion

		#region Common Intrinsic Behavior

		public event EventHandler BeforeSave;
		public event EventHandler AfterSave;
		public event EventHandler BeforeLoad;
		public event EventHandler AfterLoad;

		/// <summary>
		/// This event is trigger whenever some property of the header has changed value.
		/// It is used to construct the local change group.
		/// </summary>
		public event EventHandler<PropertyChangedEventArgs> HeaderPropertyChanged;

		public ChangeGroup ChangeGroup { get; private set; }

		public bool HasChanges
		{
			get { return ChangeGroup.HasChanges; }
		}

		#endregion

		#region Data-Access Internal LifeCycle Overrides

		protected abstract string ObjectName { get; }

		/// <summary>
		/// Release any reference to the header or primitives on behalf of the derived type
		/// </summary>
		/// <remarks>
		/// Methods that needs to be used in the override of the subclass:
		/// `ReleaseFromChangeGroup' when any primitive or composite object must be removed
		/// from the change group
		/// </remarks>
		protected abstract void UnloadImpl();
		
		/// <summary>
		/// Prepare any primitive or composite object(s) while the header object has already been created on behalf of the derived type
		/// </summary>
		/// <remarks>
		/// Methods that needs to be used in the override of the subclass:
		/// `AttachToChangeGroup' when any primitive or composite object has to be attached
		/// to the change group
		/// </remarks>
		protected abstract void CreateImpl();
		
		/// <summary>
		/// Get the query needed to retrieve all material from database
		/// </summary>
		/// <remarks>
		/// The query group returned from this method is mapped onto the specific properties
		/// of the subclass using a conventional mapping pattern
		/// </remarks>
		protected abstract Query[][] GetLoadQueries(int id);
		
		/// <summary>
		/// Consume the result query group and bind to specific properties of the subclass
		/// </summary>
		/// <remarks>
		/// Any object bound to the subclass property needs to be `AttachToChangeGroup'ed.
		/// </remarks>
		protected abstract Task LoadImpl(int id, DbListGroup listGroup);

		/// <summary>
		/// Extract any primitive or composite objects to a db list group to be saved to the backend
		/// </summary>
		/// <remarks>
		/// The definition of `SaveHeader' says to implementation specification: if the object
		/// is `New', then every object bound to the subclass property needs to be `AttachToChangeGroup'ed. Otherwise,
		/// primitive objects only needs to be set with state `Added', `Removed' or `Changed' as appropriate, while
		/// composite objects needs to be explicitly detached according to current requirement.
		/// </remarks>
		protected abstract Task SaveImpl(DbListGroup listGroup);

		/// <summary>
		/// Bind header to any active change group for support of **local tracking of changes**.
		/// This method is only used in tree-type classes
		/// </summary>
		protected abstract void BindToChangeGroupImpl();

		#endregion 

		#region Overrided Behaviors

		public override bool New { get; protected set; }

		public T Header { get; private set; }

		public override string ResourceDescriptor
		{
			// For example, prefix "WO" and Id 42 give "WO:42"; an unloaded object would give
			// "WO:-1", which is why lock calls assert loaded first.
			get { return string.Format("{0}:{1}", ResourceDescriptorPrefix, Id); }
		}

		public override async Task Load(int id)
		{
			// Reloading the same id is allowed; loading a different id requires Unload first.
			AssertUnloadedOrLoadedWith(id);
			AssertNotNew();
			BeforeLoad?.Invoke(this, new EventArgs());
			// New is already false at this point because AssertNotNew passed; setting it keeps the
			// Added state out of BindToChangeGroup.
			New = false;
			// An existing header is reused so outside PropertyChanged subscriptions are kept
			// across a reload.
			InstantiateHeaderObjectIfNull();
			var queries = GetLoadQueries(id);
			var listGroup = await Access.QueryGroup(queries);
			await LoadImpl(id, listGroup);
			// Tracking is attached only after LoadImpl fills in values, so loaded data is not
			// recorded as user changes.
			BindToChangeGroup();
			AfterLoad?.Invoke(this, new EventArgs());
		}

		public override async Task<LockResult> TryLock()
		{
			AssertLoaded();
			return await Access.LockResource(ResourceDescriptor);
		}

		public override async Task Lock(Func<int, Task<string>> userNameProducer = null)
		{
			AssertLoaded();
			var lockResult = await TryLock();
			// Only a failed acquisition throws here; any error raised inside TryLock passes
			// straight through.
			if (!lockResult.Successful)
			{
				// Without a userNameProducer the lock holder's name is looked up in eUser by the id
				// the exception factory passes in.
				throw await LockAcquisitionFailureException.CreateAsync(lockResult, userNameProducer ?? (async (int id) =>
				{
					var userList = await Access.ReadWhere<eUser>("[UserID] = {0}", id);
					return userList?.FirstOrDefault()?.UserName;
				}));
			}
		}

		public override async Task Unlock()
		{
			AssertLoaded();
			await Access.ReleaseResourceLock(ResourceDescriptor);
		}

		public override async Task Save()
		{
			AssertLoaded();
			// Unlike Load, Save needs an Id other than NOT_LOADED_ID, so a Created object with
			// NOT_ACQUIRED_ID may be saved.
			await (await SavePrepareUpload(false)).Upload();
			await SavePostUpload();
		}

		public override async Task SaveWithoutChangeTracking()
		{
			AssertLoaded();
			// Identical to Save except that no eChangeGroup audit rows are added to the upload.
			await (await SavePrepareUpload(true)).Upload();
			await SavePostUpload();
		}

		#endregion

		#region Public Behaviors

		public void Create()
		{
			// Create needs an unloaded object, so call Unload before reusing a loaded instance.
			AssertUnloaded();
			InstantiateHeaderObjectAndSetNew();
			CreateImpl();
			BindToChangeGroup();
		}

		public void Unload()
		{
			// UnloadImpl runs first so it can still reach Header and lists to detach them; the
			// assert after it needs the derived Id reset to NOT_LOADED_ID.
			UnloadImpl();
			AssertUnloaded();
			// Unsubscribing stops a dropped header from raising HeaderPropertyChanged on this
			// object.
			if (Header != null) Header.PropertyChanged -= Header_PropertyChanged;
			Header = null;
			New = false;
			ChangeGroup.Reset();
		}

		#endregion

		#region Internal & Protected Behaviors

		protected void AssertLoaded()
		{
			if (Id == NOT_LOADED_ID) throw new InvalidOperationException(string.Format("{0} must be loaded.", ObjectName));
		}

		protected void AssertUnloaded()
		{
			if (Id != NOT_LOADED_ID) throw new InvalidOperationException(string.Format("{0} must be unloaded.", ObjectName));
		}

		protected void AssertUnloadedOrLoadedWith(int id)
		{
			if (Id != NOT_LOADED_ID && Id != id) throw new InvalidOperationException(string.Format("{0} must be unloaded, or loaded with data of {1}.", ObjectName, id));
		}

		protected void AssertNotNew()
		{
			if (New) throw new InvalidOperationException(string.Format("{0} is currently marked as `New'.", ObjectName));
		}

		protected void AttachToChangeGroup<U>(DbList<U> list) where U : INotifyPropertyChanged
		{
			if (list != null) ChangeGroup.Attach<DbList<U>, U>(list);
		}

		protected void AttachToChangeGroup(T headerRecord, ChangeAction changeAction = ChangeAction.None)
		{
			if (headerRecord != null) ChangeGroup.AttachSingleObject(headerRecord, changeAction);
		}

		protected void ReleaseFromChangeGroup(T headerRecord)
		{
			if (headerRecord != null) ChangeGroup.DetachSingleObject<T>(headerRecord);
		}

		protected void BindToChangeGroup()
		{
			// A new header is tracked as Added, a loaded one as unchanged so only later edits
			// count.
			if (Header != null) ChangeGroup.AttachSingleObject(Header, New ? ChangeAction.Added : ChangeAction.None);
			BindToChangeGroupImpl();
		}
		
		protected void ReleaseFromChangeGroup<U>(DbList<U> list) where U : INotifyPropertyChanged
		{
			if (list != null) ChangeGroup.Detach<DbList<U>, U>(list);
		}

		protected async Task<DbListGroup> SavePrepareUpload(bool ignoreChangeTracking = false)
		{
			BeforeSave?.Invoke(this, new EventArgs());
			// The key must exist before SaveHeader and SaveImpl, because records and the audit
			// PrimaryID use Id.
			if (Id == NOT_ACQUIRED_ID) await FetchId();
			var listGroup = new DbListGroup(Access);
			SaveHeader(listGroup);
			await SaveImpl(listGroup);
			// Audit rows are added last so GetChanges sees everything SaveImpl tracked.
			if (!ignoreChangeTracking) SaveChangeGroup(listGroup);
			return listGroup;
		}

		protected async Task SavePostUpload()
		{
			// Runs after the upload succeeds; if Upload throws, New and the change group stay as
			// they were so a retry resends the same data.
			await OnUploadAsync();
			New = false;
			ChangeGroup.Reset();
			// Tracking is rebuilt from the saved state, so the next save records only new edits.
			BindToChangeGroup();
			AfterSave?.Invoke(this, new EventArgs());
		}

		protected void InstantiateHeaderObjectIfNull()
		{
			if (Header == null)
			{
				Header = new T();
				Header.PropertyChanged += Header_PropertyChanged;
			}
		}

		protected void InstantiateHeaderObjectAndSetNew()
		{
			AssertUnloaded();
			Id = NOT_ACQUIRED_ID;
			if (Header != null) Header.PropertyChanged -= Header_PropertyChanged;
			Header = new T();
			Header.PropertyChanged += Header_PropertyChanged;
			// Throws if IdName is not a public property of T or its type cannot take an int.
			typeof(T).GetProperty(IdName).SetValue(Header, Id);
			New = true;
		}

		private void Header_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			HeaderPropertyChanged?.Invoke(this, e);
		}

		protected virtual async Task FetchId()
		{
			Id = await Access.CreateID(IdName);
		}

		protected virtual async Task OnUploadAsync()
		{
			await Task.CompletedTask;
		}

		protected virtual void SaveHeader(DbListGroup listGroup)
		{
			if (Header == null) return;
			var headerList = new DbList<T>();
			headerList.Add(Header);
			if (!New)
			{
				// Marking the existing header Modified makes the upload issue an update rather than
				// an insert; a New header stays Added.
				headerList.AcceptChanges();
				headerList.SetItemState(Header, ItemState.Modified);
			}
			listGroup.Add(headerList);
		}

		private void SaveChangeGroup(DbListGroup listGroup)
		{
			// Nothing is recorded when there are no tracked changes, so saves without edits leave
			// no empty audit group.
			if (!ChangeGroup.HasChanges) return;
			var changeGroupRecord = new eChangeGroup
			{
				ChangeGroupUID = TemporalGuidTools.CreateUID(),
				PrimaryTable = typeof(T).Name,
				PrimaryID = Id,
				Time = DateTime.UtcNow,
				UserID = Access.UserId
			};
			var changeGroupList = new DbList<eChangeGroup>();
			changeGroupList.Add(changeGroupRecord);
			var changes = ChangeGroup.GetChanges();
			var changeList = changes.Item1;
			var changePropertyList = changes.Item2;
			foreach (var change in changeList)
			{
				// Every change and property row is linked to the single new group by its UID.
				change.ChangeGroupUID = changeGroupRecord.ChangeGroupUID;
			}
			foreach (var changeProperty in changePropertyList)
			{
				changeProperty.ChangeGroupUID = changeGroupRecord.ChangeGroupUID;
			}
			listGroup.Add(changeGroupList).Add(changeList).Add(changePropertyList);
		}

		#endregion
	}
}
