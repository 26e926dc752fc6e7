/*
 * Tests the colour table for customer remarks, saving a new customer with a store and its child
 * rows, and the versioned store-info properties, against the shared test server.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xunit;

namespace evlalin.Tests.Core
{
    public class CustomerTests : IClassFixture<ServerFixture>
    {
        readonly ServerFixture m_Server;

        public CustomerTests(ServerFixture server)
        {
            m_Server = server;
        }

        [Fact]
        public void EachCustomerRemarkTypeHasItsOwnColour()
        {
            // The converter packs r, g and b into one int. Only the type names are compared, in
            // the order External, Internal, WorkOrder.
            Assert.Equal(new[] { "External", "Internal", "WorkOrder" }, RemarkTypesAndColors.Get<eCustomerRemark, int>((a, r, g, b) => r << 16 | g << 8 | b).Select(t => t.Item1));
            // The lookup by type name also accepts the lower-case "internal".
            Assert.Equal((0xffc0cb, 0xc0ffcb), (RemarkTypesAndColors.GetColorInteger<eCustomerRemark>("internal"), RemarkTypesAndColors.GetColorInteger<eCustomerRemark>("WorkOrder")));
        }

        [Fact]
        public async Task ANewStoreAndItsRowsAreSavedUnderItsNewId()
        {
            var access = await m_Server.LoginAsync();
            var customer = new Customer(access);
            customer.Create();
            customer.Header.BizName = "Acme";
            customer.Header.City = "Ottawa";
            // StoreID -1 is a temporary id that ties the store to its software and territory rows
            // before the save.
            customer.Stores.Add(new eStore { StoreID = -1, StoreName = "Acme East", Status = StoreStatus.Active.ToString() });
            customer.StoreSoftwares.Add(new eStoreSoftware { StoreID = -1, SoftwareID = 4 });
            customer.StoreTerritories.Add(new eStoreTerritory { StoreID = -1, TerritoryID = 9 });
            // Copies the customer's address into the store, which is how the loaded store's City
            // becomes Ottawa.
            new Store(customer, -1).AdoptCustomerAddressInformation();
            await customer.Save();

            // After Save the store holds a positive id. The software and territory rows were saved
            // under that id too, as the reads through the loaded Store show.
            var storeId = customer.Stores.Single().StoreID;
            Assert.True(storeId > 0);
            var loaded = await Customer.LoadCustomerFromStoreId(access, storeId);
            Assert.Equal(("Acme", "Ottawa"), (loaded.Header.BizName, loaded.Stores.Single().City));
            var store = new Store(loaded, storeId);
            Assert.Equal((4, 9), (store.Softwares.Single().SoftwareID, store.Territories.Single().TerritoryID));
            // The OrNull variant returns null for store 999, which belongs to no customer.
            Assert.Null(await Customer.LoadCustomerFromStoreIdOrNull(access, 999));

            // The delete reaches the server through the customer's Save, after which no eStore row
            // with that id remains.
            store.Delete();
            await loaded.Save();
            Assert.Empty(await access.ReadWhere<eStore>("StoreID = {0}", storeId));
        }

        [Fact]
        public async Task StoreInfoPropertiesKeepTheirLatestVersion()
        {
            var access = await m_Server.LoginAsync();
            // Each save adds a version per property, so Alarm reaches version 2. The Wifi row
            // flagged Deleted hides Wifi from the read that follows.
            await StoreInfoTools.SaveStoreInfoProperties(access, 5, new[] { new eStoreInfoProperty { PropertyName = "Alarm", PropertyValue = "1234" }, new eStoreInfoProperty { PropertyName = "Wifi", PropertyValue = "guest" } });
            await StoreInfoTools.SaveStoreInfoProperties(access, 5, new[] { new eStoreInfoProperty { PropertyName = "Alarm", PropertyValue = "9999" } });
            await StoreInfoTools.SaveStoreInfoProperties(access, 5, new[] { new eStoreInfoProperty { PropertyName = "Wifi", Deleted = true } });

            var properties = (await StoreInfoTools.GetStoreInfoPropertiesForStore(access, 5)).ToList();
            Assert.Equal(("9999", 2), (Assert.Single(properties).PropertyValue, properties[0].Version));

            // Wifi's latest version at store 5 is deleted: the next one follows it, and store 6 gets its first.
            await StoreInfoTools.SaveStoreInfoMultiStore(access, new eStoreInfoProperty { PropertyName = "Wifi", PropertyValue = "staff" }, new List<int> { 5, 6 });
            // Wifi at store 5 already had version 1 (guest) and version 2 (deleted), so the save
            // for several stores writes version 3 there and version 1 at store 6.
            Assert.Equal(3, (await StoreInfoTools.GetStoreInfoPropertiesForStore(access, 5)).Single(p => p.PropertyName == "Wifi").Version);
            Assert.Equal(1, Assert.Single(await StoreInfoTools.GetStoreInfoPropertiesForStore(access, 6)).Version);
        }
    }
}
