using evlalin;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Data;

using Newtonsoft.Json;

using Intervals = System.Intervals;

namespace evlalin {

	/// <summary>
	///   A set of utility methods for working with contract data.
	/// </summary>
	public static class ContractTools {

		/// <summary>
		///   Returns the proportion of a year from the given contract item.
		/// </summary>
		/// <param name="item"> A valid contract item. </param>
		/// <returns>
		///   The proportion of a year that the given contract lasts. The function
		///   returns 0 if either <paramref name="item.ContractStartDate"/> or 
		///   <paramref name="item.ContractEndDate"/> is `null'.
		/// </returns>
		public static decimal GetYearProportion(eContractItem item) {
			if (item == null)
				throw new ArgumentNullException("item");

			// A missing start or end date gives 0 rather than throwing. This differs from the
			// nullable overload, which throws.
			if (!item.ContractStartDate.HasValue || !item.ContractEndDate.HasValue)
				return decimal.Zero;

			return GetYearProportion(item.ContractStartDate, item.ContractEndDate);
		}

		/// <summary>
		///   Returns the proportion of a year that the given interval represents.
		/// </summary>
		/// <param name="startDate"> Start of the range. </param>
		/// <param name="endDate"> End of the range. </param>
		/// <returns>
		///   The proportion of a year that the given contract lasts.
		/// </returns>
		/// <remarks>
		///   <para>
		///     The exact value returned is the sum of the number of days within
		///     the given range for each year of that range divided by 365 (not
		///     counting the 29th of February in a leap year), and the difference
		///     between the date and the beginning of the next year divided by 365.
		///     If the range lies on a single year, the
		///     function extracts the two parts from that year and computes them
		///     separately to assure more accuracy in the computed proportion.
		///   </para>
		///   <para>
		///     If any of the given dates is <c>null</c>, an 
		///     <see cref="ArgumentNullException"/> is thrown.
		///   </para>
		/// </remarks>
		/// <exception cref="ArgumentNullException">
		///   Thrown if given `startDate' or `endDate' is <c>null</c>.
		/// </exception>
		/// <exception cref="ArgumentException">
		///   Thrown if parameter `end' has a date strictly before the date of 
		///   parameter `start'.
		/// </exception>
		public static decimal GetYearProportion(DateTime? startDate, DateTime? endDate) {
			if (startDate == null)
				throw new ArgumentNullException("startDate");
			if (endDate == null)
				throw new ArgumentNullException("endDate");

			return GetYearProportion(startDate.Value, endDate.Value);
		}

		/// <summary>
		///   Returns the proportion of a year that the given interval represents.
		/// </summary>
		/// <param name="startDate"> Start of the range. </param>
		/// <param name="endDate"> End of the range. </param>
		/// <returns>
		///   The proportion of a year that the given contract lasts.
		/// </returns>
		/// <exception cref="ArgumentException">
		///   Thrown if parameter `end' has a date strictly before the date of 
		///   parameter `start'.
		/// </exception>
		/// <remarks>
		///   The exact value returned is the sum of the number of days within the 
		///   given range for each year of that range divided by 365 (not counting
		///   the 29th of February in a leap year), and the difference between the
		///   date and the beginning of the next year divided by 365. If the range
		///   lies on a single year, the function 
		///   extracts the two parts from that year and computes them separately
		///   to assure more accuracy in the computed proportion. 
		/// </remarks>
		public static decimal GetYearProportion(DateTime startDate, DateTime endDate) {
			// Time of day is discarded, so same-day start and end give 1/365, not 0.
			startDate = startDate.Date;
			endDate = endDate.Date;

			// Checked after truncation to dates, so an end earlier on the same day is accepted.
			if (startDate > endDate)
				throw new ArgumentException("parameter `end' cannot have a date strictly before the date of parameter `start'");


			// Within one year, dates are counted inclusively. When the span covers Feb 29 of a
			// leap year, that day is dropped by leaving off the +1.
			if (startDate.Year == endDate.Year) {
				int days;

				// 
				// If it's a leap year and the range contains the 29th of February,
				// include that day.
				// 
				if (DateTime.IsLeapYear(startDate.Year) && 
				    new Intervals.Interval<DateTime, TimeSpan>(startDate, endDate).Contains(new DateTime(startDate.Year, 2, 29)))
					days = endDate.DayOfYear - startDate.DayOfYear;

				// 
				// Otherwise increment by days by one to include the first day:
				// this won't make a difference for leap years since [29th of
				// February, 31st of December] interval has 307 days in a leap
				// year and 308 days in a normal year.
				// 
				else
					days = endDate.DayOfYear - startDate.DayOfYear + 1;

				// Always divides by 365, even in a leap year. A full leap year 01-01..12-31 gives
				// 365 days (the 29th is excluded by the DayOfYear difference), so the result is
				// exactly 1, the same as a normal year.
				return (decimal)days / new decimal(365);

			}

			// Spans crossing years count each whole year between them as 1, plus the partial first
			// and last years. Example: 2023-07-01..2025-06-30 gives 1 + 184/365 + 181/365, which
			// is about 2.0.
			return 
				(decimal)(endDate.Year - startDate.Year - 1) 
				+ GetYearProportion(startDate, startDate.YearEnd()) 
				+ GetYearProportion(endDate.YearStart(), endDate);
						
		}

		/// <summary>
		///   Checks whether the given contract may have a warranty period.
		/// </summary>
		/// <param name="contractType">
		///   Contract type. 
		/// </param>
		/// <returns>
		///   <c>true</c> if the given contract type can have an associated 
		///   <see cref="eContract.WarrantyEnd"/>, or <c>false</c> otherwise.
		/// </returns>
		public static bool ContractTypeMayHaveWarrantyPeriod(ContractType contractType) {
			return true;
		}

