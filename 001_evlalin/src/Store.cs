/*
 * Gives a per-store view of a loaded Customer. Header is that store's row inside Customer.Stores,
 * and the four SubLists filter the customer's store-level lists by StoreID. Changes made here act
 * on the customer's own lists, so saving the Customer writes them. ReLoad rebinds the view after
 * the customer's Stores list changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace evlalin
{
	/// <summary>
	/// Object for interacting with individual stores within a customer.
	/// </summary>
	public class Store
	{
		public Customer Customer { get; private set; }
		public Access Access => this.Customer.Access;
		public eStore Header { get; private set; }
		public SubList<eStoreSoftware> Softwares { get; private set; }
		public SubList<eStoreTerritory> Territories { get; private set; }
		public SubList<eStoreRemark> Remarks { get; private set; }
		public SubList<eStoreDefaultWorkOrderRemark> DefaultWorkOrderRemarks { get; private set; }

		/// <summary>
		/// The membership check runs only for IDs of zero or more. A negative ID skips it and
		/// depends on LoadData finding a matching row.
		/// </summary>
		public Store(Customer customer, int storeId)
		{
			if (customer == null)
				throw new ArgumentNullException(nameof(customer));

			if (!customer.Stores.Any(store => store.StoreID == storeId) && storeId >= 0)
				throw new ArgumentException($"Customer does not appear to have any store with ID `{storeId}'", nameof(storeId));

			this.Customer = customer;
			this.LoadData(storeId);
		}

		public void LoadData(int storeId)
		{
			// Header is the same object held in Customer.Stores, so edits to it are edits to the
			// customer's store row.
			this.Header = this.Customer.Stores.FirstOrFail(store => store.StoreID == storeId);
			this.Softwares = this.Customer.StoreSoftwares.SubList(software => software.StoreID == storeId);
			this.Territories = this.Customer.StoreTerritories.SubList(storeTerritory => storeTerritory.StoreID == storeId);
			this.Remarks = this.Customer.StoreRemarks.SubList(remark => remark.StoreID == storeId);
			this.DefaultWorkOrderRemarks = this.Customer.StoreDefaultWorkOrderRemarks.SubList(remark => remark.StoreID == storeId);
		}

		/// <summary>
		/// Removes the store row and clears only the software rows; territory and remark rows are
		/// left in the customer's lists.
		/// </summary>
		public void Delete()
		{
			this.Customer.Stores.Remove(this.Header);
			this.Softwares.Clear();
		}

		/// <summary>
		/// Returns false and leaves every property unchanged when the current StoreID is no longer
		/// in the customer's Stores.
		/// </summary>
		public bool ReLoad()
		{
			if (!this.Customer.Stores.Any(store => store.StoreID == this.Header.StoreID))
				return false;

			this.LoadData(Header.StoreID);

			return true;
		}

		#region Various Views
		public async Task<IEnumerable<vStoreSoftware>> GetSoftwareViews() =>
			await this.Customer.GetSoftwareTypesForStore(this.Header.StoreID);

		public async Task<IEnumerable<vStoreTerritory>> GetTerritoryViews() =>
			await this.Customer.GetTerritoriesForStore(this.Header.StoreID);
		#endregion

		/// <summary>
		/// Overwrites the store's address, contact, branch, tax and time-zone fields with the
		/// customer's values; StoreName takes the customer's BizName.
		/// </summary>
		public void AdoptCustomerAddressInformation()
		{
			this.Header.Suite      = this.Customer.Header.Suite;
            this.Header.Address    = this.Customer.Header.Address;
            this.Header.BranchID   = this.Customer.Header.BranchID;
            this.Header.TaxCodeID  = this.Customer.Header.TaxCodeID;
            this.Header.TimeZone   = this.Customer.Header.TimeZone;
            this.Header.City       = this.Customer.Header.City;
            this.Header.Contact    = this.Customer.Header.Contact;
            this.Header.Country    = this.Customer.Header.Country;
            this.Header.Email      = this.Customer.Header.Email;
            this.Header.Fax        = this.Customer.Header.Fax;
			this.Header.Phone      = this.Customer.Header.Phone;
            this.Header.Postal     = this.Customer.Header.Postal;
            this.Header.Province   = this.Customer.Header.Province;
			this.Header.StoreName  = this.Customer.Header.BizName;
		}
	}
}
