/*
 * Loads one customer's header row and eight related lists, then writes changes back through hooks
 * that the AccessObject base class calls. GetLoadQueries returns two query batches: one keyed on
 * CustomerID, and one keyed on the StoreIDs of that customer's stores. LoadImpl takes each list
 * from the resulting DbListGroup. SaveImpl first stamps CustomerId onto rows, gives new rows fresh
 * IDs, and adds each list to the group. Stores must be saved before the store-level lists, because
 * new StoreIDs are carried onto those lists. The list properties and CustomerId are shared state;
 * CustomerId is -1 whenever nothing is loaded.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace evlalin
{
	/// <summary>
	/// Provides a mechanism for loading, saving and managing customers
	/// and their associated information.
	/// </summary>
	/// <remarks>
	/// Provides:
	///   1) View on arbitrary snapshot of a customer [at Load time]
	///      Modifications are only to the snapshot - actual data is
	///      not affected.
	///   2) Full Handle Capabilities
	///      - Add Contacts to customer (people that work at the 
	///        customer's places)
	///      - Add Stores to customer (just database records
	///      - Manage Stores (Street Address, Associated Software)
	///
	/// Stores require software associations because if the software
	/// is unknown, the job cannot possibly fulfill the majority of 
	/// completion requirements.
	/// </remarks>
	public class Customer : AccessObject<eCustomer>
	{
		/// <summary>
		/// Throws ArgumentException when the store ID is not positive or no store row has that ID.
		/// </summary>
		public static async Task<Customer> LoadCustomerFromStoreId(Access access, int storeId)
		{
			return await LoadCustomerFromStoreIdImpl(access, storeId, false);
		}

		/// <summary>
		/// Returns null in those same two cases; a null access still throws.
		/// </summary>
		public static async Task<Customer> LoadCustomerFromStoreIdOrNull(Access access, int storeId)
		{
			return await LoadCustomerFromStoreIdImpl(access, storeId, true);
		}

		/// <summary>
		/// Only the store's CustomerID column is fetched, and a new Customer is then fully loaded
		/// for that ID. Example: storeId 0 with allowNullReturn true returns null before any query
		/// runs.
		/// </summary>
		public static async Task<Customer> LoadCustomerFromStoreIdImpl(Access access, int storeId, bool allowNullReturn)
		{
			if (access == null)
				throw new ArgumentNullException(nameof(access));

			if (storeId <= 0)
			{
				if (allowNullReturn)
					return null;

				throw new ArgumentException($"Bad store ID: {storeId}.", nameof(storeId));
			}

			eStore store = await access.Query<eStore>()
				.Where(s => s.StoreID == storeId)
				.FetchOne("CustomerID");

			if (store == null)
			{
				if (allowNullReturn)
					return null;

				throw new ArgumentException($"No such store with ID of {storeId}.", nameof(storeId));
			}

			Customer ret = new Customer(access);

			await ret.Load(store.CustomerID);

			return ret;
		}

		/// <summary>
		/// Is -1 until LoadImpl sets it, and reset to -1 by UnloadImpl; it is stamped onto child
		/// rows during save.
		/// </summary>
		public int CustomerId { get; private set; }
		public DbList<eStore> Stores { get; private set; }
		public DbList<eStoreSoftware> StoreSoftwares { get; private set; }
		public DbList<eStoreTerritory> StoreTerritories { get; private set; }
		public DbList<eStoreRemark> StoreRemarks { get; private set; }
		public DbList<eStoreDefaultWorkOrderRemark> StoreDefaultWorkOrderRemarks { get; private set; }
		public DbList<eCustomerContact> Contacts { get; private set; }
		public DbList<eCustomerRemark> Remarks { get; private set; }
		public DbList<eCustomerDefaultWorkOrderRemark> DefaultWorkOrderRemarks { get; private set; }

        #region Properties/Methods Required for AccessObject
        public override string IdName => nameof(eCustomer.CustomerID);
        /// <summary>
        /// Backs the base class's Id with CustomerId, so a write through either one changes both.
        /// </summary>
        public override int Id
		{
			get { return CustomerId; }
			protected set { CustomerId = value; }
		}
		public override string ResourceDescriptorPrefix => CustomerDescriptorPrefix;
		public const string CustomerDescriptorPrefix = "CUST";
		protected override string ObjectName => "Customer";
		#endregion
		/// <summary>
		/// Per-instance lookup caches keyed by ID; each one fetches a single row through Access by
		/// that ID.
		/// </summary>
		private readonly AsyncCache<int, eSoftwareType> SoftwareTypeCache;
		private readonly AsyncCache<int, eTerritory> TerritoryCache;
		private readonly AsyncCache<int, eItem> ItemCache;

		public Customer(Access access) : base(access)
		{
			this.CustomerId = -1;

			SoftwareTypeCache = new AsyncCache<int, eSoftwareType>(async (softwareTypeId) => { return await this.Access.Query<eSoftwareType>().Where(softwareType => softwareType.SoftwareID == softwareTypeId).FetchOne(); });
			TerritoryCache = new AsyncCache<int, eTerritory>(async (territoryId) => { return await this.Access.Query<eTerritory>().Where(territory => territory.TerritoryID == territoryId).FetchOne(); });
			ItemCache = new AsyncCache<int, eItem>(async (itemId) => { return await this.Access.Query<eItem>().Where(item => item.ItemID == itemId).FetchOne(); });
		}
		/// <summary>
		/// Gives a new customer Active status, a UTC creation time and empty lists, so the save
		/// helpers add those lists instead of skipping them as null.
		/// </summary>
		protected override void CreateImpl()
		{
			this.Header.CreateTime = DateTime.UtcNow;
			this.Header.Status = CustomerStatus.Active.ToString();

			this.Stores = new DbList<eStore>();
			this.StoreSoftwares = new DbList<eStoreSoftware>();
			this.StoreTerritories = new DbList<eStoreTerritory>();
			this.StoreRemarks = new DbList<eStoreRemark>();
			this.StoreDefaultWorkOrderRemarks = new DbList<eStoreDefaultWorkOrderRemark>();
			this.Contacts = new DbList<eCustomerContact>();
			this.Remarks = new DbList<eCustomerRemark>();
			this.DefaultWorkOrderRemarks = new DbList<eCustomerDefaultWorkOrderRemark>();
		}

		/// <summary>
		/// Once the lists are null, every save helper returns without adding them to the group.
		/// </summary>
		protected override void UnloadImpl()
		{
			this.CustomerId = -1;
			this.Stores = null;
			this.StoreSoftwares = null;
			this.StoreTerritories = null;
			this.StoreRemarks = null;
			this.StoreDefaultWorkOrderRemarks = null;
			this.Contacts = null;
			this.Remarks = null;
			this.DefaultWorkOrderRemarks = null;
		}

		#region Load/Save Implementation Methods
		/// <summary>
		/// Both batches put the customer ID into the {0} placeholder. The second batch reaches
		/// store-level rows through a subquery on this customer's stores, because those rows carry
		/// no CustomerID.
		/// </summary>
		protected override Query[][] GetLoadQueries(int id)
		{
			return new Query[][]
			{
				Query.NewMulti<eCustomer, eStore, eCustomerContact, eCustomerRemark, eCustomerDefaultWorkOrderRemark>("WHERE [CustomerID] = {0}", id),
				Query.NewMulti<eStoreSoftware, eStoreTerritory, eStoreRemark, eStoreDefaultWorkOrderRemark>("WHERE [StoreID] IN (SELECT [StoreID] FROM [eStore] WHERE [CustomerID] = {0})", id)
			};
		}

		/// <summary>
		/// The header is loaded first, so a missing customer row raises the ArgumentException given
		/// to FirstOrFail before any list property is replaced.
		/// </summary>
		protected override Task LoadImpl(int id, DbListGroup listGroup)
		{
			this.CustomerId = id;

			this.LoadHeaderImpl(listGroup);
			this.LoadStoresImpl(listGroup);
			this.LoadStoreSoftwaresImpl(listGroup);
			this.LoadStoreTerritoriesImpl(listGroup);
			this.LoadStoreRemarks(listGroup);
			this.LoadStoreDefaultWorkOrderRemarks(listGroup);
			this.LoadContactsImpl(listGroup);
			this.LoadRemarksImpl(listGroup);
			this.LoadDefaultWorkOrderRemarksImpl(listGroup);

			return Task.CompletedTask;
		}

		/// <summary>
		/// SaveStoresImpl runs first because it reassigns non-positive StoreIDs and pushes them
		/// into the four connected store-level lists before those lists join the group.
		/// </summary>
		protected override async Task SaveImpl(DbListGroup listGroup)
		{
			await this.SaveStoresImpl(listGroup);
			this.SaveStoreSoftwaresImpl(listGroup);
			this.SaveStoreTerritoriesImpl(listGroup);
			this.SaveStoreRemarks(listGroup);
			this.SaveStoreDefaultWorkOrderRemarks(listGroup);
			this.SaveContactsImpl(listGroup);
			await this.SaveRemarksImpl(listGroup);
			this.SaveDefaultWorkOrderRemarksImpl(listGroup);
		}
		#endregion

		protected override void BindToChangeGroupImpl()
		{
			this.AttachToChangeGroup(Stores);
			this.AttachToChangeGroup(StoreSoftwares);
			this.AttachToChangeGroup(StoreTerritories);
			this.AttachToChangeGroup(Contacts);
			this.AttachToChangeGroup(StoreRemarks);
			this.AttachToChangeGroup(StoreDefaultWorkOrderRemarks);
			this.AttachToChangeGroup(Remarks);
			this.AttachToChangeGroup(DefaultWorkOrderRemarks);
		}

		/// <summary>
		/// Compares the Status string with the enum's name; NonDeletedStores below also keeps every
		/// status other than Deleted.
		/// </summary>
		public eStore[] ActiveStores =>
			this.Stores.Where(store => store.Status == StoreStatus.Active.ToString()).ToArray();

		public eStore[] NonDeletedStores =>
			this.Stores.Where(store => store.Status != StoreStatus.Deleted.ToString()).ToArray();

		/// <summary>
		/// Builds one view per software row of the store. Software-type members are copied first
		/// and the row's members after, so the row's values are written last. If no software type
		/// is found, the view gets only the row's members. Throws ArgumentException if the store is
		/// not in this customer's Stores.
		/// </summary>
		public async Task<List<vStoreSoftware>> GetSoftwareTypesForStore(int storeId)
		{
			this.AssertLoaded();

			if (this.Stores == null)
				throw new InvalidOperationException("Stores list not loaded.");

			if (this.StoreSoftwares == null)
				throw new InvalidOperationException("Store Softwares list not loaded.");

			if (!this.Stores.Any(store => store.StoreID == storeId))
				throw new ArgumentException($"No store with ID {storeId} is associated with this customer.");

			List<vStoreSoftware> ret = new List<vStoreSoftware>();

			foreach (var storeSoftware in this.StoreSoftwares.Where(storeSoftware => storeSoftware.StoreID == storeId))
			{
				var view = new vStoreSoftware();

				var softwareType = await this.SoftwareTypeCache.GetAsync(storeSoftware.SoftwareID);

				if (softwareType != null)
					softwareType.CopyMembers(view);

				storeSoftware.CopyMembers(view);
				ret.Add(view);
			}

			return ret;
		}

		/// <summary>
		/// Follows the same steps as GetSoftwareTypesForStore, using territories and
		/// TerritoryCache.
		/// </summary>
		public async Task<List<vStoreTerritory>> GetTerritoriesForStore(int storeId)
		{
			this.AssertLoaded();

			if (this.Stores == null)
				throw new InvalidOperationException("Stores list not loaded.");

			if (this.StoreTerritories == null)
				throw new InvalidOperationException("Store Territories list not loaded.");

			if (!this.Stores.Any(store => store.StoreID == storeId))
				throw new ArgumentException($"No store with ID {storeId} is associated with this customer.");

			List<vStoreTerritory> ret = new List<vStoreTerritory>();

			foreach (var storeTerritory in this.StoreTerritories.Where(storeTerritory => storeTerritory.StoreID == storeId))
			{
				var view = new vStoreTerritory();

				var territory = await this.TerritoryCache.GetAsync(storeTerritory.TerritoryID);

				if (territory != null)
					territory.CopyMembers(view);

				storeTerritory.CopyMembers(view);
				ret.Add(view);
			}

			return ret;
		}

		#region Private "Actual" Implementation Methods
		// Load Methods are separated from the callers because
		// perhaps someday we want to be able to add additional
		// non-lost data to an existing Customer object.
		private void LoadHeaderImpl(DbListGroup listGroup)
		{
			// Copies the fetched row into the existing Header object instead of replacing it,
			// after releasing Header from the change group.
			this.ReleaseFromChangeGroup(Header);
			listGroup.Get<eCustomer>().FirstOrFail(new ArgumentException($"no such Customer `{CustomerId}'")).CopyMembers(Header);
		}

		private void LoadStoresImpl(DbListGroup listGroup)
		{
			// The old list is released from the change group before it is replaced;
			// BindToChangeGroupImpl attaches the current lists.
			this.ReleaseFromChangeGroup(this.Stores);
			this.Stores = listGroup.Get<eStore>();
		}

		private void LoadStoreSoftwaresImpl(DbListGroup listGroup)
		{
			this.ReleaseFromChangeGroup(this.StoreSoftwares);
			this.StoreSoftwares = listGroup.Get<eStoreSoftware>();
		}

		private void LoadStoreTerritoriesImpl(DbListGroup listGroup)
		{
			this.ReleaseFromChangeGroup(this.StoreTerritories);
			this.StoreTerritories = listGroup.Get<eStoreTerritory>();
		}

		private void LoadStoreRemarks(DbListGroup listGroup)
		{
			this.ReleaseFromChangeGroup(this.StoreRemarks);
			this.StoreRemarks = listGroup.Get<eStoreRemark>();
		}

		private void LoadStoreDefaultWorkOrderRemarks(DbListGroup listGroup)
		{
			this.ReleaseFromChangeGroup(this.StoreDefaultWorkOrderRemarks);
			this.StoreDefaultWorkOrderRemarks = listGroup.Get<eStoreDefaultWorkOrderRemark>();
		}

		private void LoadContactsImpl(DbListGroup listGroup)
		{
			this.ReleaseFromChangeGroup(this.Contacts);
			this.Contacts = listGroup.Get<eCustomerContact>();
		}

		private void LoadRemarksImpl(DbListGroup listGroup)
		{
			this.ReleaseFromChangeGroup(this.Remarks);
			this.Remarks = listGroup.Get<eCustomerRemark>();
		}

		private void LoadDefaultWorkOrderRemarksImpl(DbListGroup listGroup)
		{
			this.ReleaseFromChangeGroup(this.DefaultWorkOrderRemarks);
			this.DefaultWorkOrderRemarks = listGroup.Get<eCustomerDefaultWorkOrderRemark>();
		}

		/// <summary>
		/// Skips a null header, and forces the header's CustomerID to match CustomerId before the
		/// base save runs.
		/// </summary>
		protected override void SaveHeader(DbListGroup listGroup)
		{
			if (this.Header == null)
				return;

			if (this.Header.CustomerID != this.CustomerId)
				this.Header.CustomerID = this.CustomerId;

			base.SaveHeader(listGroup);
		}

		private async Task SaveStoresImpl(DbListGroup listGroup)
		{
			if (this.Stores == null)
				return;

			// Every store is tied to this customer before IDs are reassigned.
			foreach (var store in this.Stores)
			{
				if (store.CustomerID != this.CustomerId)
					store.CustomerID = this.CustomerId;
			}

			// New stores without a positive ID get fresh IDs from CreateID. The store-level lists
			// are connected on StoreID, so their rows follow the new IDs.
			await new IdFetcher<eStore>(nameof(eStore.StoreID))
				.Connect(this.StoreSoftwares, nameof(eStoreSoftware.StoreID))
				.Connect(this.StoreTerritories, nameof(eStoreTerritory.StoreID))
				.Connect(this.StoreRemarks, nameof(eStoreRemark.StoreID))
				.Connect(this.StoreDefaultWorkOrderRemarks, nameof(eStoreDefaultWorkOrderRemark.StoreID))
				.Reassign(this.Stores, async (count) => await this.Access.CreateID(nameof(eStore.StoreID), Int32.MaxValue, count), id => id > 0, false);

			// Added to the group only after Reassign, so the rows carry their final StoreIDs.
			listGroup.Add(this.Stores);
		}

		private void SaveStoreSoftwaresImpl(DbListGroup listGroup)
		{
			if (this.StoreSoftwares == null)
				return;

			listGroup.Add(this.StoreSoftwares);
		}

		private void SaveStoreTerritoriesImpl(DbListGroup listGroup)
		{
			if (this.StoreTerritories == null)
				return;

			listGroup.Add(this.StoreTerritories);
		}

		private void SaveStoreRemarks(DbListGroup listGroup)
		{
			if (this.StoreRemarks == null)
				return;

			listGroup.Add(this.StoreRemarks);
		}

		private void SaveStoreDefaultWorkOrderRemarks(DbListGroup listGroup)
		{
			if (this.StoreDefaultWorkOrderRemarks == null)
				return;

			listGroup.Add(this.StoreDefaultWorkOrderRemarks);
		}

		/// <summary>
		/// Contacts only have their CustomerID stamped; their IDs are not reassigned here.
		/// </summary>
		private void SaveContactsImpl(DbListGroup listGroup)
		{
			if (this.Contacts == null)
				return;

			foreach (var contact in this.Contacts)
			{
				if (contact.CustomerID != this.CustomerId)
					contact.CustomerID = this.CustomerId;
			}

			listGroup.Add(this.Contacts);
		}

		private async Task SaveRemarksImpl(DbListGroup listGroup)
		{
			if (this.Remarks == null)
				return;

			foreach (var remark in this.Remarks)
			{
				if (remark.CustomerID != this.CustomerId)
					remark.CustomerID = this.CustomerId;
			}

			// A remark with ID 0 or -3 gets an ID from CreateID, while one with ID 12 keeps it. No
			// other list is connected to CustomerRemarkID.
			await new IdFetcher<eCustomerRemark>(nameof(eCustomerRemark.CustomerRemarkID))
				.Reassign(this.Remarks, async (count) => await this.Access.CreateID(nameof(eCustomerRemark.CustomerRemarkID), Int32.MaxValue, count), id => id > 0, false);

			listGroup.Add(this.Remarks);
		}

		/// <summary>
		/// Like contacts, these rows only have their CustomerID stamped.
		/// </summary>
		private void SaveDefaultWorkOrderRemarksImpl(DbListGroup listGroup)
		{
			if (this.DefaultWorkOrderRemarks == null)
				return;

			foreach (var remark in this.DefaultWorkOrderRemarks)
			{
				if (remark.CustomerID != this.CustomerId)
					remark.CustomerID = this.CustomerId;
			}

			listGroup.Add(this.DefaultWorkOrderRemarks);
		}
		#endregion
	}
}