		/// <summary>
		///   Checks whether the given contract may have a normal contract
		///   period.
		/// </summary>
		/// <param name="contractType">
		///   Contract type. 
		/// </param>
		/// <returns>
		///   <c>true</c> if the given contract type can have an associated 
		///   <see cref="eContract.ContractEnd"/>, or <c>false</c> otherwise.
		/// </returns>
		/// <remarks>
		///   Normal contract types are all but `Warranty' ones.
		/// </remarks>
		public static bool ContractTypeMayHaveContractPeriod(ContractType contractType) {
			// Warranty-only types are excluded, so they carry only a warranty end.
			return 
				contractType == ContractType.Hardware       ||
				contractType == ContractType.Software       ||
				contractType == ContractType.HardwareSoftware ||
				contractType == ContractType.TimeMaterial ||
				contractType == ContractType.SalesOrderInstall;
		}

		/// <summary>
		///   Checks whether the given contract type may have software items.
		/// </summary>
		/// <param name="contractType">
		///   Contract type. 
		/// </param>
		/// <returns>
		///   <c>true</c> if the given contract type can have software items, or
		///   <c>false</c> otherwise.
		/// </returns>
		/// <remarks>
		///   Valid contract types that can have software items include Software,
		///   Hardware/Software, Warranty, and Hardware-/Software Warranty.
		///   Notably, this excludes plain Hardware contracts.
		/// </remarks>
		public static bool ContractTypeMayHaveSoftware(ContractType contractType) {
			return
				contractType == ContractType.Software           ||
				contractType == ContractType.HardwareSoftware    ||
				contractType == ContractType.Warranty            ||
				contractType == ContractType.SoftwareWarranty    ||
				contractType == ContractType.TimeMaterial        ||
				contractType == ContractType.SalesOrderInstall;
		}

		/// <summary>
		///   Checks whether the given contract type may have hardware items.
		/// </summary>
		/// <param name="contractType">
		///   Contract type. 
		/// </param>
		/// <returns>
		///   <c>true</c> if the given contract type can have hardware items, or
		///   <c>false</c> otherwise.
		/// </returns>
		/// <remarks>
		///   Valid contract types that can have hardware items include Hardware,
		///   Hardware/Software, Warranty, and Hardware-/Software Warranty.
		///   Notably, this excludes plain Software contracts.
		/// </remarks>
		public static bool ContractTypeMayHaveHardware(ContractType contractType) {
			switch (contractType) {
			case ContractType.Hardware:
			case ContractType.HardwareSoftware:
			case ContractType.Warranty:
			case ContractType.HardwareWarranty:
			case ContractType.TimeMaterial:
			case ContractType.SalesOrderInstall:
				return true;

			default:
				return false;
			}
		}
		
		/// <summary>
		///   Adds the common `Software' and `Hardware' eContractSection sections to 
		///   the given contract.
		/// </summary>
		/// <param name="contract"> An initialized contract entities instance. </param>
		/// <param name="revisionNumber"> Revision to add sections to. </param>
		/// <exception cref="ArgumentNullException">
		///    Thrown if `contract' is <c>null</c>.
		/// </exception>
		/// <exception cref="ArgumentException">
		///   Thrown if `revisionNumber' is negative.
		/// </exception>
		public static void AddCommonSections(Contract contract, int revisionNumber) {
			if (contract == null)
				throw new ArgumentNullException("contract");
			if (revisionNumber < 0)
				throw new ArgumentException("Revision number must be non-negative.", "revisionNumber");

			// Priorities 1..4 are shared across sections and meta sections in this order:
			// Software, Hardware, Declined Coverage, End of Life.
			int priority = 1;

			// Each new section's number is unique among numbers already used in this revision,
			// including the section added just before, since it is already in the list.
			contract.Sections.Add(new eContractSection {
				OrderPriority = priority++,
				PricingType = ContractSectionPricingType.PerItem.ToString(),
				RevisionNumber = revisionNumber,
				SectionName = HardwareOrSoftware.Software.ToString(),
				SectionNumber = Unique.Positive(
					contract.Sections.Where(s => s.RevisionNumber == revisionNumber)
					                 .Select(s => s.SectionNumber)
				),
				MetaTag = "Software",
			});

			contract.Sections.Add(new eContractSection {
				OrderPriority = priority++,
				PricingType = ContractSectionPricingType.PerItem.ToString(),
				RevisionNumber = revisionNumber,
				SectionName = HardwareOrSoftware.Hardware.ToString(),
				SectionNumber = Unique.Positive(
					contract.Sections.Where(s => s.RevisionNumber == revisionNumber)
					                 .Select(s => s.SectionNumber)
				),
				MetaTag = "Hardware",
			});

			contract.MetaSections.Add(new eContractMetaSection {
				OrderPriority = priority++,
				RevisionNumber = revisionNumber,
				MetaSectionName = "Declined Coverage",
				MetaSectionNumber = Unique.Positive(
					contract.MetaSections.Where(s => s.RevisionNumber == revisionNumber)
                         .Select(s => s.MetaSectionNumber)
				),
				MetaTag = "DC",
			});

			contract.MetaSections.Add(new eContractMetaSection {
				OrderPriority = priority++,
				RevisionNumber = revisionNumber,
				MetaSectionName = "End of Life",
				MetaSectionNumber = Unique.Positive(
					contract.MetaSections.Where(s => s.RevisionNumber == revisionNumber)
										 .Select(s => s.MetaSectionNumber)
				),
				MetaTag = "EOL",
			});
		}

