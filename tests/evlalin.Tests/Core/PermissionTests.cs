/*
 * Uses the two seeded users to test permission grants, the account lockout, and static app
 * metadata. One test grants permissions through the second user and reads them back through the
 * first. Another locks the second user's account by editing its credential row, then checks that a
 * reset restores login. The last test needs no server and checks the permission catalog, the app
 * name and the embedded schema.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xunit;

namespace evlalin.Tests.Core
{
    public class PermissionTests : IClassFixture<ServerFixture>
    {
        readonly ServerFixture m_Server;

        public PermissionTests(ServerFixture server)
        {
            m_Server = server;
        }

        [Fact]
        public async Task GrantedPermissionsAreReadBackAndChecked()
        {
            var super = await m_Server.LoginAsync("super@example.com", "Secret#2");
            // The second user's session grants to user 1, turning Publish on and TraceTableAccess
            // off.
            await super.UpdateUserPermissions(1, new Dictionary<Permission, bool> { [Permission.Publish] = true, [Permission.TraceTableAccess] = false });

            var tech = await m_Server.LoginAsync();
            // Only the entries whose value is true are kept, so Publish must be the only one
            // granted.
            Assert.Equal(new[] { Permission.Publish }, (await tech.GetUserPermissions(1)).Where(p => p.Value).Select(p => p.Key));
            Assert.True(await tech.HasPermission(Permission.Publish));
            Assert.False(await tech.HasPermission(Permission.TraceTableAccess));
            // User 1 is the only user holding Publish.
            Assert.Equal(new[] { 1 }, await tech.GetAllUsersWithPermission(Permission.Publish));
        }

        [Fact]
        public async Task ResettingTheLockoutLetsTheUserLogInAgain()
        {
            var tech = await m_Server.LoginAsync();
            // The second user's credential row is read and updated through the first user's
            // session.
            var credential = (await tech.ReadWhere<eUserCredential>("UserID = {0}", 2)).Single();
            credential.Attempts = 5;
            credential.LockoutExpiry = DateTime.UtcNow.AddHours(1);
            await tech.Update(credential);
            Assert.Equal(5, (await tech.GetUserAccountData(2)).LoginAttempts);
            await Assert.ThrowsAsync<Exception>(() => m_Server.LoginAsync("super@example.com", "Secret#2"));

            await tech.ResetUserAccountLockout(2);
            // A reset sets the attempts to 0 and clears the expiry to null.
            Assert.Equal((0, null), ((await tech.GetUserAccountData(2)).LoginAttempts, (await tech.GetUserAccountData(2)).LockoutExpiry));
            await m_Server.LoginAsync("super@example.com", "Secret#2");
        }

        [Fact]
        public void CatalogGroupsPermissionsAndTheSchemaIsEmbedded()
        {
            // Take(2) checks only the first two permissions of the group and their order.
            Assert.Equal(new[] { Permission.GrantDeveloperPermissions, Permission.TraceTableAccess }, PermissionInfo.GetPermissionsOfGroup("developers").Take(2));
            Assert.Equal("CRC II", AppContext.Name);
            Assert.NotNull(AppContext.Version);
            Assert.Contains(AppContext.Schema.Tables, t => t.Name == "eContract");
        }
    }
}
