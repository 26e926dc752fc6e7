/*
 * Reads and writes per-store named properties as version history: each change adds a row with a
 * higher Version instead of updating an existing row. Reads return the newest row for each name
 * unless that row is marked deleted. SaveStoreInfoProperties holds a temporary lock on the store
 * while it appends rows. SaveStoreInfoMultiStore writes one property to many stores without taking
 * that lock.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;

namespace evlalin
{
	public static class StoreInfoTools
	{
		public static async Task<IEnumerable<eStoreInfoProperty>> GetStoreInfoPropertiesForStore(Access access, int storeId)
		{
			if (access == null)
				throw new ArgumentNullException(nameof(access));

			if (storeId <= 0)
				throw new ArgumentException("`storeId' must be positive.", nameof(storeId));

			// The left join keeps row A only when no row B for the same store and name has a
			// higher Version; deleted rows are then dropped. Example: versions 1, 2 and 3 of a
			// name, with 3 deleted, return nothing for that name.
			return await access.ReadBase<eStoreInfoProperty>(@"SELECT [A].*
                  FROM [eStoreInfoProperty] [A]
                  LEFT OUTER JOIN [eStoreInfoProperty] [B]
                    ON [A].[StoreID] = [B].[StoreID]
                   AND [A].[PropertyName] = [B].[PropertyName]
                   AND [A].[Version] < [B].[Version]
                  WHERE [A].[StoreID] = {0} 
                    AND [B].[StoreID] IS NULL
                    AND [A].[Deleted] = 0", storeId);
		}

		public static async Task SaveStoreInfoProperties(Access access, int storeId, IEnumerable<eStoreInfoProperty> properties)
		{
			if (access == null)
				throw new ArgumentNullException(nameof(access));

			if (storeId <= 0)
				throw new ArgumentException("`storeId' must be positive.", nameof(storeId));

			string resourceDescriptor = $"StoreInfoProperties:{storeId}";
			TemporaryResourceLock resourceLock = new TemporaryResourceLock(access, resourceDescriptor);

			// Throws InvalidOperationException when the lock cannot be acquired, before anything
			// is read.
			if (!await resourceLock.AttemptToAcquire(5, TimeSpan.FromSeconds(1)))
				throw new InvalidOperationException($"Unable to acquire resource lock for {resourceDescriptor}.");

			await resourceLock.OperateAsync(async () =>
			{
				DbList<eStoreInfoProperty> dbList			= await access.Query<eStoreInfoProperty>().Where(p => p.StoreID == storeId).Fetch();
				IOrderedEnumerable<eStoreInfoProperty> ordered = dbList.OrderByDescending(p => p.Version);

				foreach (eStoreInfoProperty property in properties)
				{
					// Names are matched case-insensitively, and the descending order makes the
					// first match the highest stored version, deleted or not. Example: stored
					// versions 1 and 2 plus a changed value add version 3.
					var match = ordered.FirstOrDefault(p => p.PropertyName.Equals(property.PropertyName, StringComparison.OrdinalIgnoreCase));

					if (match == null)
					{
						// A deleted property with no history is never written.
						if (!property.Deleted)
						{
							dbList.Add(new eStoreInfoProperty
							{
								StoreID = storeId,
								PropertyName = property.PropertyName,
								PropertyValue = property.PropertyValue,
								Deleted = false,
								Version = 1,
								UserID = access.UserId
							});
						}
					}
					else if (match.PropertyValue != property.PropertyValue || match.Deleted != property.Deleted)
					{
						dbList.Add(new eStoreInfoProperty
						{
							StoreID = storeId,
							PropertyName = property.PropertyName,
							PropertyValue = property.PropertyValue,
							Deleted = property.Deleted,
							Version = match.Version + 1,
							UserID = access.UserId
						});
					}
				}

				// The stored history must stay append-only. Any state other than Unchanged or
				// Added aborts before anything is written.
				foreach (eStoreInfoProperty p in dbList.ItemsStates.Keys)
				{
					if (dbList.ItemsStates[p].State != ItemState.Unchanged && dbList.ItemsStates[p].State != ItemState.Added)
						throw new InvalidOperationException("Assertion Failed! Store Info Properties should not be modified or deleted.");
				}

				await access.Write(dbList);
			});
		}

		public static async Task SaveStoreInfoMultiStore(Access access, eStoreInfoProperty property, List<int> storeIds)
		{
			if (property == null || storeIds == null || storeIds.Count == 0)
				return;

			string filter 					 = CRCUtil.FormatIDFilter("StoreID", storeIds);
			// Only non-deleted rows are matched; the next version number follows the highest one
			// stored, deleted or not.
			DbList<eStoreInfoProperty> matches = await access.Read<eStoreInfoProperty>("*", "PropertyName={0} AND Deleted=0 AND " + filter, "Version DESC", property.PropertyName);
			DbList<eStoreInfoProperty> stored  = await access.Read<eStoreInfoProperty>("StoreID, Version", "PropertyName={0} AND " + filter, "", property.PropertyName);
			DbList<eStoreInfoProperty> updates = new DbList<eStoreInfoProperty>();

			foreach (int storeID in storeIds)
			{

				// Rows are read newest first, so this is the newest non-deleted row for the store.
				eStoreInfoProperty match = matches.Where(m => m.StoreID == storeID).FirstOrDefault();
				// Example: stored versions 1 and 4 give 5; no stored row gives 1.
				int nextVersion = stored.Where(m => m.StoreID == storeID).Select(m => m.Version).DefaultIfEmpty(0).Max() + 1;

				if (match != null)
				{
					// Compares values case-insensitively, so a change in case alone writes
					// nothing.
					if (!match.PropertyValue.Equals(property.PropertyValue, StringComparison.InvariantCultureIgnoreCase))
					{
						eStoreInfoProperty update = property.Clone<eStoreInfoProperty>();
						update.StoreID = match.StoreID;
						update.Version = nextVersion;

						updates.Add(update);
					}
				}
				else
				{
					eStoreInfoProperty update = property.Clone<eStoreInfoProperty>();
					update.Version = nextVersion;
					update.StoreID = storeID;

					updates.Add(update);
				}
			}

			// The clone carries the incoming property's other members, only StoreID and Version
			// are set here, and all updates are written in one call.
			await access.Write(updates);
		}
	}
}
