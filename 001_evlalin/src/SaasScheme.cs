/*
 * Prices a SaaS subscription row. For an eTxSaas it loads the row's plan and derives monthly lane,
 * back-office and tableside prices, then computes the pre-discount subtotal over the term, the
 * discount, taxes from the row's tax code, the total and a configured cost ratio. Fields hold the
 * row, data access, plan and cached prices for one call, so that overload resets them first. The
 * eSaas overload only recomputes subtotal, taxes and total from the row's stored pre-discount
 * price and discount.
 */
using System;
using System.Linq;
using System.Threading.Tasks;

namespace evlalin
{
	public class SaasScheme
	{
		/// <summary>
		/// Monthly price of each lane beyond the second, chosen by term length in
		/// FunctionalMonthlyPriceOverLanes for 12, 24 or 36 months.
		/// </summary>
		public const decimal ONE_YEAR_PLAN_COST_PER_3RD_LANE = 50.00M;
		public const decimal TWO_YEAR_PLAN_COST_PER_3RD_LANE = 35.00M;
		public const decimal THREE_YEAR_PLAN_COST_PER_3RD_LANE = 20.00M;

		private decimal? _BaseMonthlyCost;
		private decimal? _BackOfficeMonthlyPrice;
		private decimal? _FunctionalMonthlyPriceOverLanes;
		private decimal? _TablesideOrderingMonthlyPrice;
		
		private eTxSaas Saas;
		private Access Access;
		private eSaasPlan SaasPlan;

		/// <summary>
		/// An eSaas row carries its price before discount and its discount; this fills in the
		/// subtotal, taxes and total from them.
		/// </summary>
		public async Task Compute(Access access, eSaas saas)
		{
			if(saas == null)
			{
				return;
			}

			this.Access = access;
			saas.SubTotal = saas.SubTotalBeforeDiscount - saas.Discount;
			saas.Taxes = await ComputeTaxes(saas.TaxCodeID, saas.SubTotal);
			saas.Total = saas.SubTotal + saas.Taxes;
		}

		public async Task Compute(Access access, eTxSaas saas)
		{
			if(saas == null)
			{
				return;
			}

			// Reset has to run before the new row is stored, because the cached monthly prices
			// still hold the previous row's values and would otherwise be reused.
			Reset();
			this.Access = access;
			Saas = saas;

			// The plan must be loaded before the subtotal, since BaseMonthlyPrice reads its
			// SaasPlanPrice.
			SaasPlan = await FindPlan();
			Saas.SubTotalBeforeDiscount = ComputeSubTotalBeforeDiscount();
			Saas.Discount = ComputeDiscount();
			Saas.SubTotal = Saas.SubTotalBeforeDiscount - Saas.Discount;
			Saas.Taxes = await ComputeTaxes(Saas.TaxCodeID, Saas.SubTotal);
			Saas.Total = Saas.SubTotal + Saas.Taxes;
			Saas.CostRatio = await FindCostRatio();
			await Task.CompletedTask;
		}

		private void Reset()
		{
			Saas = null;
			Access = null;
			_BaseMonthlyCost = null;
			_BackOfficeMonthlyPrice = null;
			_FunctionalMonthlyPriceOverLanes = null;
			_TablesideOrderingMonthlyPrice = null;
		}

		private decimal ComputeSubTotalBeforeDiscount()
		{
			return (BaseMonthlyPrice() + BackOfficeMonthlyPrice() + TablesideOrderingMonthlyPrice()) * Saas.MonthsOfTerm;
		}

		/// <summary>
		/// Free months are discounted at the full monthly price, and each paid month by the gap
		/// between the plan's lane price and this term's lane price. So the subtotal comes to paid
		/// months times (term lane price + back office + tableside). Example: 3 lanes, plan price
		/// 100, PricePerLane 80, 12 months with 1 free and no extras gives base 300 and lane price
		/// 210. The discount is 300+11*90=1290 and the subtotal is 3600-1290=2310.
		/// </summary>
		private decimal ComputeDiscount()
		{
			return
				(BaseMonthlyPrice() + BackOfficeMonthlyPrice() + TablesideOrderingMonthlyPrice()) * Saas.QtyOfMonthFree +
				(Saas.MonthsOfTerm - Saas.QtyOfMonthFree) * (BaseMonthlyPrice() - FunctionalMonthlyPriceOverLanes());
		}