		/// <summary>
		///   Adds the common `Software' and `Hardware' eContractSection sections to 
		///   the given contract.
		/// </summary>
		/// <param name="contract"> An initialized contract entities instance. </param>
		/// <param name="revisionNumber"> Revision to add sections to. </param>
		/// <exception cref="ArgumentNullException">
		///    Thrown if `contract' is <c>null</c>.
		/// </exception>
		/// <exception cref="ArgumentException">
		///   Thrown if `revisionNumber' is negative.
		/// </exception>
		public static void AddCommonSectionsIfMissing(Contract contract, int revisionNumber) {
			if (contract == null)
				throw new ArgumentNullException("contract");
			if (revisionNumber < 0)
				throw new ArgumentException("Revision number must be non-negative.", "revisionNumber");

			int priority = 1;

			// An existing section is matched by tag first, then by name. Matched sections are
			// reused and renamed, retagged and reprioritised, but a non-blank pricing type is
			// kept.
			var sSoft =
				contract.Sections.FirstOrDefault(sec => sec.RevisionNumber == revisionNumber && sec.MetaTag == "Software") ??
				contract.Sections.FirstOrDefault(sec => sec.RevisionNumber == revisionNumber && sec.SectionName == HardwareOrSoftware.Software.ToString());

			if (sSoft == null) {
				var s = new eContractSection {
					ContractID = contract.ContractId,
					RevisionNumber = revisionNumber,
					SectionNumber = Unique.Positive(contract.Sections.Select(sec => sec.SectionNumber)),
				};
				contract.Sections.Add(s);
				sSoft = s;
			}
			sSoft.OrderPriority = priority++;

			if (string.IsNullOrWhiteSpace(sSoft.PricingType))
				sSoft.PricingType = ContractSectionPricingType.PerItem.ToString();
			sSoft.SectionName = HardwareOrSoftware.Software.ToString();
			sSoft.MetaTag = "Software";


			var sHard =
				contract.Sections.FirstOrDefault(sec => sec.RevisionNumber == revisionNumber && sec.MetaTag == "Hardware") ??
				contract.Sections.FirstOrDefault(sec => sec.RevisionNumber == revisionNumber && sec.SectionName == HardwareOrSoftware.Hardware.ToString());

			if (sHard == null) {
				var s = new eContractSection {
					ContractID = contract.ContractId,
					RevisionNumber = revisionNumber,
					SectionNumber = Unique.Positive(contract.Sections.Select(sec => sec.SectionNumber)),
				};
				contract.Sections.Add(s);
				sHard = s;
			}

			sHard.OrderPriority = priority++;

			if (string.IsNullOrWhiteSpace(sHard.PricingType))
				sHard.PricingType = ContractSectionPricingType.PerItem.ToString();
			sHard.SectionName = HardwareOrSoftware.Hardware.ToString();
			sHard.MetaTag = "Hardware";


			var declined =
				contract.MetaSections.FirstOrDefault(metaSec => metaSec.RevisionNumber == revisionNumber && metaSec.MetaTag == "DC") ??
				contract.MetaSections.FirstOrDefault(metaSec => metaSec.RevisionNumber == revisionNumber && metaSec.MetaSectionName == "Declined Coverage");

			if (declined == null) {
				var s = new eContractMetaSection {
					ContractID = contract.ContractId,
					RevisionNumber = revisionNumber,
					MetaSectionNumber = Unique.Positive(contract.MetaSections.Select(ms => ms.MetaSectionNumber)),
				};
				contract.MetaSections.Add(s);
				declined = s;
			}

			declined.OrderPriority = priority++;
			declined.MetaSectionName = "Declined Coverage";
			declined.MetaTag = "DC";

			var eol =
				contract.MetaSections.FirstOrDefault(metaSec => metaSec.RevisionNumber == revisionNumber && metaSec.MetaTag == "EOL") ??
				contract.MetaSections.FirstOrDefault(metaSec => metaSec.RevisionNumber == revisionNumber && metaSec.MetaSectionName == "End of Life");

			if (eol == null) {
				var s = new eContractMetaSection {
					ContractID = contract.ContractId,
					RevisionNumber = revisionNumber,
					MetaSectionNumber = Unique.Positive(contract.MetaSections.Select(ms => ms.MetaSectionNumber)),
				};
				contract.MetaSections.Add(s);
				eol = s;
			}

			eol.OrderPriority = priority++;
			eol.MetaSectionName = "End of Life";
			eol.MetaTag = "EOL";
		}

		public static void AddSections(Contract contract, int revisionNumber, params (string sectionName, string tag)[] sectionSpecs) {
			// New sections are placed after the highest existing priority in this revision. With
			// none present, numbering starts at the MaxOrDefault default plus 1.
			int priority =
				contract.Sections
				.Where(s => s.RevisionNumber == revisionNumber)
				.MaxOrDefault(s => s.OrderPriority) + 1;

			foreach (var (name, tag) in sectionSpecs) {
				contract.Sections.Add(new eContractSection {
					OrderPriority = priority++,
					PricingType = ContractSectionPricingType.PerItem.ToString(),
					RevisionNumber = revisionNumber,
					SectionName = name,
					SectionNumber = Unique.Positive(
						contract.Sections.Where(s => s.RevisionNumber == revisionNumber)
						                 .Select(s => s.SectionNumber)
					),
					MetaTag = tag,
				});
			}
		}

		/// <summary>
		///   Returns the type that the contract parameter to this method should 
		///   be adjusted so as to create a renewal of this contract. 
		/// </summary>
		/// <param name="originalContractType">
		///   Type of the contract being renewed.
		/// </param>
		/// <returns>
		///   A contract type that should be used in order to renew an expired or
		///   soon-to-expire contract.
		/// </returns>
		public static ContractType GetRenewalContractType(ContractType originalContractType) {
			// Warranty types renew as the matching paid contract type, and other types renew
			// unchanged. Unlisted types throw.
			switch (originalContractType) {
			// For the following types: Renewal contracts should be of the same
			// type as the parent contract.
			case ContractType.Hardware:
			case ContractType.Software:
			case ContractType.HardwareSoftware:
			case ContractType.TimeMaterial:
			case ContractType.SalesOrderInstall:
				return originalContractType;

			// WARRANTIES: Renewals should be of the same type as the warranty
			// being renewed.
			case ContractType.Warranty:
				return ContractType.HardwareSoftware;
			case ContractType.SoftwareWarranty:
				return ContractType.Software;
			case ContractType.HardwareWarranty:
				return ContractType.Hardware;

			default:
				throw new ArgumentException(string.Format("Bad contract type: `{0}'.", originalContractType), "originalContractType");
			}
		}

