using System;
using System.Linq;
using System.Threading.Tasks;
using static System.EnumerableExtensions;

namespace evlalin
{
	/// <summary>
	/// Complete set of evlalin (ZALVOVEX) records for a pricing scheme, or an uninitialised
	/// pricing scheme.
	/// </summary>
	public class ContractPricingScheme : AccessObject<eContractPricingScheme>
	{
		/// <summary>
		/// ContractPricingSchemeID of the pricing scheme.
		/// </summary>
		public int ContractPricingSchemeId { get; private set; }

		/// <summary>
		/// List of pricing scheme details belonging to this pricing scheme.
		/// </summary>
		public DbList<eContractPricingSchemeDetail> Details { get; private set; }

		/// <summary>
		/// For internal use only.
		/// </summary>
		public ContractPricingScheme(Access access) : base(access)
		{
			// -1 means an uninitialised scheme that has not been loaded or saved.
			ContractPricingSchemeId = -1;
		}

		public override string IdName => "ContractPricingSchemeID";
		public override int Id
		{
			get => ContractPricingSchemeId;
			protected set => ContractPricingSchemeId = value;
		}
		public override string ResourceDescriptorPrefix => "CONTRACT-PRICING-SCHEME";
		protected override string ObjectName => "Contract Pricing Scheme";
		
		protected override void BindToChangeGroupImpl()
		{
			AttachToChangeGroup(Details);
		}
		
		protected override void CreateImpl()
		{
			Header.ContractPricingSchemeID = -1;
			Header.Name                    = "";
			Details                        = new DbList<eContractPricingSchemeDetail>();
		}
		protected override void UnloadImpl()
		{
			ContractPricingSchemeId = -1;
			Details                 = null;
		}

		protected override Query[][] GetLoadQueries(int id)
		{
			return new[]
			{
				Query.NewMulti<eContractPricingScheme, eContractPricingSchemeDetail>("WHERE [ContractPricingSchemeID] = {0}", id)
			};
		}
		protected override Task LoadImpl(int id, DbListGroup listGroup)
		{
			ContractPricingSchemeId = id;

			// The header is loaded before the details. Both come from the one query in
			// GetLoadQueries.
			LoadHeaderImpl(listGroup);
			LoadDetailsImpl(listGroup);

			return Task.CompletedTask;
		}
		protected override Task SaveImpl(DbListGroup listGroup)
		{
			SaveDetailsImpl(listGroup);

			return Task.CompletedTask;
		}

		private void LoadHeaderImpl(DbListGroup listGroup)
		{
			// The old header is released from the change group before new values are copied in.
			// The copy goes into the existing Header object rather than replacing it.
			ReleaseFromChangeGroup(Header);

			var header = listGroup.Get<eContractPricingScheme>().FirstOrFail(new InvalidOperationException($"no such contract pricing scheme `{ContractPricingSchemeId}'"));
			InstantiateHeaderObjectIfNull();
			Copy.CopyMembers(header, Header, "");
		}
		private void LoadDetailsImpl(DbListGroup listGroup)
		{
			ReleaseFromChangeGroup(Details);

			Details = listGroup.Get<eContractPricingSchemeDetail>();
		}

		private void SaveDetailsImpl(DbListGroup listGroup)
		{
			if (Details == null)
				return;

			// Every detail is re-pointed to this scheme's ID before saving. This covers details
			// added while the ID was still -1.
			foreach (var detail in Details)
				if (detail.ContractPricingSchemeID != ContractPricingSchemeId)
					detail.ContractPricingSchemeID = ContractPricingSchemeId;

			listGroup.Add(Details);
		}

		/// <summary>
		/// Get the pricing scheme detail for the specified product type.
		/// </summary>
		public eContractPricingSchemeDetail GetDetailForProductType(int productTypeId)
		{
			// The first detail wins if several share a product type. Details is null after Unload,
			// so calling this then throws.
			return Details.FirstOrDefault(detail => detail.ProductTypeID == productTypeId);
		}

		/// <summary>
		/// Get the price for the specified product type.
		/// </summary>
		public decimal GetPriceForProductType(int productTypeId)
		{
			// A product type with no detail is priced at zero rather than raising an error.
			return GetDetailForProductType(productTypeId)?.PricePerAnnum ?? decimal.Zero;
		}

		/// <summary>
		/// Get the tax code of the pricing scheme details, where possible.
		/// </summary>
		public int GetTaxCodeForProductType(int productTypeId)
		{
			// A product type with no detail returns tax code 0.
			return GetDetailForProductType(productTypeId)?.TaxCodeID ?? default;
		}
	}
}
