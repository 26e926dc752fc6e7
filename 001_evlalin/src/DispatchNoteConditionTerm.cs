/*
 * A single condition term holding a property, a comparison and an untyped value; each setter goes
 * through ChangeProperty from NotifyPropertyChangedBase. GetValue and IsValue check the value's
 * runtime type. ToStringAsync builds text such as "City is "X"", resolving id-valued properties to
 * display names through database reads.
 */
using System;
using System.Linq;
using System.Threading.Tasks;

namespace evlalin
{
	public class DispatchNoteConditionTerm : NotifyPropertyChangedBase
	{
		/// <summary>
		/// A new term starts as City with an empty string value, and its Comparison is the enum's
		/// zero value.
		/// </summary>
		private DispatchNoteProperty _Property = DispatchNoteProperty.City;
		private DispatchNoteComparison _Comparison;
		private object _Value = "";

		public DispatchNoteProperty Property
		{
			get => _Property;
			set => ChangeProperty(ref _Property, value);
		}

		public DispatchNoteComparison Comparison
		{
			get => _Comparison;
			set => ChangeProperty(ref _Comparison, value);
		}

		public object Value
		{
			get => _Value;
			set => ChangeProperty(ref _Value, value);
		}

		public T GetValue<T> ()
			=> Value is T result ? result : throw new InvalidOperationException("Value of term is not of type `" + typeof(T).FullName + "'.");

		public bool IsValue<T> () => Value is T;

		public async Task<string> ToStringAsync (Access access)
		{
			if (access == null)
				throw new ArgumentNullException(nameof(access));

			return $"{Property.Format()} {ComparisonAsString} \"{await GetValueAsStringAsync(access)}\"";
		}

		[DependsUpon(nameof(Comparison))]
		private string ComparisonAsString
		{
			get
			{
				// Only Equal and NotEqual have text; any other comparison throws, which makes
				// ToStringAsync throw too.
				switch (Comparison)
				{
					case DispatchNoteComparison.Equal: return "is";
					case DispatchNoteComparison.NotEqual: return "is not";
					default: throw new InvalidOperationException($"Unprogrammed comparison: {Comparison}.");
				}
			}
		}

		/// <summary>
		/// Properties holding an id read the matching row and return its name. Example: Store with
		/// Value 12 reads the eStore row with StoreID 12 and returns its StoreName. A missing row
		/// returns null, and a value of the wrong type returns an empty string.
		/// </summary>
		public async Task<string> GetValueAsStringAsync (Access access)
		{
			switch (Property)
			{
				case DispatchNoteProperty.Store:
					return IsValue<int>() ? (await access.Read<eStore>("*", "[StoreID] = {0}", "", GetValue<int>())).FirstOrDefault()?.StoreName : string.Empty;

				case DispatchNoteProperty.Customer:
					return IsValue<int>() ? (await access.Read<eCustomer>("*", "[CustomerID] = {0}", "", GetValue<int>())).FirstOrDefault()?.BizName : string.Empty;

				case DispatchNoteProperty.AccountNumber:
				case DispatchNoteProperty.ChargeAccountNumber:
				case DispatchNoteProperty.City:
				case DispatchNoteProperty.Province:
				case DispatchNoteProperty.Country:
					return IsValue<string>() ? GetValue<string>() : string.Empty;

				case DispatchNoteProperty.Software:
					return IsValue<int>() ? (await access.Read<eSoftwareType>("*", "[SoftwareID] = {0}", "", GetValue<int>())).FirstOrDefault()?.SoftwareName : string.Empty;

				case DispatchNoteProperty.SoftwareGroup:
					return IsValue<int>() ? (await access.Read<eSoftwareGroup>("*", "[SoftwareGroupID] = {0}", "", GetValue<int>())).FirstOrDefault()?.SoftwareGroup : string.Empty;

				case DispatchNoteProperty.Territory:
					return IsValue<int>() ? (await access.Read<eTerritory>("*", "[TerritoryID] = {0}", "", GetValue<int>())).FirstOrDefault()?.TerritoryName : string.Empty;

				case DispatchNoteProperty.TerritoryGroup:
					return IsValue<int>() ? (await access.Read<eTerritoryGroup>("*", "[TerritoryGroupID] = {0}", "", GetValue<int>())).FirstOrDefault()?.TerritoryGroup : string.Empty;

				case DispatchNoteProperty.MajorAccount:
					return IsValue<int>() ? (await access.Read<eMajorAccount>("*", "[MajorAccountID] = {0}", "", GetValue<int>())).FirstOrDefault()?.MajorAccountName : string.Empty;

				default: throw new InvalidOperationException($"Unprogrammed property: {Property}.");
			}
		}
	}
}