		/// <summary>
		/// Sums each tax rate of the tax code times the subtotal, so rates 0.05 and 0.0975 on 100
		/// give 14.75; no matching taxes gives 0.
		/// </summary>
		private async Task<decimal> ComputeTaxes(int taxCodeId, decimal subTotal)
		{
			var taxes = await Access.ReadWhere<eTax>("[TaxID] IN (SELECT [TaxID] FROM [eTaxCodeDetail] WHERE [TaxCodeID] = {0})", taxCodeId);
			decimal taxTotal = 0.00M;

			foreach(var tax in taxes)
			{
				taxTotal += (decimal)tax.TaxRate * subTotal;
			}

			return taxTotal;
		}

		private async Task<double> FindCostRatio()
		{
			return await Config.GetDouble(Access, "tx.saasCostRatio");
		}

		private async Task<eSaasPlan> FindPlan()
		{
			return await
				Access
					.Query<eSaasPlan>()
					.Where(plan => plan.SaasPlanID == Saas.SaasPlanID)
					.FetchOne("*");
		}

		private decimal BaseMonthlyPrice()
		{
			if(_BaseMonthlyCost == null)
			{
				_BaseMonthlyCost = Saas.Lanes * SaasPlan.SaasPlanPrice;
			}

			return _BaseMonthlyCost.Value;
		}

		private decimal BackOfficeMonthlyPrice()
		{
			if(_BackOfficeMonthlyPrice == null)
			{
				_BackOfficeMonthlyPrice = Saas.BackOfficeLanes * Saas.PricePerBackOffice;
			}

			return _BackOfficeMonthlyPrice.Value;
		}

		private decimal TablesideOrderingMonthlyPrice()
		{
			if(_TablesideOrderingMonthlyPrice == null)
			{
				_TablesideOrderingMonthlyPrice = Saas.TablesideOrdering * Saas.PricePerTablesideOrdering;
			}

			return _TablesideOrderingMonthlyPrice.Value;
		}

		/// <summary>
		/// The first two lanes cost PricePerLane each and later lanes the term's constant; any
		/// other term charges every lane at PricePerLane. Example: 4 lanes over 24 months at
		/// PricePerLane 60 gives 120+35*2=190.
		/// </summary>
		private decimal FunctionalMonthlyPriceOverLanes()
		{
			if(_FunctionalMonthlyPriceOverLanes == null)
			{
				switch(Saas.MonthsOfTerm)
				{
					case 12:
						_FunctionalMonthlyPriceOverLanes =
							Saas.PricePerLane * Math.Min(Saas.Lanes, 2) +
							ONE_YEAR_PLAN_COST_PER_3RD_LANE * Math.Max(Saas.Lanes - 2, 0);
						break;
					case 24:
						_FunctionalMonthlyPriceOverLanes =
							Saas.PricePerLane * Math.Min(Saas.Lanes, 2) +
							TWO_YEAR_PLAN_COST_PER_3RD_LANE * Math.Max(Saas.Lanes - 2, 0);
						break;
					case 36:
						_FunctionalMonthlyPriceOverLanes =
							Saas.PricePerLane * Math.Min(Saas.Lanes, 2) +
							THREE_YEAR_PLAN_COST_PER_3RD_LANE * Math.Max(Saas.Lanes - 2, 0);
						break;
					default:
						_FunctionalMonthlyPriceOverLanes = Saas.PricePerLane * Saas.Lanes;
						break;
				}
			}

			return _FunctionalMonthlyPriceOverLanes.Value;
		}
	}
}