		/// <summary>
		///   Returns the date interval that a contract renewal should have, given
		///   the <see cref="DateTime"/> instance representing the renewal's predefined
		///   start date and an instance of <see cref="Intervals.Interval"/> representing
		///   the previous contract term.
		/// </summary>
		/// <param name="start"> 
		///   Contract term start.
		/// </param>
		/// <param name="previousTerm">
		///   Previous contract's term.
		/// </param>
		/// <returns>
		///   An instance of <see cref="Interval"/> representing the renewal's contract term.
		/// </returns>
		public static System.Intervals.Interval<DateTime, TimeSpan> GetRenewalContractTerm(DateTime start, System.Intervals.Interval<DateTime, TimeSpan> previousTerm) {
			// Preserve time of day if present.
			var end = start.AddYears(1);

			return new System.Intervals.Interval<DateTime, TimeSpan>(start.Date, end);
		}

		/// <summary>
		///   Given the data access instance, retrieves all contract items that are
		///   relevant for the given <paramref name="date"/> and the given 
		///   <paramref name="storeId"/>.
		/// </summary>
		/// <param name="access">
		///   Data access instance.
		/// </param>
		/// <param name="storeId">
		///   ID of the store which to search contract items for.
		/// </param>
		/// <param name="date">
		///   The date that the search is to be performed for.
		/// </param>
		/// <returns>
		///   A list of instances <see cref="vContractItem"/> representing the contract
		///   items that are relevany for the given parameters.
		/// </returns>
		/// <exception cref="ArgumentNullException">
		///   Thrown if `access' data access instance is `null'.
		/// </exception>
		/// <exception cref="ArgumentException">
		///   Thrown if `storeId' is non-positive.
		/// </exception>
		public static async Task<IEnumerable<vContractItem>> GetRelevantContractItemsForStore(Access access, int storeId, DateTime date) {
			if (access == null)
				throw new ArgumentNullException("access");
			if (storeId <= 0)
				throw new ArgumentException("`storeId' should be positive.", "storeId");

			// Both bounds are inclusive and compared against the date only. Null date columns make
			// that branch false in SQL.
			return await access.Read<vContractItem>(@"*", @"[StoreID] = {0} 
                  AND (
                    [WarrantyStartDate] <= {1} AND {1} <= [WarrantyEndDate] 
                 OR [ContractStartDate] <= {1} AND {1} <= [ContractEndDate]
                  )
                  AND [ContractStatus] = {2}", parameters: new object[] { storeId, date.Date, ContractStatus.Active });
		}

		/// <summary>
		///   Given the data access instance, retrieves all meta items that are
		///   relevant for the given <paramref name="date"/> and the given 
		///   <paramref name="storeId"/>.
		/// </summary>
		/// <param name="access">
		///   Data access instance.
		/// </param>
		/// <param name="storeId">
		///   ID of the store which to search contract items for.
		/// </param>
		/// <param name="date">
		///   The date that the search is to be performed for.
		/// </param>
		/// <returns>
		///   A list of instances <see cref="vContractMetaItem"/> representing the contract
		///   items that are relevany for the given parameters.
		/// </returns>
		/// <exception cref="ArgumentNullException">
		///   Thrown if `access' data access instance is `null'.
		/// </exception>
		/// <exception cref="ArgumentException">
		///   Thrown if `storeId' is non-positive.
		/// </exception>
		public static async Task<IEnumerable<vContractMetaItem>> GetRelevantContractMetaItemsForStore(Access access, int storeId, DateTime date) {
			if (access == null)
				throw new ArgumentNullException("access");
			if (storeId <= 0)
				throw new ArgumentException("`storeId' should be positive.", "storeId");

			return await access.Read<vContractMetaItem>(@"*", @"[StoreID] = {0}
                  AND [ContractStatus] = {2}
                  AND (
                    [HardwareOrSoftware] = 'Software' 
                    AND (
                      [SWWarrantyStartDate] <= {1} AND {1} <= [SWWarrantyEndDate] 
                   OR [SWContractStartDate] <= {1} AND {1} <= [SWContractEndDate]
                    )
                 OR [HardwareOrSoftware] = 'Hardware'
                    AND (
                      [HWWarrantyStartDate] <= {1} AND {1} <= [HWWarrantyEndDate]
                   OR [HWContractStartDate] <= {1} AND {1} <= [HWContractEndDate]
                    )
                  )", parameters: new object[] { storeId, date.Date, ContractStatus.Active });
		}

		/// <summary>
		///   Given the data access instance, retrieves all contracts that
		///   are relevant for the given <paramref name="date"/> for the store
		///   identified by the given <paramref name="storeId"/>.
		/// </summary>
		/// <param name="access">
		///   Data access instance.
		/// </param>
		/// <param name="storeId">
		///   ID of the store which to search contract items for.
		/// </param>
		/// <param name="date">
		///   The date that the search is to be performed for.
		/// </param>
		/// <returns>
		///   A list of <see cref="vContract">contract entities</see> representing the contracts
		///   that are relevany for the given parameters.
		/// </returns>
		/// <exception cref="ArgumentNullException">
		///   Thrown if `access' data access instance is `null'.
		/// </exception>
		/// <exception cref="ArgumentException">
		///   Thrown if `storeId' is non-positive.
		/// </exception>
		public static async Task<IEnumerable<vContract>> GetRelevantContractsForStore(Access access, int storeId, DateTime date) {
			// Passing the same date as both bounds makes the range query an overlap test with a
			// single day.
			return await GetRelevantContractsForStore(access:access,storeId:storeId,lowerDateBound:date, higherDateBound:date);
		}

		/// <summary>
		///   Retrieves the contracts that are relevant for the store identified
		///   by the given <paramref name="storeId"/> within the given date range.
		/// </summary>
		/// <param name="access">
		///   Data access instance.
		/// </param>
		/// <param name="storeId">
		///   ID of the store which to search contracts for.
		/// </param>
		/// <param name="lowerDateBound">
		///   Start of the date range that the search is to be performed for.
		/// </param>
		/// <param name="higherDateBound">
		///   End of the date range that the search is to be performed for.
		/// </param>
		/// <returns>
		///   A list of <see cref="vContract">contract entities</see> representing the contracts
		///   that are relevany for the given parameters.
		/// </returns>
		/// <exception cref="ArgumentNullException">
		///   Thrown if `access' data access instance is `null'.
		/// </exception>
		/// <exception cref="ArgumentException">
		///   Thrown if `storeId' is non-positive.
		/// </exception>
		public static async Task<IEnumerable<vContract>> GetRelevantContractsForStore(Access access, int storeId, DateTime lowerDateBound, DateTime higherDateBound) {
			if (access == null)
				throw new ArgumentNullException("access");
			if (storeId <= 0)
				throw new ArgumentException("`storeId' should be positive.", "storeId");

			// A row overlaps the range when it starts on or before the upper bound and ends on or
			// after the lower bound. {{n}} escapes the interpolated string so that {n} reaches
			// Read as placeholders.
			return await access.ReadBase<vContract>($@"WITH [RelevantItem] AS (
                    SELECT [vContractItem].*
                    FROM [vContractItem]
                    WHERE [StoreID] = {{0}} 
                      AND (
                        [WarrantyStartDate] <= {{2}} AND {{1}} <= [WarrantyEndDate]
                     OR [ContractStartDate] <= {{2}} AND {{1}} <= [ContractEndDate]
                      )
                      AND [ContractStatus] = {{3}} 
                  ),   [RelevantMetaItem] AS (
                    SELECT [vContractMetaItem].*
                    FROM [vContractMetaItem]
                    WHERE [StoreID] = {{0}}
                      AND [ContractStatus] = {{3}}
                      AND ([HardwareOrSoftware] = 'Software' 
                        AND (
                          [SWWarrantyStartDate] <= {{2}} AND {{1}} <= [SWWarrantyEndDate]
                       OR [SWContractStartDate] <= {{2}} AND {{1}} <= [SWContractEndDate]
                        )
                        OR [HardwareOrSoftware] = 'Hardware'
                        AND (
                          [HWWarrantyStartDate] <= {{2}} AND {{1}} <= [HWWarrantyEndDate]
                       OR [HWContractStartDate] <= {{2}} AND {{1}} <= [HWContractEndDate]
                        ) 
                      )
                  ),   [RelevantContractID] AS (
                    SELECT DISTINCT [ContractID]
                    FROM [RelevantItem]
                    UNION
                    SELECT DISTINCT [ContractID]
                    FROM [RelevantMetaItem]
                  )
                  SELECT [vContract].*
                  FROM [vContract]
                  JOIN [RelevantContractID] 
                    ON [vContract].[ContractID] = [RelevantContractID].[ContractID]", parameters: new object[] { storeId, lowerDateBound.Date, higherDateBound.Date, ContractStatus.Active });
		}

		/// <summary>
		///   Retrieves the revisions of the contracts that are relevant for 
		///   the given <paramref name="storeId"/> and the <paramref name="date"/>.
		/// </summary>
		/// <param name="access">
		///   Data access instance.
		/// </param>
		/// <param name="storeId">
		///   ID of the store which to search contracts for.
		/// </param>
		/// <param name="date">
		///   The date that the search is to be performed for.
		/// </param>
		/// <returns>
		///   A list of <see cref="vContractRevision">contract entities</see> representing the contracts
		///   that are relevany for the given parameters.
		/// </returns>
		/// <exception cref="ArgumentNullException">
		///   Thrown if `access' data access instance is `null'.
		/// </exception>
		/// <exception cref="ArgumentException">
		///   Thrown if `storeId' is non-positive.
		/// </exception>
		public static async Task<IEnumerable<vContractRevision>> GetRelevantContractRevisionsForStore(Access access, int storeId, DateTime date) {
			if (access == null)
				throw new ArgumentNullException("access");
			if (storeId <= 0)
				throw new ArgumentException("`storeId' should be positive.", "storeId");

			// Only the current revision of each relevant contract is returned.
			return await access.ReadBase<vContractRevision>(@"WITH [RelevantItem] AS (
                    SELECT [vContractItem].*
                    FROM [vContractItem]
                    WHERE [StoreID] = {0} 
                      AND (
                        [WarrantyStartDate] <= {1} AND {1} <= [WarrantyEndDate]
                     OR [ContractStartDate] <= {1} AND {1} <= [ContractEndDate]
                      )
                      AND [ContractStatus] = {2} 
                  ),   [RelevantMetaItem] AS (
                    SELECT [vContractMetaItem].*
                    FROM [vContractMetaItem]
                    WHERE [StoreID] = {0}
                      AND [ContractStatus] = {2}
                      AND ([HardwareOrSoftware] = 'Software' 
                        AND (
                          [SWWarrantyStartDate] <= {1} AND {1} <= [SWWarrantyEndDate]
                       OR [SWContractStartDate] <= {1} AND {1} <= [SWContractEndDate]
                        )
                        OR [HardwareOrSoftware] = 'Hardware'
                        AND (
                          [HWWarrantyStartDate] <= {1} AND {1} <= [HWWarrantyEndDate]
                       OR [HWContractStartDate] <= {1} AND {1} <= [HWContractEndDate]
                        ) 
                      )
                  ),   [RelevantContractID] AS (
                    SELECT DISTINCT [ContractID]
                    FROM [RelevantItem]
                    UNION
                    SELECT DISTINCT [ContractID]
                    FROM [RelevantMetaItem]
                  )
                  SELECT [vContractRevision].*
                  FROM [vContractRevision]
                  JOIN [eContract]
                    ON [vContractRevision].[ContractID] = [eContract].[ContractID]
                   AND [vContractRevision].[RevisionNumber] = [eContract].[CurrentRevisionNumber]
                  JOIN [RelevantContractID] 
                    ON [vContractRevision].[ContractID] = [RelevantContractID].[ContractID] ", parameters: new object[] { storeId, date.Date, ContractStatus.Active });
		}

		/// <summary>
		///   Retrieves the scope applicability instance for the contract identified
		///   by the given <paramref name="contractItemId"/> and the date represented
		///   by the given <paramref name="localDateTime"/> instance..
		/// </summary>
		/// <param name="access">
		///   Data access instance.
		/// </param>
		/// <param name="contractItemId">
		///   Contract item ID.
		/// </param>
		/// <param name="localDateTime">
		///   The local time that the search is to be performed for.
		/// </param>
		/// <returns>
		///   A scope applicability value.
		/// </returns>
		/// <exception cref="ArgumentNullException">
		///   Thrown if `access' data access instance is `null'.
		/// </exception>
		/// <exception cref="ArgumentException">
		///   Thrown if `contractItemId' is non-positive.
		/// </exception>
		public static async Task<ContractScopeApplicability> GetContractScopeApplicability(Access access, int contractItemId, DateTime localDateTime) {
			return (await GetContractScopeApplicabilityAndCoverage(access,contractItemId,localDateTime)).Item1;
		}

		/// <summary>
		///   Retrieves the scope applicability instance for the contract identified
		///   by the given <paramref name="contractItemId"/> and the date represented
		///   by the given <paramref name="localDateTime"/> instance, and the
		///   coverage for that contract and day. 
		/// </summary>
		/// <param name="access">
		///   Data access instance.
		/// </param>
		/// <param name="contractItemId">
		///   Contract item ID.
		/// </param>
		/// <param name="localDateTime">
		///   The local time that the search is to be performed for.
		/// </param>
		/// <returns>
		///   A tuple consisting of a scope applicability value and the coverage for that
		///   scope applicability value.
		/// </returns>
		/// <exception cref="ArgumentNullException">
		///   Thrown if `access' data access instance is `null'.
		/// </exception>
		/// <exception cref="ArgumentException">
		///   Thrown if `contractItemId' is non-positive.
		/// </exception>
		public static async Task<(ContractScopeApplicability,Coverage)> GetContractScopeApplicabilityAndCoverage(Access access, int contractItemId, DateTime localDateTime) {
			if (access == null)
				throw new ArgumentNullException("access");
			if (contractItemId <= 0)
				throw new ArgumentException("`contractItemId' must be positive.");

			var contractItem = 
                (await access.Read<vContractItem>("*", "[ContractItemID] = {0}", parameters: contractItemId))
                .FirstOrDefault();

			if (contractItem == null)
                throw new ArgumentException(string.Format("No such contract item with ID of {0}.", contractItemId));

            // Any value other than "Software", including null, uses the hardware coverage.
            int coverageId = contractItem.HardwareOrSoftware == evlalin.HardwareOrSoftware.Software.ToString() ?
                contractItem.SoftwareCoverageID : contractItem.HardwareCoverageID;

            Dictionary<CoverageDay, eCoverageDetail> coverageDetails;
			// A non-positive coverage ID means an empty coverage, so any in-scope item falls
			// through to AfterHours unless the payment check returns first.
			if (coverageId <= 0) {
				coverageDetails = new Dictionary<CoverageDay, eCoverageDetail>();
            }
			else {
				coverageDetails = await CoverageTools.GetDetailsOfCoverage(access, coverageId);
			}

            Coverage coverage = Coverage.FromEntityDictionary(coverageDetails);

			ContractScopeApplicability ret = GetGeneralDatesContractScopeApplicability(contractItem, localDateTime);

			// It doesn't make sense to check coverage if the contract is not in scope.
			if (ContractScopeApplicabilityExtensions.IsOutOfScope(ret))
                return (ret, coverage);

			// Days. This is used when the setting is missing or cannot be parsed as an
			// invariant-culture number.
			const double defaultGracePeriod = 5d;

			double gracePeriod;
			if (!double.TryParse ((await access.Read<eSetting>("*", "[SettingName] = {0}", parameters: "contract.paymentOverdueGracePeriod"))
					              .FirstOrDefault()
					              ?.SettingValue,
					              System.Globalization.NumberStyles.Number,
					              System.Globalization.CultureInfo.InvariantCulture,
					              out gracePeriod))
				gracePeriod = defaultGracePeriod;

			// Payment overdue takes precedence over the time-of-day coverage checks below.
			if (await ContractIsOverdueOnPayment(access, contractItem.ContractID, localDateTime, TimeSpan.FromDays(gracePeriod)))
                return (ContractScopeApplicability.PaymentOverdue,coverage);

            var day = await CoverageTools.GetCoverageDayForDate(access, contractItem.Country, contractItem.Province, localDateTime.Date);

            // The day's own detail, such as a holiday entry, is checked first. StartTime and
            // EndTime are dereferenced with .Value, so a detail row without both times throws.
            if (coverageDetails.TryGetValue(day, out var detailDayData) && 
				CoverageTools.IsWithinByTime(detailDayData.StartTime.Value, detailDayData.EndTime.Value, localDateTime))
                return (ret,coverage);

            // On a holiday with no matching holiday hours, a time inside that weekday's normal
            // hours is reported as AfterHoursHoliday, not AfterHours.
            if (day == CoverageDay.Holiday && 
				coverageDetails.TryGetValue(CoverageTools.DayOfWeekToCoverageDay(localDateTime.DayOfWeek), out var weekDayData) && 
				CoverageTools.IsWithinByTime(weekDayData.StartTime.Value, weekDayData.EndTime.Value, localDateTime)) {
                return (ContractScopeApplicability.AfterHoursHoliday, coverage);
            }
            return (ContractScopeApplicability.AfterHours, coverage);
        }

		/// <summary>
		///   Retrieves a value indicating whether an active contract identified by the
		///   given <paramref name="contractId"/> is overdue on payment.
		/// </summary>
		/// <param name="access">
		///   Data access instance.
		/// </param>
		/// <param name="contractId">
		///   The ID of the contract to check payment overdue information for.
		/// </param>
		/// <param name="localDateTime">
		///   The date to check the status of scheduled payments against.
		/// </param>
		/// <param name="gracePeriod">
		///   Payment grace period.
		/// </param>
		public static async Task<bool> ContractIsOverdueOnPayment(Access access, int contractId, DateTime localDateTime, TimeSpan gracePeriod) {
			if (access == null)
				throw new ArgumentNullException("access");

			// Payments are subtracted from scheduled amounts that fell due at or before
			// localDateTime minus the grace period. The result is positive when more is owed than
			// has been paid.
			var set = await access
				.QuerySet()
				.Query(@"WITH [All] AS (
                    SELECT -[Amount] As [Amount]
                    FROM [eContractPayment]
                    WHERE [ContractID] = {0}
                    UNION ALL
                    SELECT [Amount]
                    FROM [eContractScheduledPayment]
                    WHERE [ContractID] = {0}
                      AND [DueTimeLocal] <= {1}
                  )
                  SELECT SUM([Amount]) AS [Owing]
                  FROM [All]", contractId, localDateTime - gracePeriod)
				.Named("All")
				.Fetch();

			var row = set.Tables["All"].Rows[0];

			// SUM over no rows is NULL. This happens with no payments and no due schedule entries,
			// and counts as not overdue.
			if (row.IsNull("Owing"))
				return false;

			// An amount owed of 1.00 or less is tolerated. Example: 1.00 is not overdue, but 1.01
			// is.
			return (decimal)row["Owing"] > 1.00m;
		}

		/// <summary>
		///   Given the data access instance, finds all eContracts that are currently
		///   active and have been overdue on a payment (unpaid scheduled payments).
		/// </summary>
		/// <param name="access">
		///   Data access instance.
		/// </param>
		/// <param name="localDateTime">
		///   The date time for which to perform the search.
		/// </param>
		/// <returns>
		///   A list of contract revisions of all contracts matching the given
		///   criteria.
		/// </returns>
		public static async Task<IEnumerable<vContractRevision>> GetAllContractsWithOverduePayments(Access access, DateTime localDateTime) {
			// Unlike the per-contract check, this applies no grace period or tolerance. It counts
			// only schedule rows of the current revision, strictly before localDateTime, and flags
			// any positive balance.
			return await access.ReadBase<vContractRevision>(@"WITH [BalanceImpl] AS (
                    SELECT [ContractID], -[Amount] AS [Amount] FROM [eContractPayment]
                    UNION ALL
                    SELECT [eContractScheduledPayment].[ContractID], [Amount]
                    FROM [eContractScheduledPayment]
                    JOIN [eContract]
                      ON [eContractScheduledPayment].[ContractID] = [eContract].[ContractID]
                     AND [eContractScheduledPayment].[RevisionNumber] = [eContract].[CurrentRevisionNumber]
                    WHERE [DueTime] < {0}
                  )  , [Balance] AS (
                    SELECT [ContractID]
                         , SUM([Amount]) AS [Amount]
                    FROM [BalanceImpl]
                    GROUP BY [ContractID]
                  )
                  SELECT [vContractRevision].*
                  FROM [eContract]
                  JOIN [vContractRevision]
                    ON [vContractRevision].[ContractID] = [eContract].[ContractID]
                  JOIN [Balance]
                    ON [Balance].[ContractID] = [vContractRevision].[ContractID]
                  WHERE [Balance].[Amount] > 0
                    AND [eContract].[Status] = 'Active'", localDateTime);
		}


		public static ContractScopeApplicability GetGeneralDatesContractScopeApplicability(vContractItem contractItem, DateTime localDateTime) {
			if (contractItem == null)
				throw new ArgumentNullException("contractItem");

			// 
			// Check if the item is on warranty.
			// 
			if (contractItem.WarrantyStartDate <= localDateTime && localDateTime < (contractItem.WarrantyEndDate?.AddDays(1)) ) {
				return ContractScopeApplicability.OnWarranty;
			}

            if (contractItem.ContractStartDate <= localDateTime && localDateTime < (contractItem.ContractEndDate?.AddDays(1))) {
                return ContractScopeApplicability.OnContract;
            }

            // Before is judged from the warranty start, falling back to the contract start. If
            // both are null the comparison is false.
            if (localDateTime < (contractItem.WarrantyStartDate ?? contractItem.ContractStartDate))
                return ContractScopeApplicability.Before;
            // Expired is judged from the contract end first, falling back to the warranty end, and
            // becomes true from the start of the day after that end.
            if (localDateTime >= (contractItem.ContractEndDate ?? contractItem.WarrantyEndDate))
                return ContractScopeApplicability.Expired;

            // Reached between periods, such as after the warranty but before the contract, or when
            // the dates needed for Before and Expired are missing.
            return ContractScopeApplicability.UnknownOutOfScope;
        }

		public static async Task<int> FindServiceTypeID(Access access, int storeId, int contractItemId, string billableReason) {
            if (access == null)
                throw new ArgumentException("access");

            // The item's service type is used only when a positive item ID is given and no
            // billable reason is supplied. Otherwise lookup falls back to the store.
            vContractItem contractItem =
                contractItemId > 0 &&
                string.IsNullOrWhiteSpace(billableReason) ?
                await access.Query<vContractItem>().Where(i => i.ContractItemID == contractItemId).FetchOne("*") :
                null;

            if (contractItem != null)
                return contractItem.ServiceTypeID;

			vCustomerStore store = storeId > 0 ?
				await access.Query<vCustomerStore>().Where(s => s.StoreID == storeId).FetchOne("*") :
				null;

			// Store service type wins over the customer's. 0 means none was found.
			if (store != null) {
				if (store.ServiceTypeID > 0)
					return store.ServiceTypeID;
				if (store.CustomerServiceTypeID > 0)
					return store.CustomerServiceTypeID;
			}

			return 0;
        }

        public static int NumberOfPaymentsPerYear(ContractBillingSchedule billingSchedule) {
			switch (billingSchedule) {
			case ContractBillingSchedule.None:
				return 0;
			case ContractBillingSchedule.Annually:
				return 1;
			case ContractBillingSchedule.SemiAnnually:
				return 2;
			case ContractBillingSchedule.Quarterly:
				return 4;
			case ContractBillingSchedule.Monthly:
				return 12;
			}
			return 0;
		}

		public static IEnumerable<DateTime> GetScheduledPaymentDates(ContractBillingSchedule billingSchedule, DateTime startDate, DateTime endDate, int contractID) {
			startDate = startDate.Date;
			endDate = endDate.Date;

			if (startDate > endDate)
				throw new ArgumentException(string.Format("Start date must precede end date in contract: {0}", contractID));

			// 
			// Not enough days to warrant schedule inclusion.
			// 
			if (startDate == endDate || (endDate - startDate).TotalDays < 28)
				return new[] { startDate };

			// N is the year proportion times payments per year, rounded. Math.Round on a decimal
			// rounds halves to even, so 2.5 becomes 2. A schedule of None, or an unlisted
			// schedule, gives 0 payments per year and therefore a single date.
			int numEvents = (int)Math.Round(GetYearProportion(startDate, endDate) * NumberOfPaymentsPerYear(billingSchedule));

			// 
			// contractStart .. contractEnd is less that twice `period' milliseconds.
			// 
			if (numEvents == 0)
				return new[] { startDate };

			// 
			// Otherwise add the start date.
			// 
			List<DateTime> dates = new List<DateTime> { startDate };

			// 
			// The production rule is working as follows:
			// 
			// With N being the required number of payments, and contractStart being the
			// beginning of the contract and contractEnd being the contract end, the
			// production rule takes additional n from {1, ..., n-1} and for each
			// fetches by the formula:
			// 
			//   val = contractStart + (contractEnd - contractStart) * (n / N)
			// 
			// For each possible such val, the exact date of the n-th payment date is
			// returned. The exact date of these dates is determined according to the
			// following rules:
			// 
			// (1) if the day of the month of val is less than or equal to 7, the 
			//     date returned will be the beginning of the month.
			// (2) if the day of the month of val is greater than 7 but less than 
			//     the 22nd day of the month, it is taken as 15th of the month.
			// (3) otherwise the date is taken as the first day of the next month.
			// 
			// After obtaining the payment dates, only distinct dates are used.
			// 
			// As the production rule production based on previous values, N items
			// are to be produced. The first element would not be produced by this
			// rule (because it is produced for no n), so we must include the first
			// element in the returned rule (the contract start date).
			// 
			for (int n = 1; n < numEvents; n++) {
				// Each intermediate date lies at fraction n/N of the span. Example:
				// 2024-01-01..2024-12-31 monthly gives N = round(1.0 * 12) = 12, and n = 1 lands
				// near 2024-01-31, which snaps to the first of the next month.
				DateTime val = startDate + TimeSpan.FromMilliseconds((endDate - startDate).TotalMilliseconds * (n / (double)numEvents));
				// Snapping rule: days 1..7 go to the first of the same month, days 8..21 go to the
				// 15th, and days 22 and later go to the first of the next month. Example: the 3rd
				// becomes the 1st, the 12th becomes the 15th, and the 25th becomes the first of
				// the following month.
				var eventDate = val.Day <= 7 ? val.Date.MonthStart().Date :
								val.Day > 7 && val.Day < 22 ? new DateTime(val.Year, val.Month, 15).Date :
								val.Date.MonthEnd().AddDays(1).Date;
				dates.Add(eventDate);
			}

			// Snapping can map two intermediate dates onto the same day, or onto the start date
			// itself, so fewer than N dates may come back.
			return dates.Distinct();
		}

		public static string GetShortNameForContractType(ContractType contractType) {
			switch (contractType) {
			case ContractType.Hardware:
				return "HW";
			case ContractType.Software:
				return "SW";
			case ContractType.HardwareSoftware:
				return "H&S";
			case ContractType.Warranty:
				return "WARR";
			case ContractType.HardwareWarranty:
				return "HWARR";
			case ContractType.SoftwareWarranty:
				return "SWARR";
			case ContractType.TimeMaterial:
				return "T&M";
			case ContractType.SalesOrderInstall:
				return "INSTL";
			}
			throw new ArgumentException(string.Format("Invalid contract type: `{0}'.", contractType), "contractType");
		}

		/// <summary>
		///   Checks whether the given contract revision of a contract is expired. 
		///   Inactive (terminated or renewed contracts) are always determined as
		///   not expired.
		/// </summary>
		/// <returns><c>true</c>, if contract has expired, <c>false</c> otherwise.</returns>
		/// <param name="revision">Revision to check.</param>
		public static bool IsExpired(vContractRevision revision, double gracePeriod = 0.000) {
			if (revision == null)
				throw new ArgumentNullException("revision");

			// Anything not Active, such as terminated or renewed, is never expired.
			if (revision.Status != ContractStatus.Active.ToString())
				return false;

			// Expiry uses the latest of the four end dates that are present.
			DateTime? endDate =
				new DateTime?[] {
					revision.SWWarrantyEndDate,
					revision.HWWarrantyEndDate,
					revision.SWContractEndDate,
					revision.HWContractEndDate,
				}.Where(d => d.HasValue).MaxOrDefault(d => d);

			// An active revision with no end date at all counts as expired.
			if (!endDate.HasValue)
				return true;

			// Falls back to the default zone when the revision's zone is not found.
			var timeZoneInfo = Tz.Instance.GetInfo(revision.TimeZone) ?? TimeZones.Default;
			var nowLocal = TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, timeZoneInfo);

			// The end date's whole day counts as covered, and the grace period is added in days.
			// Example: end 2024-03-10 with grace 2 expires at local midnight starting 2024-03-13.
			return endDate.Value.Date.AddDays(1 + gracePeriod) <= nowLocal;
		}

	}



}
