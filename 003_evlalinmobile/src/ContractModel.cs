/*
 * Builds the contract view for one store. LoadContract installs a coverage-details cache and reads
 * the store's contract items and meta items as of the current time. It wraps each item as a
 * ContractItemInfo in ContractItems, then GroupByContract splits them into Contract lists by
 * contract ID. Regular items load coverage hours and on-contract status before they are added,
 * while meta items are added as read. Set StoreID before calling LoadContract; during a load,
 * ContractItems and Contracts are only appended to.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Threading.Tasks;

namespace evlalin.mobile
{
	public class ContractModel : BaseModel
	{
		public int StoreID { get; set; }

		private ObservableCollection<ContractItemInfo> m_contractItems = new ObservableCollection<ContractItemInfo>();

		public ObservableCollection<ContractItemInfo> ContractItems
		{
			get { return m_contractItems; }
			set
			{
				m_contractItems = value;
				NotifyPropertyChanged("ContractItems");
			}
		}

		public List<Contract> Contracts = new List<Contract>();

		public async Task LoadContract()
		{
			// The cache is replaced on each load and queries coverage detail rows by coverage ID
			// on demand.
			CoverageTools.DetailsCache = new AsyncCache<int, IEnumerable<eCoverageDetail>>(async id => await App.Access.Read<eCoverageDetail>("*", "CoverageID = {0}", "", id));

			// One timestamp is shared by both queries and by DetermineIfOnContract, so every item
			// is judged against the same moment.
			var now = DateTime.Now;

			var items = await ContractTools.GetRelevantContractItemsForStore(App.Access, StoreID, now);
			var metaItems = await ContractTools.GetRelevantContractMetaItemsForStore(App.Access, StoreID, now);

			// Items are sorted by the hardware/software flag, then product type code, then item
			// name. Each item's coverage-hours load and on-contract check finish before it is
			// added.
			foreach (var i in items.OrderBy(i => i.ProductTypeHardwareOrSoftware).ThenBy(i => i.ProductTypeCode).ThenBy(i => i.ItemName))
			{
				var info = new ContractItemInfo(i);
				await info.LoadCoverageHours();
				await info.DetermineIfOnContract(now);
				m_contractItems.Add(info);
			}


			// Meta items follow the regular items and skip the coverage and on-contract steps.
			foreach (var i in metaItems)
			{
				m_contractItems.Add(new ContractItemInfo(i));
			}

			GroupByContract();
		}

		private void GroupByContract()
		{
			// GroupBy keeps the order of first appearance, so contracts come out in the order
			// their first item appears in ContractItems.
			foreach (var g in m_contractItems.GroupBy(c => c.ContractID))
			{
				var contract = new Contract();
				contract.ContractID = g.Key;
				// The contract type is taken from the group's first item.
				contract.ContractType = g.FirstOne().ContractType;
				foreach (var i in g)
				{
					contract.Add(i);
					// For each of "HW" and "SW", the first item with a positive coverage ID sets
					// that side's ID and hours, and later items are ignored. For example, HW items
					// with coverage IDs 0, 7 and 9 give HWCoverageID 7. Items of any other type
					// are only added.
					if (i.ItemType == "HW")
					{
						if (i.CovrrageID > 0 && contract.HWCoverageID == 0)
						{
							contract.HWCoverageID = i.CovrrageID;
							contract.HWCoverageHours = i.CoverageHours;
						}
					}
					else if (i.ItemType == "SW")
					{
						if (i.CovrrageID > 0 && contract.SWCoverageID == 0)
						{
							contract.SWCoverageID = i.CovrrageID;
							contract.SWCoverageHours = i.CoverageHours;
						}
					}
				}
				Contracts.Add(contract);
			}
		}
	}

	/// <summary>
	/// A contract is the list of its items plus a contract-level coverage summary filled by
	/// GroupByContract. The ID fields stay 0 when no item of that type has a positive coverage ID.
	/// </summary>
	public class Contract : List<ContractItemInfo>
	{
		public int ContractID { get; set; }
		public string ContractType { get; set; }
		public int HWCoverageID { get; set; }
		public int SWCoverageID { get; set; }
		public string HWCoverageHours { get; set; }
		public string SWCoverageHours { get; set; }
	}
}
